/*
 * Runs sign-in inside a WebView and reports success through LoggedInCommand. OnCreate wires a
 * LoginWebViewClient to the WebView and starts LoadUrl, which loads the URL returned by
 * StartHybridFlow. It then sets up the toolbar and binds CloseCommand and LoggedInCommand to
 * LoginViewModel. When the client raises OnAuthUrlReceived, the URL is handed to SetAuthResponse,
 * the user is fetched with AccountService.GetUserAsync, Crashlytics gets a user identifier, and
 * LoggedInCommand runs. A failure at any of these steps finishes the activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using VelraTra.Droid.Views.Base;
using Android.Support.V7.Widget;
using Android.Support.V7.App;
using Android.Graphics.Drawables;
using Android.Support.V4.Content.Res;
using MvvmCross.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using VelraTra.ViewModels.Profile;
using Android.Webkit;
using VelraTra.Droid.Classes;
using MvvmCross.Platform;
using Android.Views;
using Android.Content;
using VelraTra.Models;
using VelraTra.Services.QuaraVel;
using VelraTra.Classes;
using VelraTra.Extensions;
using System;
using Com.Stripe.Android.Model;
using Com.Stripe.Android;
using CrashlyticsKit;

namespace VelraTra.Droid.Views {
    [Activity(Label = "LoginActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoginActivity : BaseActivity {
        private WebView _webView;

        public IMvxCommand CloseCommand { get; set; }
        public IMvxCommand LoggedInCommand { get; set; }

        protected override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Login);
            _webView = FindViewById<WebView>(Resource.Id.WebView);
            // The client's OnAuthUrlReceived event is the only route into OnAuthUrlReceived, so it
            // is attached before any page loads.
            var client = new LoginWebViewClient();
            client.OnAuthUrlReceived += OnAuthUrlReceived;
            _webView.SetWebViewClient(client);
            _webView.Settings.JavaScriptEnabled = true;
            _webView.Settings.LoadWithOverviewMode = true;
            _webView.Settings.UseWideViewPort = true;
			// LoadUrl is async void and not awaited, so OnCreate goes on with the toolbar and
			// bindings while the flow URL is fetched.
			LoadUrl();
            var toolbar = FindViewById<Toolbar>(Resource.Id.Toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetTitle(Resource.String.LoginTitle);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            var upArrow = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.ic_close_white, null);
            upArrow.SetColorFilter(Android.Graphics.Color.White, Android.Graphics.PorterDuff.Mode.SrcAtop);
            SupportActionBar.SetHomeAsUpIndicator(upArrow);

            if ((int)Build.VERSION.SdkInt >= 21) {
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(Android.Graphics.Color.Argb(255, 32, 55, 79));
                FindViewById<View>(Resource.Id.ToolbarSpace).Visibility = ViewStates.Gone;
            }
            var set = this.CreateBindingSet<LoginActivity, LoginViewModel>();
            set.Bind(this).For(a=>a.CloseCommand).To(vm=>vm.CloseCommand);
            set.Bind(this).For(a=>a.LoggedInCommand).To(vm=>vm.LoggedInCommand);
            set.Apply();
		}

		private async void LoadUrl() {
			try {
				var url = await VellelorAppContext.Instance.Auth.UserAccess.StartHybridFlow();
				_webView.LoadUrl(url);
			} catch (Exception) {
				Finish();
			}
		}

		private async void OnAuthUrlReceived(object sender, string url) {
			// CallService runs SetAuthResponse and, on error, runs the callback that finishes the
			// activity; a false result then stops the sequence before the user is fetched.
			var success = await ServiceCaller.CallService(() => {
				return VellelorAppContext.Instance.Auth.UserAccess.SetAuthResponse(url);
			}, error => {
				Finish();
			});
			if (!success) {
				return;
			}

			// The error callback sets this flag, and the check below returns before
			// LoggedInCommand, so a failed fetch does not report a login.
			var userFailed = false;
			var user = await ServiceCaller.CallService(AccountService.GetUserAsync, error => {
				userFailed = true;
				Finish();
			});
			if (userFailed) {
				return;
			}
            if(VellelorSettings.Instance.CurrentUserClaims != null) {
                // The identifier is tenant and subject joined by an underscore: Tenant "t1" and
                // Subject "42" give "t1_42". Without claims, no identifier is set.
                var id = $"{VellelorSettings.Instance.CurrentUserClaims.Tenant}_{VellelorSettings.Instance.CurrentUserClaims.Subject}";
                Crashlytics.Instance.SetUserIdentifier(id);
            }
			// Null-conditional, since the command is only present once the binding in OnCreate has
			// been applied.
			LoggedInCommand?.Execute();
		}

		public override bool OnOptionsItemSelected(IMenuItem item) {
			var id = item.ItemId;
			if (id == Android.Resource.Id.Home) {
				Finish();
				return true;
			}
			return base.OnOptionsItemSelected(item);
		}
	}
}
