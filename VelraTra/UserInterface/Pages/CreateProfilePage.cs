/*
 * Builds the profile-creation form: first name, last name, email and password entries, each bound
 * to a `ProfileInfo` path on the page's view model, plus a Next button bound to `NextCommand` and
 * a sign-in footer. `SetupUI` builds the controls and stores the first-name entry in `_firstName`.
 * The constructor then subscribes to its `Loaded` event so the keyboard opens on that field once
 * the page appears. Password masking is driven only by the view model's `ShowPassword` flag: the
 * entry's `IsPassword` and the two overlaid eye buttons all bind to it, and both buttons run the
 * same toggle command.
 */
using VelraTra.Core.Models.User;
using VelraTra.Resources.Styles;
using VelraTra.Resources.Translations;
using VelraTra.UserInterface.Controls;
using VelraTra.UserInterface.Views;
using VelraTra.ViewModels;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Markup;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;

namespace VelraTra.UserInterface.Pages
{
    public class CreateProfilePage : ContentPageBase<CreateProfileViewModel>
    {
        /// <summary>
        /// Assigned only in `SetupUI`; kept as a field because the constructor and the `Loaded`
        /// handler need it after the UI is built.
        /// </summary>
        private IconEntry _firstName;

        public CreateProfilePage(CreateProfileViewModel viewModel)
        {
            InitializePage(viewModel);
            // `_firstName` is null until `SetupUI` has run, so this subscription expects
            // `InitializePage` to have built the UI; otherwise this line throws.
            _firstName.Loaded += FirstNameEntry_Loaded;
        }

        /// <summary>
        /// Moves focus into the inner entry once the control is in the visual tree, then
        /// unsubscribes so later `Loaded` events do not pull focus back to this field.
        /// </summary>
        void FirstNameEntry_Loaded(object sender, EventArgs e)
        {
            _firstName.Entry.Focus();
            _firstName.Loaded -= FirstNameEntry_Loaded;
        }

        protected override View SetupUI()
        {
            Shell.SetTabBarIsVisible(this, false);

            // Read once here because only the hide-password button uses it, as its icon tint.
            Color QuaraVelBlue = (Color)App.ResourceDictionary["Colors"]["QuaraVelBlue"];
            Title = AppResources.RiderInfo;

            var headerLbl = new Label()
            {
                Style = (Style)App.ResourceDictionary["Styles"]["LabelHeader"],
                Margin = new Thickness(24, 0, 24, 0),
                Text = AppResources.CreateYourProfile
            };

            // The first name has autofill switched off (`None`), while the last name uses
            // `FamilyName` and the email uses `EmailAddress`.
            _firstName = new IconEntry()
            {
                IconName = "sign_in_icon",
                _contentType = "Name",
                Entry = new AutofillEntry()
                {
                    UserAutofillContentTypes = UserAutofillContentTypes.None,
                    Placeholder = AppResources.FirstName,
                    ReturnType = ReturnType.Next,
                    Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"]
                }.Bind(AutofillEntry.TextProperty, "ProfileInfo.FirstName"),
            };

            var lastName = new IconEntry()
            {
                _contentType = "Name",
                Entry = new AutofillEntry()
                {
                    UserAutofillContentTypes = UserAutofillContentTypes.FamilyName,
                    Placeholder = AppResources.LastName,
                    ReturnType = ReturnType.Next,
                    Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"]
                }.Bind(AutofillEntry.TextProperty, "ProfileInfo.LastName"),
            };

            var emailEntry = new IconEntry()
            {
                IconName = "envelope_icon",
                Entry = new AutofillEntry()
                {
                    UserAutofillContentTypes = UserAutofillContentTypes.EmailAddress,
                    Placeholder = AppResources.Email,
                    Keyboard = Keyboard.Email,
                    ReturnType = ReturnType.Next,
                    Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"]
                }.Bind(AutofillEntry.TextProperty, "ProfileInfo.Email"),
            };

            // `IsPassword` is bound one-way to the negation of `ShowPassword`. When `ShowPassword`
            // is false the text is masked; when it is true the text is shown.
            var passwordEntry = new IconEntry()
            {
                IconName = "lock_icon",
                Entry = new AutofillEntry()
                {
                    Placeholder = AppResources.Password,
                    IsPassword = true,
                    ReturnType = ReturnType.Done,
                    Style = (Style)App.ResourceDictionary["Styles"]["AutofillEntry"],
                }
                .Bind(AutofillEntry.TextProperty, "ProfileInfo.Password")
                .Bind(AutofillEntry.IsPasswordProperty, nameof(ViewModel.ShowPassword), BindingMode.OneWay, new FuncConverter<bool, bool>(showPassword => !showPassword)),
            };

            // Visible only while `ShowPassword` is false. It sits in the same grid cell as the
            // password entry, aligned to the end, so it overlays the right side of the field.
            var showPasswordBtn = new ImageButton()
            {
                Margin = new Thickness(16, 0),
                HeightRequest = 32,
                WidthRequest = 32,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Source = "show_icon"
            }
            .Bind(VisualElement.IsVisibleProperty, nameof(ViewModel.ShowPassword), BindingMode.OneWay, new FuncConverter<bool, bool>(showPassword => !showPassword))
            .BindCommand((CreateProfileViewModel vm) => vm.ToggleShowPasswordCommand);

            // The mirror of the show button. It is visible only while `ShowPassword` is true and
            // uses the same image, tinted blue so the two states look different. Both buttons fire
            // `ToggleShowPasswordCommand`, so exactly one of them is visible at any time.
            var hidePasswordBtn = new ImageButton()
            {
                IsVisible = false,
                Margin = new Thickness(16, 0),
                HeightRequest = 32,
                WidthRequest = 32,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Source = "show_icon",
                Behaviors = 
                {
                    new IconTintColorBehavior
                    {
                        TintColor = QuaraVelBlue
                    }
                }
            }
            .Bind(VisualElement.IsVisibleProperty, nameof(ViewModel.ShowPassword), BindingMode.OneWay)
            .BindCommand((CreateProfileViewModel vm) => vm.ToggleShowPasswordCommand);

            var nextButton = new Button()
            {
                Style = (Style)App.ResourceDictionary["Styles"]["ButtonBlue"],
                Margin = new Thickness(24, 0, 24, 0),
                Text = AppResources.Next,
            }
            .BindCommand((CreateProfileViewModel vm) => vm.NextCommand);

            var footer = new SignInFooterButton();

            // The outer grid gives the scrolling form the star row and pins the footer in an Auto
            // row below it, so the footer stays visible while the form scrolls.
            return new Grid()
            {
                Padding = new Thickness(0, 24, 0, 16),
                RowSpacing = 16,
                ColumnDefinitions = Columns.Define(Star),
                RowDefinitions = Rows.Define(Star, Auto),
                Children =
                {
                    new ScrollView()
                    {
                        // Row 5 is a fixed 16-unit spacer before the Next button. Row 4 holds the
                        // password entry and both eye buttons stacked in one cell.
                        Content = new Grid()
                        {
                            RowSpacing = 12,
                            ColumnDefinitions = Columns.Define(Star),
                            RowDefinitions = Rows.Define(
                                Auto, //HeaderLbl
                                Auto, //FirstName
                                Auto, //LastName
                                Auto, //Email
                                Auto, //Password
                                16,
                                Auto //NextButton
                                ),
                            Children =
                            {
                                headerLbl.Row(0).Column(0),
                                _firstName.Row(1).Column(0),
                                lastName.Row(2).Column(0),
                                emailEntry.Row(3).Column(0),
                                passwordEntry.Row(4).Column(0),
                                showPasswordBtn.Row(4).Column(0),
                                hidePasswordBtn.Row(4).Column(0),
                                nextButton.Row(6).Column(0),
                            }
                        }
                    }.Row(0).Column(0),

                    footer.Row(1).Column(0),
                }
            };
        }
    }
}
