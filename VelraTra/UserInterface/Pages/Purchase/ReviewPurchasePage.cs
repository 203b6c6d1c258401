using VelraTra.UserInterface.Views;
using VelraTra.UserInterface.Views.Buttons;
using Colors = Microsoft.Maui.Graphics.Colors;
using CommunityToolkit.Maui.Markup;
using PageBase = VelraTra.UserInterface.Pages.ContentPageBase<VelraTra.ViewModels.Purchase.ReviewPurchaseViewModel>;
using VelraTra.ViewModels.Managers;
using VelraTra.ViewModels.Purchase;
using VelraTra.API;
using VelraTra.ViewModels;
using VelraTra.Resources.Translations;

namespace VelraTra.UserInterface.Pages.Purchase;

/// <summary>
/// Last step before paying for a pass: the pass, the rider, the total with an optional promo code,
/// the terms and the ways to pay. After a first-time registration paid on the platform it signs the
/// new rider in without visible UI and returns to the map tab, as PaymentInfoPage does after a card
/// purchase.
/// </summary>
public class ReviewPurchasePage : PageBase
{
    #region Variables

    private readonly MapViewModel _mapViewModel;
    private readonly IAccessTokenProvider _accessTokenProvider;
    private readonly ISelectedSystemManager _selectedSystemManager;
    private readonly IUserManager _userManager;
    private readonly IShellHelper _shellHelper;
    private HeadlessSignInWebViewer _headlessSignInWebViewer;

    #endregion

    #region Lifecycle

    /// <summary>
    /// The dependencies are stored before InitializePage, because SetupUI builds the headless
    /// sign-in viewer from them.
    /// </summary>
    public ReviewPurchasePage(ReviewPurchaseViewModel viewModel,
        MapViewModel mapViewModel,
        IAccessTokenProvider accessTokenProvider,
        ISelectedSystemManager selectedSystemManager,
        IUserManager userManager,
        IShellHelper shellHelper)
    {
        _mapViewModel = mapViewModel;
        _accessTokenProvider = accessTokenProvider;
        _selectedSystemManager = selectedSystemManager;
        _userManager = userManager;
        _shellHelper = shellHelper;
        InitializePage(viewModel);

        // The view model invokes this without a null check once a platform payment has
        // registered the rider.
        viewModel.PlatformPaymentSuccessfulRegistration += async (_, _) => await SignInAfterPlatformPayment();
    }

    #endregion

    #region Setup Methods

    protected override View SetupUI()
    {
        Title = AppResources.Review;
        Shell.SetTabBarIsVisible(this, false);

        var parentGrid = new Grid
        {
            RowDefinitions = GridRowsColumns.Rows.Define(
                (GridRowsColumns.Auto), //0 - Pass
                (GridRowsColumns.Auto), //1 - Primary rider
                (GridRowsColumns.Auto), //2 - Total
                (GridRowsColumns.Auto), //3 - Promo code
                (GridRowsColumns.Auto), //4 - Terms
                (GridRowsColumns.Auto), //5 - Card on file
                (GridRowsColumns.Auto), //6 - Buy with card
                (GridRowsColumns.Auto), //7 - Use another card
                (GridRowsColumns.Auto)), //8 - Platform payment
            ColumnDefinitions = GridRowsColumns.Columns.Define(
                (GridRowsColumns.Auto), //0 - Title
                (GridRowsColumns.Star), //1 - Value
                (GridRowsColumns.Auto)), //2 - Action
            Margin = 12,
            RowSpacing = 12,
            ColumnSpacing = 8
        };

        // White cover and spinner over the whole form while a purchase runs.
        var loadingOverlayBackground = new BoxView { Color = Colors.White, ZIndex = 1, Margin = -20 }
            .Bind(IsVisibleProperty, nameof(ViewModel.IsRunning), source: ViewModel);
        var loadingIndicator = new ActivityIndicator { Color = Colors.Black, ZIndex = 1000 }
            .Bind(IsVisibleProperty, nameof(ViewModel.IsRunning), source: ViewModel)
            .Bind(ActivityIndicator.IsRunningProperty, nameof(ViewModel.IsRunning), source: ViewModel);
        parentGrid.Add(loadingOverlayBackground.RowSpan(9).ColumnSpan(3));
        parentGrid.Add(loadingIndicator.RowSpan(9).ColumnSpan(3));

        parentGrid.Add(new Label { Text = AppResources.Pass, Style = (Style)App.ResourceDictionary["Styles"]["LabelBold"] }, 0, 0);
        parentGrid.Add(new Label().Bind(Label.TextProperty, nameof(ViewModel.PassName)).ColumnSpan(2), 1, 0);

        parentGrid.Add(new Label { Text = AppResources.PrimaryRider, Style = (Style)App.ResourceDictionary["Styles"]["LabelBold"] }, 0, 1);
        parentGrid.Add(new Label()
            .Bind(Label.TextProperty, nameof(ViewModel.ProfileInfo), convert: (VelraTra.Core.Models.Registration.ProfileInfo profile) => $"{profile?.FirstName} {profile?.LastName}")
            .ColumnSpan(2), 1, 1);

        // With a promo code applied the full price is struck through and the promo price shown
        // beside it.
        parentGrid.Add(new Label { Text = AppResources.Total, Style = (Style)App.ResourceDictionary["Styles"]["LabelBold"] }, 0, 2);
        parentGrid.Add(new Label()
            .Bind(Label.TextProperty, nameof(ViewModel.TotalPassPrice))
            .Bind(Label.TextDecorationsProperty, nameof(ViewModel.ShowPromoPrice), convert: (bool showPromoPrice) => showPromoPrice ? TextDecorations.Strikethrough : TextDecorations.None), 1, 2);
        parentGrid.Add(new Label { FontAttributes = FontAttributes.Bold, TextColor = (Color)App.ResourceDictionary["Colors"]["QuaraVelBlue"] }
            .Bind(Label.TextProperty, nameof(ViewModel.PromoPrice))
            .Bind(IsVisibleProperty, nameof(ViewModel.ShowPromoPrice)), 2, 2);

        var promoCodeEntry = new Entry { Placeholder = AppResources.PromoCodePlaceholder }
            .Bind(Entry.TextProperty, nameof(ViewModel.PromoCode), BindingMode.TwoWay);
        var applyButton = new Button { Text = AppResources.Apply, Style = (Style)App.ResourceDictionary["Styles"]["ButtonTransparent"] }
            .Bind(IsVisibleProperty, nameof(ViewModel.ShowPromoPrice), convert: (bool showPromoPrice) => !showPromoPrice);
        applyButton.Clicked += async (_, _) => await ViewModel.ApplyPromoCode();
        var removeButton = new Button { Text = AppResources.Remove, Style = (Style)App.ResourceDictionary["Styles"]["ButtonTransparent"] }
            .Bind(IsVisibleProperty, nameof(ViewModel.ShowPromoPrice));
        removeButton.Clicked += (_, _) => ViewModel.RemovePromoCode();
        parentGrid.Add(new Label { Text = AppResources.PromoCode, VerticalOptions = LayoutOptions.Center }, 0, 3);
        parentGrid.Add(promoCodeEntry, 1, 3);
        parentGrid.Add(applyButton, 2, 3);
        parentGrid.Add(removeButton, 2, 3);

        // The purchase commands refuse to go on until the terms are accepted here.
        var termsCheckBox = new CheckBox { Color = (Color)App.ResourceDictionary["Colors"]["QuaraVelBlue"] }
            .Bind(CheckBox.IsCheckedProperty, nameof(ViewModel.ProfileInfo) + "." + nameof(ViewModel.ProfileInfo.AcceptedEula), BindingMode.TwoWay);
        var termsLabel = new Label
        {
            VerticalOptions = LayoutOptions.Center,
            FormattedText = new FormattedString
            {
                Spans =
                {
                    new Span { Text = AppResources.IAgreeToThe + " " },
                    new HyperlinkSpan(true) { Text = AppResources.TermsAndConditions, Url = nameof(TermsAndConditionsPage) }
                }
            }
        };
        parentGrid.Add(termsCheckBox, 0, 4);
        parentGrid.Add(termsLabel.ColumnSpan(2), 1, 4);

        // A rider with an account pays with the card on file or goes on to enter another card; a
        // first-time rider goes on to card entry.
        parentGrid.Add(new Label()
            .Bind(Label.TextProperty, nameof(ViewModel.CardOnFile))
            .Bind(IsVisibleProperty, nameof(ViewModel.IsFirstTimeRegistration), convert: (bool firstTime) => !firstTime)
            .ColumnSpan(3), 0, 5);

        var buyWithCardButton = new Button { Style = (Style)App.ResourceDictionary["Styles"]["ButtonBlue"] }
            .Bind(Button.TextProperty, nameof(ViewModel.IsFirstTimeRegistration), convert: (bool firstTime) => firstTime ? AppResources.BuyWithCreditCard : AppResources.BuyNow)
            .Bind(Button.CommandProperty, nameof(ViewModel.BuyWithCardCommand));
        parentGrid.Add(buyWithCardButton.ColumnSpan(3), 0, 6);

        var useAnotherCardButton = new Button { Text = AppResources.UseAnotherCreditCard, Style = (Style)App.ResourceDictionary["Styles"]["ButtonWhite"] }
            .Bind(Button.CommandProperty, nameof(ViewModel.UseAnotherCardCommand))
            .Bind(IsVisibleProperty, nameof(ViewModel.IsFirstTimeRegistration), convert: (bool firstTime) => !firstTime);
        parentGrid.Add(useAnotherCardButton.ColumnSpan(3), 0, 7);

        var applePayButton = new ApplePayButton { Text = AppResources.BuyWith + " Apple Pay" }
            .Bind(Button.CommandProperty, nameof(ViewModel.BuyWithApplePayCommand))
            .Bind(IsVisibleProperty, nameof(ViewModel.ShowPlatformPaymentButton));
        parentGrid.Add(applePayButton.ColumnSpan(3), 0, 8);

        // Needs to be in the visual tree; it stays hidden.
        _headlessSignInWebViewer = new HeadlessSignInWebViewer(_accessTokenProvider, _selectedSystemManager, _userManager, _shellHelper);
        parentGrid.Add(_headlessSignInWebViewer);

        return new ScrollView { Content = parentGrid };
    }

    #endregion

    #region Methods

    /// <summary>
    /// Signs the newly registered rider in with the email and password of the registration, then
    /// shows the welcome pop-up over the map.
    /// </summary>
    private async Task SignInAfterPlatformPayment()
    {
        await _headlessSignInWebViewer.SignInUser(ViewModel.ProfileInfo.Email, ViewModel.ProfileInfo.Password);
        ViewModel.IsRunning = false;

        await Shell.Current.GoToAsync("//MapTab");
        _mapViewModel.ShowPopUpAfterSuccessfulRegistration.Invoke(null, null);
    }

    #endregion
}
