/*
 * Shows a membership plan screen whose toolbar title is bound to the view model and which adds a
 * cancel prompt button to the toolbar. The button's prompt and description depend on the view
 * model's RegistrationType: Join selects the purchase-cancel strings, and any other set value
 * selects the plan-cancel strings. NotSet, or a view model that is not a MembershipPlanViewModel,
 * adds no button at all.
 */
using System;
using Android.App;
using Android.OS;
using VelraTra.Droid.Views.Base;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Graphics;
using Android.Support.V7.App;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using VelraTra.Profile;
using Android.Content.PM;
using VelraTra.Classes.Messages;

namespace VelraTra.Droid.Views
{
    [Activity(Label = "MembershipPlanActivity", ScreenOrientation = ScreenOrientation.SensorPortrait)]
    public class MembershipPlanActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_membership_plan);

            if ((int)Build.VERSION.SdkInt >= 21)
            {
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(Color.Argb(255, 32, 55, 79));
                FindViewById<View>(Resource.Id.shadow).Visibility = ViewStates.Gone;
            }

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            // The title stays blank until the binding below supplies the view model's Title.
            SupportActionBar.Title = String.Empty;

            var set = this.CreateBindingSet<MembershipPlanActivity, MembershipPlanViewModel>();

            set.Bind(SupportActionBar).For(sab => sab.Title).To(vm => vm.Title);

            set.Apply();

			// A missing or differently typed view model counts as NotSet, so OnCreate returns
			// without adding a cancel button.
			var type = (base.ViewModel as MembershipPlanViewModel)?.RegistrationType ?? RegistrationType.NotSet;
			if (type == RegistrationType.NotSet)
			{
				return;
			}		

			var purchase = type == RegistrationType.Join;
			// Strings are read from the application context's resources.
			var resources = Android.App.Application.Context.Resources;

			// cancel button
			var prompt = Resource.String.cancel_membership_plan;
			var description = Resource.String.cancel_membership_plan_description;
			if (purchase)
			{
				prompt = Resource.String.cancel_membership_purchase;
				description = Resource.String.cancel_membership_purchase_description;
			}
			var cancelButton = CreateCancelPromptButton(
				resources.GetString(prompt),
				resources.GetString(description));
			// A fixed 75 by 75 pixel button aligned to the right of the toolbar, with a 20 pixel
			// right margin.
			toolbar.AddView(cancelButton, new Android.Support.V7.Widget.Toolbar.LayoutParams(75, 75, (int)GravityFlags.Right) { RightMargin = 20 });
        }

		/// <summary>
		/// The up button finishes the activity; other items fall through to the base class.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Android.Resource.Id.Home:
					{
						Finish();
						return true;
					}
			}

			return base.OnOptionsItemSelected(item);
		}
    }
}
