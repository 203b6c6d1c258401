/*
 * Builds a Shell page where the user edits stored card details: card number, expiry date, CVC and
 * billing zip code, each in an IconEntry bound to the view model. SetupUI builds the custom title
 * bar, the back-button behavior and a five-row form. The constructor then hooks the card-number
 * control so that its text box gets focus once, when it first loads. Tapping Save calls the view
 * model's UpdateUserCreditCardInfo and navigates to //SignInTab only if that succeeds, while the
 * back button goes to //SignInTab without saving. While the view model's IsRunning is true, a
 * white overlay and a spinner cover the whole form.
 */
using System.Windows.Input;
using VelraTra.Resources.Translations;
using VelraTra.UserInterface.Views;
using VelraTra.ViewModels.Profile;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Markup;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;

namespace VelraTra.UserInterface.Pages
{
    public class PaymentInfoEditPage : ContentPageBase<PaymentInfoEditViewModel>
    {
        /// <summary>
        /// Assigned inline while SetupUI builds the form, so it holds the card-number control that
        /// the constructor and CreditCard_Loaded work with.
        /// </summary>
        IconEntry _creditCard;

        public PaymentInfoEditPage(PaymentInfoEditViewModel viewModel)
        {
            InitializePage(viewModel);

            // Subscribing here, after InitializePage, needs _creditCard to be set by then, and the
            // field is assigned only inside SetupUI.
            _creditCard.Loaded += CreditCard_Loaded;
        }

        void CreditCard_Loaded(object sender, EventArgs e)
        {
            // Focus goes to the inner text box held in Entry rather than to the IconEntry wrapper,
            // so the cursor lands where digits are typed.
            _creditCard.Entry.Focus();

            //clean up so that it doesn't refocus on popup shown or other
            _creditCard.Loaded -= CreditCard_Loaded;
        }

        protected override View SetupUI()
        {
            Shell.SetTabBarIsVisible(this, false);

            var quaraVelBlue = (Color)App.ResourceDictionary["Colors"]["QuaraVelBlue"];

            var saveTapGesture = new TapGestureRecognizer();

            // The handler awaits OnSaveTapped, so the save call and any navigation that follows it
            // run in order within one tap.
            saveTapGesture.Tapped += async (s,e) => await OnSaveTapped(s,e);

            var saveButton = new Label { Text = AppResources.Save, TextColor = quaraVelBlue, HorizontalTextAlignment = TextAlignment.End, VerticalOptions = LayoutOptions.Center };

            saveButton.GestureRecognizers.Add(saveTapGesture);

            // Column 0 (Star) takes the remaining width for the centered title, and column 1
            // (Auto) sizes to the Save label at the right edge.
            var headerView = new Grid
            {
                ColumnDefinitions = Columns.Define(Star, Auto),
                Children =
                {
                    new Label { Text = "Edit Payment Info", Style = (Style)App.ResourceDictionary["Styles"]["LabelBold"], HorizontalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center }
                        .Column(0),
                    saveButton.Column(1)
                },
                Margin = new Thickness(5, 0)
            };

            Shell.SetTitleView(this, headerView);

            // When a Command is set on the Shell back-button behavior, it runs instead of the
            // default back navigation, so Back always goes through GoBackCommand.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                TextOverride = AppResources.Back,
                Command = GoBackCommand
            });

            // ZIndex 1000 keeps the spinner above the white overlay, whose ZIndex is 1.
            var loadingIndicator = new ActivityIndicator { Color = Colors.Black, ZIndex = 1000, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };

            // Row 0 holds the Payment Details label with a 40-high dark grey band behind it at
            // ZIndex -1. Rows 1 to 4 hold the card, expiry, CVC and zip entries. Each MaxLength
            // matches its mask: 19 for "XXXX XXXX XXXX XXXX" (16 digits plus 3 spaces) and 5 for
            // "XX/XX".
            return new Grid
            {
                ColumnDefinitions = Columns.Define(Auto, Star),
                RowDefinitions = Rows.Define(Auto, Auto, Auto, Auto, Auto),
                RowSpacing = 12,
                Children =
                {
                    new BoxView
                    {
                        // Shown while IsRunning is true, this overlay spans all five rows and both
                        // columns, and its -20 margin lets it reach past the grid's edges, so the
                        // form beneath is hidden rather than dimmed.
                        Color = Colors.White,
                        ZIndex = 1,
                        Margin = new Thickness(-20)
                    }.Bind(BoxView.IsVisibleProperty, nameof(ViewModel.IsRunning), source: ViewModel).RowSpan(5).ColumnSpan(2),

                    loadingIndicator.Bind(ActivityIndicator.IsVisibleProperty, nameof(ViewModel.IsRunning), source: ViewModel).Bind(ActivityIndicator.IsRunningProperty, nameof(ViewModel.IsRunning), source: ViewModel).RowSpan(5).ColumnSpan(2),

                    new Label { Text = AppResources.PaymentDetails, VerticalOptions = LayoutOptions.Center, HeightRequest = 25, Margin = new Thickness(12, 0, 12, 0), FontSize = 18 }
                        .ColumnSpan(2),

                    new BoxView { Color = Colors.DarkGrey, ZIndex = -1, HeightRequest = 40 }
                        .ColumnSpan(2), 

                    (_creditCard = new IconEntry {
                        IconName = "credit_card_icon",
                        Entry = new AutofillEntry {
                            Placeholder = AppResources.CardNumber,
                            ReturnType = ReturnType.Next,
                            Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"],
                            Keyboard = Keyboard.Numeric,
                            MaxLength = 19,
                            FontSize = 18,
                            _contentType = "cardNumber",
                            Behaviors = { new MaskedBehavior { Mask = "XXXX XXXX XXXX XXXX"} }
                        }.Bind(Entry.TextProperty, "MobileCardInfo.CardNumber"),
                        _contentType = "creditcardnumber"
                    }.Row(1).ColumnSpan(2)),

                    new IconEntry {
                        IconName = "calendar_icon",
                        Entry = new AutofillEntry {
                                Keyboard = Keyboard.Numeric,
                                MaxLength = 5,
                                Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"],
                                Placeholder = AppResources.CardExpirationDate,
                                ReturnType = ReturnType.Next,
                                FontSize = 18,
                                _contentType = "date",
                                Behaviors = { new MaskedBehavior { Mask = "XX/XX"} }
                            }.Bind(Entry.TextProperty, nameof(ViewModel.FullExpirationDate)),
                        _contentType = "date"
                    }.Row(2).ColumnSpan(2),

                    new IconEntry {
                        IconName = "card_cvc_icon",
                        Entry = new AutofillEntry {
                            Keyboard = Keyboard.Numeric,
                            MaxLength = 4,
                            Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"],
                            Placeholder = AppResources.CardCvc,
                            ReturnType = ReturnType.Next,
                            FontSize = 18,
                        }.Bind(Entry.TextProperty, "MobileCardInfo.Cvc"),
                        _contentType = "number"
                    }.Row(3).ColumnSpan(2),

                    new IconEntry {
                        IconName = "location_pin_blk",
                        Entry = new AutofillEntry {
                            Keyboard = Keyboard.Numeric,
                            MaxLength = 5,
                            Placeholder = AppResources.BillingZipCode,
                            ReturnType = ReturnType.Done,
                            Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"],
                            FontSize = 18,
                        }.Bind(Entry.TextProperty, "MobileCardInfo.ZipCode"),
                        _contentType = "number"
                    }.Row(4).ColumnSpan(2)
                }
            };
        }

        /// <summary>
        /// Runs from the Save tap; when UpdateUserCreditCardInfo returns false, no navigation
        /// happens and the page stays open.
        /// </summary>
        async Task OnSaveTapped(object sender, EventArgs e) 
        {
            if (await ViewModel.UpdateUserCreditCardInfo())
            {                    
                // The leading // makes this an absolute Shell route, so it replaces the current
                // navigation stack with SignInTab rather than pushing onto it.
                await Shell.Current.GoToAsync("//SignInTab");
            }
        }

        /// <summary>
        /// Used as the back-button command; each read of this property creates a new Command, which
        /// goes to the same absolute route as a successful save but saves nothing.
        /// </summary>
        ICommand GoBackCommand => new Command(async () => {
            await Shell.Current.GoToAsync("//SignInTab");
        });
    }
}
