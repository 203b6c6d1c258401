/*
 * Builds the card-payment form for a purchase or renewal and carries out the purchase when its
 * button is pressed. The constructor stores the view model and services before calling
 * InitializePage. SetupUI lays out a seven-row grid of card fields bound to the view model, a
 * loading overlay driven by IsRunning, and a sign-in viewer that it keeps in a field.
 * BuyNowCommand validates the card, completes the purchase off the UI thread, signs the user in
 * through that viewer with the profile's credentials, and then goes to the map tab, where a
 * renewal gets an alert and a new registration raises the map view model's popup.
 */
using VelraTra.UserInterface.Views;
using VelraTra.Core.Services;
using Colors = Microsoft.Maui.Graphics.Colors;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Markup;
using PageBase = VelraTra.UserInterface.Pages.ContentPageBase<VelraTra.ViewModels.Purchase.PaymentInfoViewModel>;
using VelraTra.ViewModels.Managers;
using VelraTra.ViewModels.Purchase;
using VelraTra.Core.Models;
using VelraTra.API;
using VelraTra.ViewModels;
using VelraTra.Resources.Translations;

namespace VelraTra.UserInterface.Pages;

public class PaymentInfoPage : PageBase
{
    #region Variables

    private readonly MapViewModel _mapViewModel;
    private readonly IPushRegistrationService _pushRegistrationService;
    private readonly IAccessTokenProvider _accessTokenProvider;
    private readonly ISelectedSystemManager _selectedSystemManager;
    private readonly IUserManager _userManager;
    private readonly IShellHelper _shellHelper;
    private HeadlessSignInWebViewer _headlessSignInWebViewer;

    #endregion

    #region Lifecycle

    public PaymentInfoPage(PaymentInfoViewModel viewModel,
        MapViewModel mapViewModel,
        IPushRegistrationService pushRegistrationService,
        IAccessTokenProvider accessTokenProvider,
        ISelectedSystemManager selectedSystemManager,
        IUserManager userManager,
        IShellHelper shellHelper)
    {
        // The bindings in SetupUI that give no source (total amount and all four card fields)
        // resolve against this context, so it has to be the payment view model.
        BindingContext = viewModel;
        HideSoftInputOnTapped = true;

        _pushRegistrationService = pushRegistrationService;
        _accessTokenProvider = accessTokenProvider;
        _selectedSystemManager = selectedSystemManager;
        _userManager = userManager;
        _shellHelper = shellHelper;
        _mapViewModel = mapViewModel;
        // Keep the field assignments above this call: SetupUI passes four of these services to the
        // sign-in viewer it creates.
        InitializePage(viewModel);
    }

    #endregion

    #region Setup Methods

    protected override View SetupUI()
    {
        Title = "Enter Payment Info";
        Shell.SetTabBarIsVisible(this, false);

        var parentGrid = new Grid
        {
            RowDefinitions = GridRowsColumns.Rows.Define(
                (GridRowsColumns.Auto), //0 - Total
                (GridRowsColumns.Auto), //1 - Payment Details
                (GridRowsColumns.Auto), //2 - Credit Card #
                (GridRowsColumns.Auto), //3 - Expiration Date
                (GridRowsColumns.Auto), //4 - CVC
                (GridRowsColumns.Auto), //5 - Zipcode
                (GridRowsColumns.Auto)), //6 - Button
            ColumnDefinitions = GridRowsColumns.Columns.Define(
                (GridRowsColumns.Auto), //0 - Title
                (GridRowsColumns.Star)), //1 - Input
            Margin = 12,
            RowSpacing = 12
        };

        // The spinner and the white overlay both bind straight to ViewModel, so they show and hide
        // with IsRunning whatever the binding context is.
        var loadingIndicator = new ActivityIndicator()
        {
            Color = Colors.Black,
            ZIndex = 1000,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand
        }
            .Bind(IsVisibleProperty, nameof(ViewModel.IsRunning), source: ViewModel)
            .Bind(ActivityIndicator.IsRunningProperty, nameof(ViewModel.IsRunning), source: ViewModel);

        // ZIndex 1 puts the overlay above the form fields, which keep the default Z, and the
        // spinner at 1000 sits above the overlay.
        var loadingOverlayBackground = new BoxView()
        {
            Color = Colors.White,
            ZIndex = 1,
            Margin = -20 // Overwrite page padding
        }
            .Bind(IsVisibleProperty, nameof(ViewModel.IsRunning), source: ViewModel);
        parentGrid.Add(loadingOverlayBackground);
        parentGrid.SetColumnSpan(loadingOverlayBackground, 2);
        // Spanning both columns and all seven rows lets the overlay cover the whole form while it
        // is running.
        parentGrid.SetRowSpan(loadingOverlayBackground, 7);

        parentGrid.Add(loadingIndicator);
        parentGrid.SetColumnSpan(loadingIndicator, 2);
        parentGrid.SetRowSpan(loadingIndicator, 7);

        var totalTitle = new Label()
        {
            Text = "Total: ",
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start,
            FontSize = 18
        };

        var totalAmount = new Label()
        {
            VerticalOptions = LayoutOptions.Center,
            FontAttributes = FontAttributes.Bold,
            HorizontalOptions = LayoutOptions.Start,
            FontSize = 18
        }
                    .Bind(Label.TextProperty, nameof(ViewModel.ProfileInfo) + "." + nameof(ViewModel.ProfileInfo.TotalPurchaseAmount));

        parentGrid.Add(totalTitle, 0, 0);
        parentGrid.Add(totalAmount, 1, 0);

        var paymentDetailsLabel = new Label()
        {
            Text = "Payment Details",
            VerticalOptions = LayoutOptions.Center,
            HeightRequest = 25,
            FontSize = 18
        };

        // ZIndex -1 puts the grey band behind the label in the same cell, and the -12 margin
        // offsets the grid's own 12 margin so the band runs out to the grid's outer edge.
        var paymentDetailsBackgroundLine = new BoxView()
        {
            Color = Colors.DarkGrey,
            Margin = new Thickness(-12),
            ZIndex = -1,
            HeightRequest = 40
        };

        parentGrid.Add(paymentDetailsBackgroundLine, 0, 1);
        parentGrid.Add(paymentDetailsLabel, 0, 1);

        parentGrid.SetColumnSpan(paymentDetailsLabel, 2);
        parentGrid.SetColumnSpan(paymentDetailsBackgroundLine, 2);

        var cardNumberEntry = new IconEntry
        {
            IconName = "credit_card_icon",
            Entry = new AutofillEntry
            {
                Placeholder = "Card Number",
                ReturnType = ReturnType.Next,
                Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"],
                Keyboard = Keyboard.Numeric,
                Behaviors =
                {
                    new MaskedBehavior
                    {
                        // Four groups of four digits plus three spaces make 19 characters, which
                        // matches MaxLength below.
                        Mask = "XXXX XXXX XXXX XXXX"
                    }
                },
                MaxLength = 19,
                FontSize = 18,
                _contentType = "cardNumber"
            }.Bind(Entry.TextProperty, nameof(ViewModel.CreditCardNumber)),
            _contentType = "creditcardnumber"
        };

        parentGrid.Add(cardNumberEntry, 0, 2);
        parentGrid.SetColumnSpan(cardNumberEntry, 2);

        var cardExpirationDateEntry = new IconEntry
        {
            IconName = "calendar_icon",
            Entry = new AutofillEntry
            {
                Keyboard = Keyboard.Numeric,
                MaxLength = 5,
                Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"],
                Behaviors =
                {
                    new MaskedBehavior
                    {
                        // Two digits, a slash and two digits make 5 characters, which matches
                        // MaxLength, so "1225" is shown as "12/25".
                        Mask = "XX/XX"
                    }
                },
                Placeholder = "MM/YY",
                ReturnType = ReturnType.Next,
                FontSize = 18,
                _contentType = "date"
            }.Bind(Entry.TextProperty, nameof(ViewModel.CreditCardExpirationDate)),
            _contentType = "date"
        };

        parentGrid.Add(cardExpirationDateEntry, 0, 3);
        parentGrid.SetColumnSpan(cardExpirationDateEntry, 2);

        var cvcEntry = new IconEntry
        {
            IconName = "card_cvc_icon",
            Entry = new AutofillEntry
            {
                Keyboard = Keyboard.Numeric,
                MaxLength = 4,
                Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"],
                Placeholder = "CVC",
                ReturnType = ReturnType.Next,
                FontSize = 18
            }.Bind(Entry.TextProperty, nameof(ViewModel.CvcNumber)),
            _contentType = "number"
        };
        // Unlike the card number and expiry fields, the CVC has no mask and only a length cap of
        // 4.
        parentGrid.Add(cvcEntry, 0, 4);
        parentGrid.SetColumnSpan(cvcEntry, 2);

        // As the last input it uses ReturnType.Done, where the fields above use Next.
        var billingZipCodeEntry = new IconEntry
        {
            IconName = "location_pin_blk",
            Entry = new AutofillEntry
            {
                Keyboard = Keyboard.Numeric,
                Placeholder = "Billing Zip Code",
                ReturnType = ReturnType.Done,
                Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"],
                MaxLength = 5,
                FontSize = 18
            }.Bind(Entry.TextProperty, nameof(ViewModel.ZipCode)),
            _contentType = "number"
        };
        parentGrid.Add(billingZipCodeEntry, 0, 5);
        parentGrid.SetColumnSpan(billingZipCodeEntry, 2);

        var buyNowButton = new Button
        {
            VerticalOptions = LayoutOptions.Start,
            Style = (Style)App.ResourceDictionary["Styles"]["ButtonBlue"],
            Text = AppResources.BuyNow
        };

        // The handler only awaits BuyNowCommand, so all purchase logic stays in that method.
        buyNowButton.Clicked += async (sender, args)  => await BuyNowCommand();
        parentGrid.Add(buyNowButton, 0, 6);
        parentGrid.SetColumnSpan(buyNowButton, 2);

        _headlessSignInWebViewer = new HeadlessSignInWebViewer(_accessTokenProvider, _selectedSystemManager, _userManager, _shellHelper);
        // No row or column is set, so the viewer lands in the grid's default cell, row 0 and
        // column 0.
        parentGrid.Add(_headlessSignInWebViewer);
        return parentGrid;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Each step runs only if the one before it succeeded; a failed validation or a status other
    /// than Success ends the method with no sign-in and no navigation.
    /// </summary>
    private async Task BuyNowCommand()
    {
        if (!await ViewModel.ValidateCardDetailsAsync())
        {
            return;
        }

        // CompletePurchase is run through Task.Run, so the purchase work happens on a thread-pool
        // thread rather than the UI thread.
        var result = await Task.Run(async () =>
        {
            return await ViewModel.CompletePurchase();
        });

        if (result != RegistrationStatus.Success)
        {
            return;
        }

        // Sign-in uses the email and password held in the view model's ProfileInfo, so it must
        // follow a successful purchase.
        await _headlessSignInWebViewer.SignInUser(ViewModel.ProfileInfo.Email, ViewModel.ProfileInfo.Password);

        // The leading "//" makes this an absolute Shell route, which replaces the navigation stack
        // with the map tab instead of pushing a page onto it.
        await Shell.Current.GoToAsync("//MapTab");

        if (ViewModel.IsRenewalFlow)
        {
            await Shell.Current.DisplayAlert(AppResources.SuccessLabel, AppResources.RenewalComplete, AppResources.Ok);
        }
        else
        {
            // The handler is called with null sender and null arguments, after navigation to the
            // map tab has finished.
            _mapViewModel.ShowPopUpAfterSuccessfulRegistration.Invoke(null, null);
        }
    }

    protected override async void OnAppearing()
    {
    }

    #endregion
}
