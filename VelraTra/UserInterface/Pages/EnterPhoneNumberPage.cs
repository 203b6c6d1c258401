/*
 * Builds a phone-number entry page whose Next button runs `NextCommand` and whose wording depends
 * on view-model flags read once at build time. The entry is focused on first load. A `TextChanged`
 * handler rewrites any text that begins with "+1" into bare digits and attaches a mask behavior.
 * `_isUpdatingText` keeps that handler from re-entering when it sets the text itself.
 */
using VelraTra.Core.Models.User;
using VelraTra.Resources.Styles;
using VelraTra.Resources.Translations;
using VelraTra.UserInterface.Controls;
using VelraTra.UserInterface.Views;
using VelraTra.ViewModels;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Markup;

namespace VelraTra.UserInterface.Pages
{
    public class EnterPhoneNumberPage : ContentPageBase<EnterPhoneNumberViewModel>
    {
        private IconEntry _phoneNumber;
        /// <summary>
        /// True only while `PhoneNumber_TextChanged` is changing the entry's text; it stops the
        /// event raised by that change from running the handler again.
        /// </summary>
        private bool _isUpdatingText;

        public EnterPhoneNumberPage(EnterPhoneNumberViewModel viewModel)
        {
            InitializePage(viewModel);
            _phoneNumber.Loaded += PhoneNumber_Loaded;
        }

        void PhoneNumber_Loaded(object sender, EventArgs e)
        {
            _phoneNumber.Entry.Focus();
            _phoneNumber.Loaded -= PhoneNumber_Loaded;
        }

        protected override View SetupUI()
        {
            Shell.SetTabBarIsVisible(this, false);

            Title = string.Empty;
            // Error strings are placed on the view model while the UI is built, before any command
            // on this page can run.
            ViewModel.ErrorTitle = AppResources.ErrorTitle;
            ViewModel.ErrorMsg = AppResources.SendSmsErrorMessage;

            var headerLbl = new Label
            {
                Style = (Style)App.ResourceDictionary["Styles"]["LabelHeader"],
                Text = AppResources.EnterPhoneNumber
            };

            // The -24 horizontal margins cancel the grid's 24-unit side padding, so this row spans
            // the full page width while the other rows stay inset.
            _phoneNumber = new IconEntry
            {
                Margin = new Thickness(-24, 0, -24, 0),
                IconName = "phone_icon_black",
                Entry = new AutofillEntry()
                {
                    // Room for a "+1 " prefix followed by the masked "(XXX) XXX-XXXX" format.
                    MaxLength = "+1 (XXX) XXX-XXXX".Length,
                    Placeholder = AppResources.PhoneNumber,
                    Keyboard = Keyboard.Telephone,
                    Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"],
                    ReturnCommand = new Command(()=>
                    {
                        // Return only drops focus, closing the keyboard; it does not run
                        // `NextCommand`.
                        _phoneNumber.Entry.Unfocus();
                    })

                }.Bind(AutofillEntry.TextProperty, "ProfileInfo.PhoneNumber"),
            };

            // `IsVisible` is copied from the flag once, not bound, so later changes to
            // `IsPhoneVerificationOn` do not show or hide this label.
            var rateLbl = new Label()
            {
                Text = AppResources.MessageRates,
                IsVisible = ViewModel.IsPhoneVerificationOn,
                FontSize = 18
            };


            _phoneNumber.Entry.TextChanged += PhoneNumber_TextChanged;

            // Button label: "Send my code" when verification is on, otherwise "Done" when editing
            // an account, otherwise "Next". Like the rate label, it is fixed at build time.
            var verifyButton = new Button
            {
                Style = (Style)App.ResourceDictionary["Styles"]["ButtonBlue"],
                Text = ViewModel.IsPhoneVerificationOn
                    ? AppResources.SendMyCode : ViewModel.IsAccountEdit ? AppResources.Done : AppResources.Next,
                VerticalOptions = LayoutOptions.End
            }
            .BindCommand((EnterPhoneNumberViewModel vm) => vm.NextCommand);

            var footer = new SignInFooterButton();

            return new Grid()
            {
                Padding = new Thickness(24,24,24,16),
                RowSpacing = 12,
                ColumnDefinitions = GridRowsColumns.Columns.Define(GridRowsColumns.Star),
                RowDefinitions = GridRowsColumns.Rows.Define(
                    GridRowsColumns.Auto,//1
                    GridRowsColumns.Auto,//2
                    GridRowsColumns.Auto,//3
                    GridRowsColumns.Auto//4
                    ),

                Children =
                {
                    headerLbl.Row(0).Column(0),
                    _phoneNumber.Row(1).Column(0),
                    rateLbl.Row(2).Column(0),
                    verifyButton.Row(3).Column(0),
                }
            };
        }

        /// <summary>
        /// Handles text that arrives already carrying the country code, such as pasted or
        /// autofilled numbers. For example, "+1 (555) 123-4567" loses "+1" to become " (555)
        /// 123-4567", loses its parentheses to become " 555 123-4567", and is trimmed to "555
        /// 123-4567".
        /// </summary>
        void PhoneNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Setting `Entry.Text` below raises `TextChanged` again; this check ends that nested
            // call at once.
            if (_isUpdatingText) return;

            _isUpdatingText = true;
            try
            {
                const string countryCodePrefix = "+1";

                var text = _phoneNumber.Entry.Text;


                // Text without the "+1" prefix passes through untouched and gets no mask behavior
                // here.
                if (text.StartsWith(countryCodePrefix))
                {
                    text = text[countryCodePrefix.Length..].Replace("(", string.Empty)
                            .Replace(")", string.Empty);
                    text = text.Trim();


                    _phoneNumber.Entry.Text = text;

                    // A `MaskedBehavior` is added each time this branch runs; it formats later
                    // input as "(XXX) XXX-XXXX".
                    _phoneNumber.Entry.Behaviors.Add(new MaskedBehavior()
                    {
                        Mask = "(XXX) XXX-XXXX"
                    });
                }
            }
            finally { _isUpdatingText = false; } 
        }
    }
}
