/*
 * Supplies the shared base for the app's MvvmCross activities: toolbar widgets (a back arrow, a
 * white title, and a cancel button that asks for confirmation), navigation helpers and an error
 * dialog. SetDefaultToolbarLayout builds its three toolbar children with the creation methods and
 * wires them to GoBack and ClearNavigationStack. OnResume and OnPause keep MainApp.CurrentActivity
 * pointing at the resumed activity. They also forward both events to the view model when it is a
 * BaseViewModel.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content.Res;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using VelraTra.ViewModels;

namespace VelraTra.Droid.Views.Base
{
    /// <summary>
    /// Typed wrapper whose hiding ViewModel property casts the base view model to T, so reading it
    /// throws InvalidCastException when the view model is of another type.
    /// </summary>
    public abstract class BaseActivity<T> : BaseActivity where T : class, IMvxViewModel
    {
        public new T ViewModel
        {
            get { return (T)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }

    public abstract class BaseActivity : MvxAppCompatActivity
    {
        /// <summary>
        /// Uses the default cancel-detail title and message strings, read through the application
        /// context's resources.
        /// </summary>
        protected ImageButton CreateCancelPromptButton()
        {
            var resources = Application.Context.Resources;
            return CreateCancelPromptButton(resources.GetString(Resource.String.cancel_prompt_cancel_detail), resources.GetString(Resource.String.cancel_prompt_cancel_detail_details));
        }

		protected ImageButton CreateCancelPromptButton(string promptTitle, string promptMessage)
		{
			var button = new ImageButton(this);
			button.SetBackgroundColor(Color.Transparent);
			button.SetImageResource(Resource.Drawable.ic_cancel);
			// A new dialog is built on every tap; confirming returns to MapActivity through
			// ClearNavigationStack, while the negative button only dismisses.
			button.Click += (sender, args) =>
			{
				// Declared before the handlers so both lambdas can capture it; Show assigns it
				// before any dialog button can be pressed.
				AlertDialog alert = null;
				var builder = new AlertDialog.Builder(this);
				builder.SetTitle(promptTitle);
				builder.SetMessage(promptMessage);
				builder.SetNegativeButton(Resource.String.cancel, (s, e) =>
				{
					alert?.Dispose();
				});
				builder.SetPositiveButton(Resource.String.cancel_prompt_confirm, (s, e) =>
				{
					ClearNavigationStack();
					alert?.Dispose();
				});

				alert = builder.Show();

				// The builder is only needed to produce the dialog, so its managed wrapper is
				// released right after Show.
				builder.Dispose();
			};

			return button;
		}

        protected ImageButton CreateBackButton()
        {
            var button = new ImageButton(this);
            button.SetBackgroundColor(Color.Transparent);
            var drawable = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.ic_arrow_back, null);
            // SrcAtop keeps the icon's shape from its alpha and paints it white.
            drawable.SetColorFilter(Color.White, PorterDuff.Mode.SrcAtop);
            button.SetImageDrawable(drawable);
            button.Click += (s, e) => {
                  GoBack();
              };
            return button;
        }

        protected TextView CreateTitleText(string text)
        {
            var view = new TextView(this)
            {
                Text = text
            };
            view.SetTextColor(Color.White);
            // 18 scaled pixels, so the title follows the user's font-size setting.
            view.SetTextSize(ComplexUnitType.Sp, 18);

            return view;
        }

        /// <summary>
        /// ClearTop brings an existing MapActivity to the front and closes the activities above it
        /// in the task; this activity is also finished so it doesn't stay behind.
        /// </summary>
        public void ClearNavigationStack()
        {
            var upIntent = new Intent(this, typeof(MapActivity));
            upIntent.AddCategory(Intent.CategoryHome);
            upIntent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(upIntent);
            Finish();
        }

        /// <summary>
        /// Relies on the parent declared on the activity (RequestRfidActivity declares
        /// AccountDetailActivity), since that declaration is what supplies ParentActivityIntent.
        /// </summary>
        public void GoBack()
        {
            var intent = ParentActivityIntent;
            intent.SetFlags(ActivityFlags.PreviousIsTop);
            StartActivity(intent);
            Finish();
        }

        /// <summary>
        /// Sizes and margins are raw pixels: the back button is 50x50 with a 20 left margin, the
        /// title wraps its text 50 from it, and the cancel button is 75x75 with Right gravity.
        /// </summary>
        public void SetDefaultToolbarLayout(Android.Support.V7.Widget.Toolbar toolbar, int titleTextResId)
        {
            string title = GetText(titleTextResId);

            // Add Navigation Back
            toolbar.AddView(CreateBackButton(), new Android.Support.V7.Widget.Toolbar.LayoutParams(50, 50, (int)GravityFlags.Start) { LeftMargin = 20 });

            // Add Text
            toolbar.AddView(CreateTitleText(title), new Android.Support.V7.Widget.Toolbar.LayoutParams(Android.Support.V7.Widget.Toolbar.LayoutParams.WrapContent, Android.Support.V7.Widget.Toolbar.LayoutParams.WrapContent) { LeftMargin = 50 });
            
            // Add Cancel Button last so that that it ends right aligned
            toolbar.AddView(CreateCancelPromptButton(), new Android.Support.V7.Widget.Toolbar.LayoutParams(75, 75, (int)GravityFlags.Right) { RightMargin = 20 });
        }

        /// <summary>
        /// The returned object is passed to the submit command in RequestRfidActivity; whoever
        /// receives it decides when it is disposed.
        /// </summary>
        public IDisposable CreateMask()
        {
            return new MaskActivity(this);
        }

        /// <summary>
        /// Has a single OK button that only dismisses, using the same capture pattern as the cancel
        /// prompt.
        /// </summary>
        protected void ShowError(string errorMessage)
        {
            AlertDialog alert = null;
            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(Resource.String.error_dialog_title);
            builder.SetMessage(errorMessage);
            builder.SetPositiveButton(Resource.String.ok, (o, e) =>
            {
                alert?.Dispose();
            });

            alert = builder.Show();
            builder.Dispose();
        }

        /// <summary>
        /// Registers this activity as MainApp.CurrentActivity after the base resume, so other code
        /// can reach the foreground activity.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            (ViewModel as BaseViewModel)?.OnResume();
            var mainApp = ApplicationContext as MainApp;
            mainApp.CurrentActivity = this;
        }

        /// <summary>
        /// Clears the shared reference first, then notifies the view model, then calls base, so
        /// CurrentActivity never keeps pointing at a paused activity.
        /// </summary>
        protected override void OnPause()
        {
            ClearReferences();

            (ViewModel as BaseViewModel)?.OnPause();

            base.OnPause();
        }

        private void ClearReferences()
        {
            var mainApp = ApplicationContext as MainApp;
            mainApp.CurrentActivity = null;
        }
    }
}
