/*
 * Verifies the user's password through a web page. It asks the auth service for a hybrid-flow URL
 * and loads it in a WebView. When LoginWebViewClient reports an auth URL, it hands that URL back
 * to the auth service, reloads the user details and runs the bound VerifiedCommand. A failure in
 * the URL request, the auth response or the user fetch finishes the activity.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using VelraTra.Classes;
using VelraTra.Services.QuaraVel;
using VelraTra.Droid.Classes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;
using VelraTra.Droid.Views.Base;
using VelraTra.ViewModels.Profile;
using Android.Support.V4.Content.Res;
using Android.Graphics.Drawables;

namespace VelraTra.Droid.Views
{
    /// <summary>
    /// NoHistory removes the activity from the back stack once the user leaves it, so Back never
    /// returns to a half-finished verification page.
    /// </summary>
    [Activity(Label = "VerifyPasswordActivity", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class VerifyPasswordActivity : BaseActivity
    {
        WebView _webView;
        public IMvxCommand VerifiedCommand { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_verify_password);

            _webView = FindViewById<WebView>(Resource.Id.webView);
            LoginWebViewClient loginWebViewClient = new LoginWebViewClient();
            // The handler is attached before any page loads, so the redirect that carries the auth
            // result is not missed.
            loginWebViewClient.OnAuthUrlReceived += OnAuthUrlReceived;
            _webView.SetWebViewClient(loginWebViewClient);
            // JavaScript is enabled because the hosted page needs it. The overview-mode and
            // wide-viewport settings fit a desktop-width page to the screen.
            _webView.Settings.JavaScriptEnabled = true;
            _webView.Settings.LoadWithOverviewMode = true;
            _webView.Settings.UseWideViewPort = true;

            // LoadUrl is async void: it returns at its first await, and the toolbar and binding
            // setup below runs while the URL is still being fetched.
            LoadUrl();

            Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            Drawable drawable = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.back_arrow, null);
            drawable.SetColorFilter(Color.White, PorterDuff.Mode.SrcAtop);
            SupportActionBar.SetHomeAsUpIndicator(drawable);

            if ((int)Build.VERSION.SdkInt >= 21)
            {
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(Color.Argb(255, 32, 55, 79));

                FindViewById<Android.Views.View>(Resource.Id.statusBarView).Visibility = ViewStates.Gone;
            }

            var set = this.CreateBindingSet<VerifyPasswordActivity, VerifyPasswordViewModel>();
            set.Bind(this).For(a => a.VerifiedCommand).To(vm => vm.VerifiedCommand);
            // Besides the command, the activity title is bound to the view model's HeaderText.
            set.Bind(this).For(a => a.Title).To(vm => vm.HeaderText);
            set.Apply();
        }

        private async void LoadUrl()
        {
            try
            {
                var url = await VellelorAppContext.Instance.Auth.UserModify.StartHybridFlow();
                // Any exception from requesting the URL or loading it closes the screen instead of
                // leaving an empty WebView.
                _webView.LoadUrl(url);
            }
            catch (Exception)
            {
                Finish();
            }

        }

        private async void OnAuthUrlReceived(object sender, string url)
        {
            //Take auth response from server to login user
            var setAuthResult = await ServiceCaller.CallService<bool>(() => { return VellelorAppContext.Instance.Auth.UserModify.SetAuthResponse(url); }, (error) => { Finish(); });

            // A false result stops the flow here, so the user details are not fetched and
            // VerifiedCommand does not run.
            if (!setAuthResult)
                return;

            //Fetch user details
            await ServiceCaller.CallService(AccountService.GetUserAsync, (error) => { Finish(); });
            // The command comes from the binding set in OnCreate. The null-conditional skips it
            // when nothing is bound.
            VerifiedCommand?.Execute();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The up arrow simply finishes, because this activity declares no ParentActivity.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }


    }
}
