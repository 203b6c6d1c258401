/*
 * Shows a portrait checkout-success screen. OnCreate builds the toolbar and status bar, then binds
 * the activity's command property to the view model's command. Both the system back key and the
 * toolbar's up button run that command with false instead of doing the default navigation.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Support.V7.Widget;
using Android.Support.V4.Content.Res;
using Android.Graphics;
using VelraTra.Droid.Views.Base;
using MvvmCross.Core.ViewModels;
using MvvmCross.Binding.BindingContext;

namespace VelraTra.Droid.Views
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Label = "BikeCheckoutSuccessActivity")]
    public class BikeCheckoutSuccessActivity : BaseActivity
    {

        /// <summary>
        /// Set by the binding in OnCreate and null until then, so the callers below use
        /// null-conditional calls.
        /// </summary>
        public IMvxCommand CheckoutAnotherBikeCommand { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.BikeCheckoutSuccessActivity);

            // SetStatusBarColor needs API 21 or later, and the flag must be set first or the
            // colour is not drawn; the shadow view is hidden only on these versions.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
            {
                Window.AddFlags((WindowManagerFlags)WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(Android.Graphics.Color.Argb(255, 32, 55, 79));

                FindViewById<View>(Resource.Id.shadow).Visibility = ViewStates.Gone;
            }

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetTitle(Resource.String.AskingQuestions);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            var upArrow = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.X, null);
            // SrcAtop paints white only where the drawable is already opaque, so its shape stays
            // the same.
            upArrow.SetColorFilter(Color.White, PorterDuff.Mode.SrcAtop);
            SupportActionBar.SetHomeAsUpIndicator(upArrow);

            var bindingSet = this.CreateBindingSet<BikeCheckoutSuccessActivity, ViewModels.BikeCheckoutSuccessViewModel>();
            bindingSet.Bind(this).For(a => a.CheckoutAnotherBikeCommand).To(vm => vm.CheckoutAnotherBikeCommand);
            bindingSet.Apply();
        }

        public override void OnBackPressed()
        {
            // Base is never called, so back does not finish the activity; the command handles it.
            CheckoutAnotherBikeCommand?.Execute(false);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                CheckoutAnotherBikeCommand?.Execute(false);
                // Returning true marks the up button as handled, so base does not also process it.
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

    }
}
