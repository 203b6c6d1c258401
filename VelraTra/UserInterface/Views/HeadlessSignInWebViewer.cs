using VelraTra.API;
using VelraTra.Resources.Translations;
using VelraTra.ViewModels.Managers;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading.Tasks;
#if IOS
using WebKit;
#endif

namespace VelraTra.UserInterface.Views
{
    /// <summary>
    /// Signs the rider in through the identity server's web form inside a hidden WebView, then
    /// loads the profile once the redirect comes back.
    /// </summary>
    public class HeadlessSignInWebViewer : ContentView
    {
        private readonly IAccessTokenProvider _accessTokenProvider;
        private readonly ISelectedSystemManager _selectedSystemManager;
        private readonly IUserManager _userManager;
        private readonly IShellHelper _shellHelper;
        public WebView _userSignInWebView;
        private string _username = string.Empty;
        private string _password = string.Empty;
        private bool _credentialsSubmitted;

        public HeadlessSignInWebViewer(IAccessTokenProvider accessTokenProvider, ISelectedSystemManager selectedSystemManager, IUserManager userManager, IShellHelper shellHelper)
        {
            _accessTokenProvider = accessTokenProvider;
            _selectedSystemManager = selectedSystemManager;
            _userManager = userManager;
            _shellHelper = shellHelper;
        }

        public async Task SignInUser(string username, string password)
        {
            _username = username;
            _password = password;
            _credentialsSubmitted = false;

            // A new view is built on every call, so each sign-in starts fresh from the authorize
            // URL with the credentials just stored.
            _userSignInWebView = CreateSignInWebView();
            Content = _userSignInWebView;
            // Hidden so the rider never sees the form being filled and submitted.
            Content.IsVisible = false;
            _userSignInWebView.Reload();
        }

        async Task IdentityServerNavigating(object sender, WebNavigatingEventArgs e)
        {
            // The redirect URI marks the end of the authorize flow. Cancelling stops the WebView
            // from loading the app scheme, and the token is handled before user data is fetched.
            if (e.Url.Contains("com.quaravel.mobileapp://oauth2redirect"))
            {
                e.Cancel = true;
                await HandleAuthorizeResponse(e.Url);
                await _userManager.GetUserDataForLoggedInUser();
                await ChangeTabTitle(AppResources.Profile);
            }
        }

        async Task IdentityServerNavigated()
        {
            // Runs after every completed navigation; the script only acts on a page that has all
            // three form elements, and only until the credentials have been submitted once.
            if (_credentialsSubmitted)
                return;
            SetTextFieldValues();
        }

        WebView CreateSignInWebView()
        {
            var authorizeUrl = GetAuthorizationUrl();

            var signInWebView = new WebView
            {
                HeightRequest = 400
            };

            signInWebView.Navigating += async (s, e) => await IdentityServerNavigating(s, e);
            signInWebView.Navigated += async (s, e) => await IdentityServerNavigated();
            signInWebView.Source = authorizeUrl;
            signInWebView.VerticalOptions = LayoutOptions.Start;
            // The sign-in goes on after the page holding this view is popped, so its handler is
            // not disconnected with the page.
            HandlerProperties.SetDisconnectPolicy(signInWebView, HandlerDisconnectPolicy.Manual);
            return signInWebView;
        }

        public async Task HandleAuthorizeResponse(string response)
        {
            await _accessTokenProvider.HandleAuthorizeResponse(response);
        }

        public string GetAuthorizationUrl()
        {
            return _accessTokenProvider.CreateAuthorizationUrl(_selectedSystemManager.SystemSummary.SystemId, _selectedSystemManager.SystemSummary.Tenant);
        }

        async void SetTextFieldValues()
        {
            // JsonConvert.ToString quotes and escapes the values so they become JavaScript string
            // literals.
            var finishedJs = "if(document.getElementById('Username') && document.getElementById('Password') && document.getElementById('signIn')) {" +
            "document.getElementById('Username').value = " + JsonConvert.ToString(_username ?? string.Empty) + ";" +
            "document.getElementById('Password').value = " + JsonConvert.ToString(_password ?? string.Empty) + ";" +
            "document.getElementById('signIn').click(); true;} else { false; }";

            try
            {
                // The script runs on the native WKWebView; any failure here is only written to the
                // console.
#if IOS
                var nativeWebView = _userSignInWebView.Handler.PlatformView as global::WebKit.WKWebView;

                var result = await nativeWebView.EvaluateJavaScriptAsync(finishedJs);
                if (result is global::Foundation.NSNumber submitted && submitted.BoolValue)
                    _credentialsSubmitted = true;
#else
                if (await _userSignInWebView.EvaluateJavaScriptAsync(finishedJs) == "true")
                    _credentialsSubmitted = true;
#endif
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        async Task ChangeTabTitle(string tabTitle)
        {
            // Renames the first tab titled either SignIn or Profile, so it works whichever title
            // it has now; First throws if neither exists.
            var currentTab = _shellHelper.GetShell().Items
                .SelectMany(section => section.Items)
                .Where(shellContent => shellContent.Title == AppResources.SignIn || shellContent.Title == AppResources.Profile)
                .First();
            currentTab.Title = tabTitle;
        }
    }
}
