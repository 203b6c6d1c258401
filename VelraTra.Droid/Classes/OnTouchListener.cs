/*
 * When a finger lifts over the right-hand drawable of an EditText, switches the field between
 * hidden and visible input and keeps the cursor where it was.
 */
using System;
using Android.Content;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Java.Security.Acl;

namespace VelraTra.Droid.Classes
{
    public class OnTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        public bool OnTouch(View v, MotionEvent e)
        {
            if (e.Action == MotionEventActions.Up)
            {
                EditText et = v as EditText;
                // The touch counts when its x position falls within the width of drawable index 2,
                // the right-hand one, measured from the field's right edge.
                if (et != null && e.RawX >= (et.Right - et.GetCompoundDrawables()[2].Bounds.Width()))
                {
                    var selectionStart = et.SelectionStart;
                    // The cycle works like this: a text password becomes visible text; a number
                    // password becomes a plain number; a plain number becomes a number password;
                    // any other type, including visible text, becomes a text password.
                    if (et.InputType == (InputTypes.ClassText | InputTypes.TextVariationPassword))
                    {
                        et.InputType = InputTypes.ClassText | InputTypes.TextVariationVisiblePassword;
                    }
                    else if (et.InputType == (InputTypes.ClassNumber | InputTypes.NumberVariationPassword))
                    {
                        et.InputType = InputTypes.ClassNumber;
                    }
                    else if (et.InputType == InputTypes.ClassNumber)
                    {
                        et.InputType = InputTypes.ClassNumber | InputTypes.NumberVariationPassword;
                    }
                    else
                    {
                        et.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
                    }
                    et.SetSelection(selectionStart);
                }
            }
            // Returning false leaves the event unconsumed, so the EditText still handles the touch
            // itself.
            return false;
        }
    }
}
