using VelraTra.ViewModels.Authentication;
using VelraTra.Utilities;
using CommunityToolkit.Maui.Markup;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;
using FFImageLoading.Maui;
using FFImageLoading.Svg.Maui;
using VelraTra.ViewModels.Legacy;
using VelraTra.ViewModels;
using VelraTra.Resources.Translations;
using AuroraControls;
#if IOS
using WebKit;
#endif
using static VelraTra.UserInterface.Components.NavBar;

namespace VelraTra.UserInterface.Pages;

public class VerifyCredentialsPage : ContentPageBase<VerifyCredentialsViewModel>
{
	private VerifyCredentialsViewModel _viewModel;

	public VerifyCredentialsPage(VerifyCredentialsViewModel viewModel)
	{
		_viewModel = viewModel;
		InitializePage(viewModel);
	}

	protected override View SetupUI()
	{
		var title = new SvgCachedImage
		{
			Margin = new Thickness(0, 5),
			HorizontalOptions = LayoutOptions.Start,
		}.Bind(CachedImage.SourceProperty, "SystemImageUrl", source: _viewModel);

		Shell.SetTitleView(this, title);
		Shell.SetTabBarIsVisible(this, false);

		// Overrides the margin set in the initializer above, so the title view ends with a 7-point
		// left inset.
		title.Margin = new Thickness(7, 5, 0, 5);

		// The URL is read once when the UI is built; a later change in the view model does not
		// reload the web view.
		var url = _viewModel.GetAuthorizationUrl();

		var loginWebView = new WebView
		{
			HeightRequest = 400,
			VerticalOptions = LayoutOptions.Start,
		};
		// The handler is async void in effect, so e.Cancel is set before the first await; setting
		// it after an await would be too late to stop the navigation.
		loginWebView.Navigating += async (s, e) => await IdentityServerNavigating(s, e);
		loginWebView.Source = url;

		var form = new Grid
		{
			RowSpacing = 8,
			RowDefinitions = Rows.Define(Star, Auto),
			ColumnDefinitions = Columns.Define(Star),
			Children =
			{
				loginWebView.Row(0),
				new Label
				{
					Text = $"Not {_viewModel.UserFirstName}?",
					TextColor = (Color)App.ResourceDictionary["Colors"]["QuaraVelBlue"],
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.End,
					Padding = new Thickness(0, 15),
				}.Invoke(label => label.GestureRecognizers.Add(new TapGestureRecognizer().Invoke(tap => tap.Tapped += async (s, e) => await Signout())))
				.Row(1),
			},
		};

		// The cookie store API exists only on iOS 11 and later; older versions keep their cookies.
#if IOS
		if(OperatingSystem.IsIOSVersionAtLeast(11))
		{
			// Clearing stored cookies means the login page starts without a previous web session.
			// The deletion runs asynchronously, after the web view source is already set.
			WKWebsiteDataStore.DefaultDataStore.HttpCookieStore.GetAllCookies((cookies) => {
				foreach (var cookie in cookies)
				{
					WKWebsiteDataStore.DefaultDataStore.HttpCookieStore.DeleteCookie(cookie, null);
				}
			});
		}
#endif
		

		return form;
	}

	private async Task IdentityServerNavigating(object sender, WebNavigatingEventArgs e)
	{
		// The web login ends by redirecting to the app's custom scheme; that URL cannot load in
		// the web view, so it is cancelled and the app navigates itself.
		if(e.Url.Contains("com.quaravel.mobileapp://oauth2redirect"))
		{
			e.Cancel = true;
			await Shell.Current.GoToAsync(ViewModel.VerifiedRedirectUrl);
		}
	}

	private async Task Signout()
	{
		// The view model signs out first, then the app navigates to the sign-in tab.
		await _viewModel.Signout();

		await Shell.Current.GoToAsync("//SignInTab");
	}

	protected override void OnDisappearing()
	{
		base.OnDisappearing();
	}
}
