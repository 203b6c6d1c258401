using VelraTra.Core.Services;
using VelraTra.Resources.Translations;
using VelraTra.UserInterface.Views;
using VelraTra.ViewModels;
using CommunityToolkit.Maui.Markup;
using FFImageLoading.Maui;
using FFImageLoading.Svg.Maui;
using System.Collections.ObjectModel;
using Microsoft.Maui.Layouts;
using VelraTra.UserInterface.Pages.Registration;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;

namespace VelraTra.UserInterface.Pages;

public class SigninPage : ContentPageBase<SignInViewModel>
{
    #region Controls

    private readonly SignInViewModel _signInViewModel;
    private readonly MapViewModel _mapViewModel;

    private readonly IShellHelper _shellHelper;
    private readonly INavigationProvider _navigationProvider;

    Grid _profileContent;
    Grid _signInContent;
    WebView _signInWebview;
    ActivityIndicator _indicator;
    ScrollView _profileContentScrollView;

    #endregion

    #region Constructor

    public SigninPage(SignInViewModel signInViewModel, IShellHelper shellHelper,
        INavigationProvider navigationProvider, MapViewModel mapViewModel
    )
    {
        _signInViewModel = signInViewModel;
        _navigationProvider = navigationProvider;
        _mapViewModel = mapViewModel;
        _shellHelper = shellHelper;
        InitializePage(signInViewModel);
        // The navigation flag is reset once the page is built, so navigation requests are accepted
        // again.
        _navigationProvider.IsNavigating = false;
        // Account deletion is raised by the view model and routed through the same sign-out path,
        // which clears cookies, resets the tab title and content, and then shows the deletion
        // message.
        _signInViewModel.AccountDeletedSuccessfully += async (a, b) => await AccountDeleted();
    }

    #endregion

    #region Methods

    protected override View SetupUI()
    {
        #region Set PageDetail Image

        SvgCachedImage accountImage = new SvgCachedImage
        {
            Margin = new Thickness(0, 5)
        };
        // The title view shows the system image from the view model, bound directly to that source
        // rather than to the page's binding context.
        accountImage.SetBinding(CachedImage.SourceProperty, new Binding(nameof(SignInViewModel.SystemImageUrl), source: _signInViewModel));
        Shell.SetTitleView(this, accountImage);

        #endregion

        #region Account Profile Content

        // Twelve auto-sized rows hold the profile items. The last row is Star, so the sign-out
        // button, aligned to the end, is pushed to the bottom of the page.
        _profileContent = new()
        {
            RowDefinitions = Rows.Define(
                Auto,
                Auto,
                Auto,
                Auto,
                Auto,
                Auto,
                Auto,
                Auto,
                Auto,
                Auto,
                Auto,
                Auto,
                Star
            ),
        };

        // Row 0
        Label headerLabel = new Label()
        {
            FontSize = 24,
            FontFamily = "OpenSansBold",
            HorizontalOptions = LayoutOptions.Start,
            Margin = new Thickness(0, 0, 0, 5)
        }.Bind(Label.TextProperty, new MultiBinding
        {
            Bindings = new Collection<BindingBase>
            {
                new Binding(nameof(SignInViewModel.FirstName)),
                new Binding(nameof(SignInViewModel.LastName))
            },
            StringFormat = "{0} {1}"
        });

        // Editing goes through a credential check first. The check page receives the path of the
        // page to open once verification succeeds.
        HyperlinkLabel editButton = new()
        {
            HorizontalOptions = LayoutOptions.End,
            FontSize = 18,
            FontFamily = "OpenSansBold",
            Text = AppResources.Edit,
            Url = nameof(VerifyCredentialsPage),
            UrlParameters = new Dictionary<string, object>
            {
                {"VerifiedRedirectUrl", "/AccountInfoEditPage" }
            }
        };

        // Row 1
        Label emailLabel = new Label()
        {
            FontSize = 18,
        }.Bind(Label.TextProperty, nameof(SignInViewModel.Email));

        // Row 2
        Label phoneNumberLabel = new Label
        {
            FontSize = 18,
        }.Bind(Label.TextProperty, nameof(SignInViewModel.FormattedPhoneNumber));

        // Row 3
        LineSeparator separator = new()
        {
            Margin = new Thickness(0, 15)
        };

        // Row 4
        Label paymentInformationLabel = new()
        {
            Text = AppResources.PaymentInformation,
            HorizontalOptions = LayoutOptions.Start,
            FontSize = 18,
            FontFamily = "OpenSansBold"
        };

        HyperlinkLabel paymentEditButton = new()
        {
            HorizontalOptions = LayoutOptions.End,
            FontSize = 18,
            FontFamily = "OpenSansBold",
            Text = AppResources.Edit,
            Url = nameof(VerifyCredentialsPage),
            UrlParameters = new Dictionary<string, object>
            {
                {"VerifiedRedirectUrl", "/PaymentInfoEditPage" }
            }
        };

        // Row 5
        Label paymentInformationDetailLabel = new Label()
        {
            FontSize = 18,
            FontFamily = "OpenSansSemibold",
            Margin = new Thickness(0, 5, 0, 0)
        }.Bind(Label.TextProperty, new MultiBinding
        {
            Bindings = new Collection<BindingBase>
            {
                new Binding("CreditCardType"),
                new Binding("CreditCardLastFour")
            },
            StringFormat = "{0} (*{1})"
        });

        // Row 6
        LineSeparator paymentInformationSeparator = new()
        {
            Margin = new Thickness(0, 15)
        };


        #region Pass Information

        // Row 7
        Label passInformationLabel = new()
        {
            Text = AppResources.PassInformation,
            HorizontalOptions = LayoutOptions.Start,
            FontSize = 18,
            FontFamily = "OpenSansBold"
        };

        // Row 8
        Label passPlanNameDetailLabel = new Label()
        {
            FontSize = 18,
            FontFamily = "OpenSansSemibold",
            Margin = new Thickness(0, 5, 0, 0)
        }.Bind(Label.TextProperty, getter: (SignInViewModel vm) => vm.PrimaryPass.PlanName);

        // Row 9
        Label passInfoLabel = new Label
        {
            FontSize = 14,
            FontFamily = "OpenSansRegular",
        }.Bind(Label.TextProperty, nameof(SignInViewModel.PrimaryPass), converter: new FuncConverter<Models.Membership.Subscription, string>
        (
            activePass =>
            {
                // For a pass with no expiration date the formatted date is empty, leaving just the
                // "Expires" text. Non-members with no date get "Not Activated" instead. Members
                // with no date keep that bare text.
                var expirationDateLabelText = $"{AppResources.Expires} {activePass.ExpirationDate:MM/dd/yy}";
                if (activePass.IsMember == false)
                {
                    if (!activePass.ExpirationDate.HasValue)
                    {
                        expirationDateLabelText = "Not Activated";
                    }
                }
                return expirationDateLabelText;
            }
        )).Bind(IsVisibleProperty, nameof(SignInViewModel.PassCount), converter: new FuncConverter<int, bool>
        (
            passCount =>
            {
                // Pass details are hidden when the rider holds no pass.
                return passCount > 0;
            }
        ));

        // Row 10
        Label additionalPassCountLabel = new Label
        {
            FontSize = 14,
            FontFamily = "OpenSansRegular",
            Margin = new Thickness(0, 5)
        }.Bind(Label.TextProperty, nameof(SignInViewModel.PassCount), converter: new FuncConverter<int, string>
        (
            count =>
            {
                // The primary pass is shown above, so only the rest are counted here. For example,
                // 3 passes show 2, and 0 passes shows 0 rather than -1.
                return $"{AppResources.AdditionalPasses}: {(count > 0 ? count - 1 : 0)}";
            }
        )).Bind(IsVisibleProperty, nameof(SignInViewModel.PassCount), converter: new FuncConverter<int, bool>
        (
            passCount =>
            {
                return passCount > 0;
            }
        ));

        #endregion

        LeftAlignedButton passManagementButton = new()
        {
            Margin = new Thickness(0, 6),
            ImageSource = "passes_icon.png",
            Text = AppResources.ManagePasses
        };

        passManagementButton.Clicked += async (s, e) => await Shell.Current.GoToAsync($"/{nameof(ManagePassesPage)}");

        LeftAlignedButton accountHistoryButton = new()
        {
            Margin = new Thickness(0, 6),
            ImageSource = "history_icon.png",
            Text = AppResources.Activity
        };

        accountHistoryButton.Clicked += async (s, e) => await Shell.Current.GoToAsync($"/{nameof(AccountActivityPage)}");

        LeftAlignedButton accountSettingsButton = new()
        {
            Margin = new Thickness(0, 6),
            ImageSource = "settings_icon.png",
            Text = AppResources.Settings
        };

        accountSettingsButton.Clicked += async (s, e) => await Shell.Current.GoToAsync($"/{nameof(AccountSettingsPage)}");

        // Row 12
        Button signoutButton = new()
        {
            Style = (Style)App.ResourceDictionary["Styles"]["ButtonBlue"],
            Text = AppResources.Signout,
            VerticalOptions = LayoutOptions.End,
            Margin = new Thickness(0, 15),
        };

        signoutButton.Clicked += async (sender, args) => await SignoutButton_Clicked(sender, args);

        // Row 11
        VerticalStackLayout actionButtonStack = new()
        {
            Padding = new Thickness(5d, 0d),
            Spacing = 0d,
            Children =
            {
                passManagementButton,
                accountHistoryButton,
                accountSettingsButton
            }
        };

        // Add Account Profile Content
        _profileContent.Add(headerLabel, 0, 0);
        // The header and the Edit link share row 0. One is aligned to the start and the other to
        // the end, so they sit on the same line without a second column.
        _profileContent.Add(editButton, 0, 0);
        _profileContent.Add(emailLabel, 0, 1);
        _profileContent.Add(phoneNumberLabel, 0, 2);
        _profileContent.Add(separator, 0, 3);
        _profileContent.Add(paymentInformationLabel, 0, 4);
        // The payment header and its Edit link share row 4 in the same way.
        _profileContent.Add(paymentEditButton, 0, 4);
        _profileContent.Add(paymentInformationDetailLabel, 0, 5);
        _profileContent.Add(paymentInformationSeparator, 0, 6);
        _profileContent.Add(passInformationLabel, 0, 7);
        _profileContent.Add(passPlanNameDetailLabel, 0, 8);
        _profileContent.Add(passInfoLabel, 0, 9);
        _profileContent.Add(additionalPassCountLabel, 0, 10);
        _profileContent.Add(actionButtonStack, 0, 11);
        _profileContent.Add(signoutButton, 0, 12);

        _profileContentScrollView = new ScrollView
        {
            Content = _profileContent,
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            Padding = new Thickness(20, 15)
        };

        #endregion

        // The page starts on the sign-in content. OnAppearing then chooses between this and the
        // profile.
        return CreateSignInGrid();
    }

    private async Task SignoutButton_Clicked(object sender, EventArgs e, bool accountDeleted = false)
    {
        await _signInViewModel.Signout();

        #region WKWebsiteDataStore

        // The web sign-in session lives in WebKit cookies, not in the view model, so signing out
        // must also empty the default cookie store. Otherwise the next sign-in page would reuse
        // the old login.
#if IOS
        if (OperatingSystem.IsIOSVersionAtLeast(11))
        {
            // Get the iOS WebsiteDataStore default http cookie store, and remove all cookies from it.
            WebKit.WKWebsiteDataStore.DefaultDataStore.HttpCookieStore.GetAllCookies(
                cookies =>
                {
                    foreach (var cookie in cookies)
                    {
                        WebKit.WKWebsiteDataStore.DefaultDataStore.HttpCookieStore.DeleteCookie(cookie, null);
                    }
                }
            );
        }
#endif

        #endregion

        await ChangeTabTitle(AppResources.SignIn);
        // A new sign-in grid, built with a new web view, replaces the profile so that the next
        // sign-in starts from an empty session.
        Content = CreateSignInGrid();

        // After an account is deleted the user is sent to the map tab before the alert is shown. A
        // plain sign-out stays on this tab.
        if (accountDeleted)
        {
            await Shell.Current.GoToAsync("//MapTab");
            await Shell.Current.DisplayAlert(string.Empty,
                AppResources.AccountDeletedPopUpMessage, AppResources.Ok);
        }
        else
        {
            await Shell.Current.DisplayAlert(AppResources.SignOutTitle,
                AppResources.SignOutMessage, AppResources.Ok);
        }
    }

    private async Task IdentityServerNavigating(object sender, WebNavigatingEventArgs e)
    {
        // The sign-in page redirects to the app's custom-scheme redirect address once the identity
        // server finishes. Cancelling that navigation keeps the web view from trying to load a
        // scheme it cannot open, and the full URL, including its query, is handed to the view
        // model to complete sign-in.
        if (e.Url.Contains("com.quaravel.mobileapp://oauth2redirect"))
        {
            e.Cancel = true;

            await _signInViewModel.HandleAuthorizeResponse(e.Url);
            _mapViewModel.ShowPopUpAfterLogin(null, null);
            await Shell.Current.GoToAsync("//MapTab");
            // The profile view is swapped in only after the authorize response has been handled
            // and the shell has moved to the map tab, so the profile bindings see the signed-in
            // data.
            Content = _profileContentScrollView;
            // This flag decides which content OnAppearing shows the next time the tab is opened.
            this.ViewModel.ShowProfileContent = true;

            await ChangeTabTitle(AppResources.Profile);
        }
    }

    private async Task IdentityServerNavigated()
    {
        // Every completed navigation stops the spinner. It is started only once, when the grid is
        // first built.
        _indicator.IsRunning = false;
    }

    private Grid CreateSignInGrid()
    {
        if (_signInContent is null)
        {
            _signInWebview = CreateNewSignInWebView();

            //This link, will open the password reset page.
            var pwResetHyperLink = new HyperlinkLabel
            {
                Text = AppResources.ForgotPassword,
                Url = nameof(ResetPasswordPage),
                HorizontalTextAlignment = TextAlignment.Center,
                HeightRequest = 30,
                FontSize = 18,
                Margin = 10,
                LineBreakMode = LineBreakMode.WordWrap
            };

            var getPassHyperLink = new HyperlinkLabel
            {
                Text = AppResources.GetAPass,
                HorizontalTextAlignment = TextAlignment.Start,
                HeightRequest = 30,
                FontSize = 18,
                Margin = 10,
                LineBreakMode = LineBreakMode.WordWrap
            }.Bind(HyperlinkLabel.UrlProperty, nameof(SignInViewModel.InAppPurchasesSupported),
                converter: new FuncConverter<bool, string>
                (
                    inAppPurchaseSupported =>
                    {
                        // The Get a Pass link points to the purchase options only when in-app
                        // purchases are supported, and to an explanatory page otherwise.
                        return inAppPurchaseSupported ? nameof(PassOptionsPage) : nameof(InAppPurchasesNotSupportedPage);
                    }
                ));

            _signInContent = new Grid
            {
                RowSpacing = 8,
                RowDefinitions = Rows.Define(Star, Auto),
                ColumnDefinitions = Columns.Define(Star)
            };

            _signInContent.Add(_signInWebview, 0, 0);

            var linksLayout = new FlexLayout
            {
                Direction = FlexDirection.Row,
                JustifyContent = FlexJustify.SpaceAround,
                Position = FlexPosition.Relative,
                Wrap = FlexWrap.Wrap
            };
            linksLayout.Add(getPassHyperLink);
            linksLayout.Add(pwResetHyperLink);

            _signInContent.Add(linksLayout, 0, 1);

            _indicator = new ActivityIndicator
            {
                IsRunning = true,
                Color = Colors.Black
            };

            // The indicator is added after the web view and spans both rows, with ZIndex 1, so it
            // covers the whole sign-in area until the first Navigated event stops it.
            _signInContent.Add(_indicator);
            _signInContent.SetRowSpan(_indicator, 2);
            _indicator.ZIndex = 1;

            return _signInContent;
        }
        else
        {
            // The page keeps one sign-in grid and replaces only the web view. A fresh web view,
            // built after the cookies are cleared, starts the authorize flow again instead of
            // showing a stale session.
            _signInContent.Remove(_signInWebview);
            _signInWebview.Navigating -= async (s, e) => await IdentityServerNavigating(s, e);
            _signInWebview.Navigated -= async (s, e) => await IdentityServerNavigated();
            _signInWebview = CreateNewSignInWebView();
            _signInContent.Add(_signInWebview, 0, 0);
            return _signInContent;
        }
    }

    private WebView CreateNewSignInWebView()
    {
        #region WKWebsiteDataStore

        // Clearing every cookie in the shared WebKit store before loading the authorize URL stops
        // the identity server from signing the last user back in silently. Deletion runs in a
        // callback, so it may still be in progress when the Source is set below.
#if IOS
        if (OperatingSystem.IsIOSVersionAtLeast(11))
        {
            // Get the iOS WebsiteDataStore default http cookie store, and remove all cookies from it.
            WebKit.WKWebsiteDataStore.DefaultDataStore.HttpCookieStore.GetAllCookies(
                cookies =>
                {
                    foreach (var cookie in cookies)
                    {
                        WebKit.WKWebsiteDataStore.DefaultDataStore.HttpCookieStore.DeleteCookie(cookie, null);
                    }
                }
            );
        }
#endif

        #endregion

        var authorizeUrl = _signInViewModel.GetAuthorizationUrl();

        var signInWebview = new WebView
        {
            HeightRequest = 400
        };

        signInWebview.Navigating += async (s, e) => await IdentityServerNavigating(s, e);
        signInWebview.Navigated += async (s, e) => await IdentityServerNavigated();
        signInWebview.Source = authorizeUrl;
        signInWebview.VerticalOptions = LayoutOptions.Start;

        return signInWebview;
    }

    /// <summary>
    /// Returning true swallows the hardware back button, so this tab page cannot be popped.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        return true;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();

        if (ViewModel.ShowProfileContent)
        {
            Content = _profileContentScrollView;

            // When the prompt returns true, the user is signed out, with sender and arguments
            // passed as null.
            if (await ViewModel.SwitchSystemPrompt()) await SignoutButton_Clicked(null, null);
        }
        else
        {
            // Each time the tab appears while signed out, the web view is rebuilt, so an abandoned
            // half-finished sign-in never carries over.
            Content = CreateSignInGrid();
            await ChangeTabTitle(AppResources.SignIn);
        }
    }

    private async Task ChangeTabTitle(string tabTitle)
    {
        // The tab is found by its current title, which is either the sign-in or the profile text.
        // If a translation makes the two equal, or neither is present, First picks the wrong tab
        // or throws.
        _shellHelper.GetShell().Items.SelectMany(section => section.Items)
                     .Where(shellContent => shellContent.Title == AppResources.SignIn || shellContent.Title == AppResources.Profile)
                     .First()
                     .Title = tabTitle;
    }

    private async Task AccountDeleted()
    {
        await SignoutButton_Clicked(null, null, accountDeleted: true);
    }

    #endregion
}
