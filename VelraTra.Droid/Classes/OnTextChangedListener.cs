/*
 * Watches an EditText and shows an eye icon in its end drawable slot after text is typed or
 * pasted, or a transparent placeholder otherwise.
 */
using System;
using Android.Content;
using Android.Support.V4.Content.Res;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Java.Security.Acl;

namespace VelraTra.Droid.Classes
{
	public class OnTextChangedListener : Java.Lang.Object, ITextWatcher
	{
        private EditText _view;
        public OnTextChangedListener(EditText text)
        {
            _view = text;
        }

        public void AfterTextChanged(IEditable s)
        {
        }

        public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
        {
        }

        public void OnTextChanged(ICharSequence s, int start, int before, int count)
        {
            // Count is the number of characters inserted by this change, so a deletion gives 0 and
            // clears the icon even when text remains.
            if (count > 0)
            {
                Android.Graphics.Drawables.Drawable eyes = ResourcesCompat.GetDrawable(_view.Resources, Resource.Drawable.ic_remove_red_eye_black_24dp, null);
                _view.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, eyes, null);
            }
            else
            {
                // A transparent drawable keeps the end slot filled, so code that reads
                // GetCompoundDrawables()[2] gets an object rather than null.
                Android.Graphics.Drawables.Drawable clear = new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent);
                _view.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, clear, null);
            }
        }
    }
}
