/*
 * Builds a settings screen in which four switches are two-way bound to the push, text, email and
 * trip-tracking opt-in properties of the view model, so each toggle writes straight into the view
 * model. When navigation leaves the page, it asks the view model to update the opt-in preferences,
 * so the values it works on are whatever the switches held at that moment. Two explanatory notes
 * fill the space below the switches. A red label at the bottom navigates by route to the account
 * deletion page.
 */
using System;
using VelraTra.UserInterface;
using VelraTra.UserInterface.Views;
using VelraTra.ViewModels;
using Microsoft.Maui.Storage;
using CommunityToolkit.Maui.Markup;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;
using Microsoft.Maui.Controls.Shapes;
using Colors = Microsoft.Maui.Graphics.Colors;
using VelraTra.Resources.Translations;

namespace VelraTra.UserInterface.Pages
{
    public class AccountSettingsPage : ContentPageBase<AccountSettingsViewModel>
    {
        /// <summary>
        /// Holds the layout built in SetupUI and is only assigned there, so it stays null until
        /// that method has run.
        /// </summary>
        Grid _grid;

        public AccountSettingsPage(AccountSettingsViewModel vm)
        {
            // Hides the Shell tab bar for this page and sets the translated title before
            // InitializePage receives the view model.
            Shell.SetTabBarIsVisible(this, false);
            Title = AppResources.Settings;

            InitializePage(vm);
        }

        /// <summary>
        /// Runs when navigation leaves this page. It is declared async void because it overrides a
        /// void method, so the navigation does not wait for the update to finish.
        /// </summary>
        protected override async void OnNavigatedFrom(NavigatedFromEventArgs args)
        {
            // By now the two-way bindings have written every switch state into the view model, so
            // the update sees the values the user left in place.
            await ViewModel.UpdateOptInPreferences();
        }

        protected override View SetupUI() 
        {
            // There are ten rows. Label and switch pairs sit at rows 0, 2, 4 and 6, and each is
            // followed by a separator row of fixed height 1 at rows 1, 3, 5 and 7. Row 8 is Star,
            // so the notes take the leftover height and push row 9, the Auto-sized delete label,
            // to the bottom. Column 0 is Auto and sized to the widest label, while column 1 is
            // Star, so the End-aligned switches sit at the right edge.
            _grid = new Grid
            {
                RowDefinitions = Rows.Define
                (
                    Auto,
                    1,
                    Auto,
                    1,
                    Auto,
                    1,
                    Auto,
                    1,
                    Star,
                    Auto
                ),
                ColumnDefinitions = Columns.Define
                (
                    Auto,
                    Star
                ),
                Padding = 5,
                RowSpacing = 5,
            };

            // Labels
            var pushLabel = new Label { Text = AppResources.SendPushNotifications, VerticalTextAlignment = TextAlignment.Center };
            var textLabel = new Label { Text = AppResources.SendTextNotifications, VerticalTextAlignment = TextAlignment.Center };
            var emailLabel = new Label { Text = AppResources.SendPromoEmails, VerticalTextAlignment = TextAlignment.Center };
            var trackLabel = new Label { Text = AppResources.TrackTrips, VerticalTextAlignment = TextAlignment.Center };
            var deleteAccount = new Label { Text = AppResources.DeleteAccount, TextColor = Colors.Red, VerticalOptions = LayoutOptions.End, Padding = 5, FontFamily = FontFamilies.OpenSansBold, HorizontalTextAlignment = TextAlignment.Center };
            // When the label is tapped, Shell resolves the route string "/DeleteAccountPage"; the
            // page itself is not created here.
            deleteAccount.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(async () => await Shell.Current.GoToAsync("/DeleteAccountPage")) });

            var pushNoteMessage = new Label { Text = AppResources.AccountSettingsPageText1, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center };
            var textNoteMessage = new Label { Text = AppResources.AccountSettingsPageText2, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center };
            var notesStack = new VerticalStackLayout
            {
                Children = { pushNoteMessage, textNoteMessage },
                Padding = 10,
            };

            // Switches
            var pushSwitch = new Switch { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Center };
            var textSwitch = new Switch { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Center };
            var emailSwitch = new Switch { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Center };
            var trackSwitch = new Switch { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Center };

            // Bindings
            pushSwitch.SetBinding(Switch.IsToggledProperty, new Binding(nameof(ViewModel.PushOptIn), BindingMode.TwoWay, source: ViewModel));
            // The binding is TwoWay with the view model as explicit source, so each switch starts
            // at its property's current value and writes every toggle back. The page keeps no
            // opt-in state of its own.
            textSwitch.SetBinding(Switch.IsToggledProperty, new Binding(nameof(ViewModel.TextOptIn), BindingMode.TwoWay, source: ViewModel));
            emailSwitch.SetBinding(Switch.IsToggledProperty, new Binding(nameof(ViewModel.EmailOptIn), BindingMode.TwoWay, source: ViewModel));
            trackSwitch.SetBinding(Switch.IsToggledProperty, new Binding(nameof(ViewModel.TrackOptIn), BindingMode.TwoWay, source: ViewModel));

            var sep1 = new LineSeparator { Margin = new Thickness(0, 10) };
            var sep2 = new LineSeparator { Margin = new Thickness(0, 10) };
            var sep3 = new LineSeparator { Margin = new Thickness(0, 10) };
            var sep4 = new LineSeparator { Margin = new Thickness(0, 10) };

            // Layout
            _grid.Add(pushLabel, 0, 0);
            // Grid.Add takes the column before the row, so pushLabel sits at column 0, row 0 and
            // pushSwitch at column 1, row 0.
            _grid.Add(pushSwitch, 1, 0);
            // Each separator spans both columns so its line runs under both the label and the
            // switch.
            _grid.Add(sep1, 0, 1); _grid.SetColumnSpan(sep1, 2);

            _grid.Add(textLabel, 0, 2);
            _grid.Add(textSwitch, 1, 2);
            _grid.Add(sep2, 0, 3); _grid.SetColumnSpan(sep2, 2);

            _grid.Add(emailLabel, 0, 4);
            _grid.Add(emailSwitch, 1, 4);
            _grid.Add(sep3, 0, 5); _grid.SetColumnSpan(sep3, 2);

            _grid.Add(trackLabel, 0, 6);
            _grid.Add(trackSwitch, 1, 6);
            _grid.Add(sep4, 0, 7); _grid.SetColumnSpan(sep4, 2);

            // The notes and the delete label also span both columns, and the delete label is
            // End-aligned vertically within its Auto row.
            _grid.Add(notesStack, 0, 8); _grid.SetColumnSpan(notesStack, 2);
            _grid.Add(deleteAccount, 0, 9); _grid.SetColumnSpan(deleteAccount, 2);

            return _grid;
        }
    }
}
