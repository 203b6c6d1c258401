/*
 * Shifts a view up while a snackbar is showing in the same CoordinatorLayout, and puts the view
 * back once the snackbar is removed.
 */
using Android.Content;
using Android.Support.Design.Widget;
using Android.Content.Res;
using Android.Util;
using Android.Views;
using System;
using VelraTra.Classes;
using Android.Runtime;

namespace VelraTra.Droid.Behaviors
{
    [Register("com.quaravel.VelraTra.Droid.Behaviors.SnackbarBehavior")]
    public class SnackbarBehavior : CoordinatorLayout.Behavior
    {
        public SnackbarBehavior(Context context, IAttributeSet attrs) : base()
        {
        }

        public override bool LayoutDependsOn(CoordinatorLayout parent, Java.Lang.Object child, View dependency)
        {
            return dependency is Snackbar.SnackbarLayout;
        }

        public override bool OnDependentViewChanged(CoordinatorLayout parent, Java.Lang.Object child, View dependency)
        {
            // The snackbar's top edge sets the offset, capped at zero so the view only moves up. A
            // fully shown 120px snackbar (TranslationY 0) gives -120; one still sliding in at 120
            // gives 0.
            float translationY = Math.Min(0f, dependency.TranslationY - dependency.Height);
            if (!VellelorSettings.Instance.AreDashBikesEnabled)
                ((View)child).TranslationY = translationY;
            // Returning true tells the layout that the child's position changed.
            return true;
        }

        public override void OnDependentViewRemoved(CoordinatorLayout parent, Java.Lang.Object child, View dependency)
        {
            ((View)child).TranslationY = 0f;
            base.OnDependentViewRemoved(parent, child, dependency);
        }
    }
}
