using VelraTra.Core.Services;
using VelraTra.Helpers;
using VelraTra.Resources.Translations;
using VelraTra.ViewModels;
using VelraTra.ViewModels.Events;
using CommunityToolkit.Maui.Markup;
using Microsoft.Maui.Controls.Shapes;
#if IOS
using Foundation;
using UIKit;
#endif
using static CommunityToolkit.Maui.Markup.GridRowsColumns;

namespace VelraTra.UserInterface.Pages;

/// <summary>
/// Start-up page in the loading role. When IsSwitchingLocations is set it uses a white theme with a
/// caption and skips the connectivity check and tab relabeling.
/// </summary>
public class LoadingPage : ContentPageBase<LoadingPageViewModel>
{
    private readonly IShellHelper _shellHelper;
    private readonly IAlertService _alertService;
    private readonly IAppResourceService _appResourceService;

    public LoadingPage(LoadingPageViewModel viewModel, IShellHelper shellHelper, IAlertService alertService, IAppResourceService appResourceService)
    {
        _shellHelper = shellHelper;
        _alertService = alertService;
        _appResourceService = appResourceService;
        InitializePage(viewModel);
    }

    /// <summary>
    /// The background is chosen once here. The image and spinner colors are bound instead, so only
    /// they follow later changes to IsSwitchingLocations.
    /// </summary>
    protected override View SetupUI()
    {
        if (ViewModel.IsSwitchingLocations)
        {
            BackgroundColor = Colors.White;
        }
        else
        {
            BackgroundColor = Colors.Black;
        }
        Shell.SetTabBarIsVisible(this, false);
        Shell.SetNavBarIsVisible(this, false);

        return new Grid
        {
            RowDefinitions = Rows.Define(Star, Auto, Star),
            VerticalOptions = LayoutOptions.Center,
            RowSpacing = 30,
            Children =
            {
                new Image
                {
                    Source = "b_circle.png",
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = 256,
                    WidthRequest = 256,
                    Margin = new Thickness(0, 100, 0, 0),
                }
                .Bind(Image.SourceProperty, "IsSwitchingLocations",
                    convert: (bool x) => ViewModel.IsSwitchingLocations ? "b_circle_black.png" : "b_circle.png")
                .Row(0),

                new Label
                {
                    Text = AppResources.SwitchingLocations,
                    Style = (Style)App.ResourceDictionary["Styles"]["LabelBold"],
                    TextColor = Colors.Black,
                    HorizontalTextAlignment = TextAlignment.Center
                }
                .Bind(Label.IsVisibleProperty, "IsSwitchingLocations")
                .Row(1),

                new ActivityIndicator
                {
                    Margin = new Thickness(0, 10),
                    Color = Colors.White,
                    ZIndex = 1,
                    IsRunning = true,
                    VerticalOptions = LayoutOptions.Start

                }
                .Bind(ActivityIndicator.ColorProperty, "IsSwitchingLocations",
                    convert: (bool x) => ViewModel.IsSwitchingLocations ? Colors.Black : Colors.White)
                .Row(2)

            }
        };
    }

    /// <summary>
    /// The walkthrough modal is pushed only when the stored flag is false or absent. This method
    /// never sets the flag, so anything that should stop the walkthrough from showing again has to
    /// write it elsewhere.
    /// </summary>
    protected override async void OnAppearing()
    {
        base.OnAppearing();

        if (!Preferences.Default.Get<bool>("false", false))
        {
            await Shell.Current.Navigation.PushModalAsync(new AppWalkthroughPage(new AppWalkthroughViewModel()));
            return;
        }
    }

    protected override async void OnNavigatedTo(NavigatedToEventArgs e)
    {
        base.OnNavigatedTo(e);
        // Without internet this awaits until a connection exists, so FetchDataOnLoad never runs
        // offline. In location-switch mode the check is skipped.
        if (ViewModel.IsSwitchingLocations) { } else { await CheckConnectionInfo(); }   //don't wait for networkconnectivity check
        await ViewModel.FetchDataOnLoad();

        // Tab relabeling happens only on a normal start, after data has loaded.
        if (!ViewModel.IsSwitchingLocations)
        {
            await SetProfileOrSignInTab();
        }
    }

    private async Task SetProfileOrSignInTab()
    {
        bool isLoggedIn = await ViewModel.GetUserDataForLoggedInUser();
        if (isLoggedIn)
        {
            //get Sign In screen in the tab bar and set it to Profile
            var signInAndProfileTabSection = _shellHelper.GetShell().Items
                .SelectMany(section => section.Items)
                .First(shellContent => shellContent.Title == AppResources.SignIn || shellContent.Title == AppResources.Profile);
            if (signInAndProfileTabSection != null)
                signInAndProfileTabSection.Title = AppResources.Profile;
        }
    }

    private async Task CheckConnectionInfo()
    {
        // If there is no internet connection, prompt user to go to settings
        var connectivityInformation = Connectivity.Current.NetworkAccess;
        // Network access is read again after every alert closes. Only a state other than None ends
        // the loop, so the user gets the prompt again after each choice.
        while (connectivityInformation == NetworkAccess.None)
        {
            var result = await _alertService.ShowAlertAsync(
               _appResourceService.GetAppResourceValue("NoInternetConnectionTitle"),
               _appResourceService.GetAppResourceValue("NoInternetConnectionMessage"),
               _appResourceService.GetAppResourceValue("Retry"), _appResourceService.GetAppResourceValue("Settings"));
            
            // A false result means the second button, Settings, was pressed. OpenUrl does not wait
            // for the user to come back, so the loop checks again right away.
            if (result == false) // settings
            {
#if IOS
                var app = UIApplication.SharedApplication;
                NSUrl settingsUrl = new NSUrl("App-Prefs:root");
                if (app.CanOpenUrl(settingsUrl))
                    app.OpenUrl(settingsUrl);
#else
                AppInfo.ShowSettingsUI();
#endif
            }

            connectivityInformation = Connectivity.Current.NetworkAccess;
        }
    }
}
