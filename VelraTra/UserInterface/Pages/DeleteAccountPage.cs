/*
 * Shows a scrolling page that sets out alternatives to deleting the account and then offers
 * deletion itself. All text except the confirmation alert comes from translated resources, grouped
 * into three headed sections. The first two sections hold hyperlink spans, and the third holds a
 * tappable span that opens the phone dialer to a support number taken from the view model. Each
 * time the page appears, the view model is rebuilt through BuildViewModel. The final red label
 * asks for confirmation in an alert and calls the view model's delete method only when the user
 * accepts.
 */
using System;
using System.Threading.Tasks;
using VelraTra.ViewModels;
using CommunityToolkit.Maui.Markup;
using Microsoft.Maui.Controls.Shapes;
using VelraTra.Resources.Translations;
using VelraTra.UserInterface.Views;
using Colors = Microsoft.Maui.Graphics.Colors;

namespace VelraTra.UserInterface.Pages
{
    public class DeleteAccountPage : ContentPageBase<DeleteAccountViewModel>
    {
        public DeleteAccountPage(DeleteAccountViewModel deleteAccountViewModel)
        {
            // The constructor only hands the view model on; the tab bar is hidden inside SetupUI
            // instead.
            InitializePage(deleteAccountViewModel);
        }

        protected override View SetupUI()
        {
            // Unlike AccountSettingsPage, which does this in its constructor, this page hides the
            // tab bar while building the UI.
            Shell.SetTabBarIsVisible(this, false);

            return new ScrollView
            {
                Content = new VerticalStackLayout
                {
                    Spacing = 8,
                    Padding = new Thickness(24,24,24,16),
                    Children =
                    {
                        new Label
                        {
                            // The title is split into three spans so that the middle part can be
                            // italic while both ends stay bold.
                            FormattedText = new FormattedString
                            {
                                Spans =
                                {
                                    new Span { Text = AppResources.AreYouSureDeleteAccountTitlePart1, FontSize = 20, FontFamily = FontFamilies.OpenSansBold },
                                    new Span { Text = AppResources.AreYouSureDeleteAccountTitlePart2, FontSize = 20, FontAttributes = FontAttributes.Italic },
                                    new Span { Text = AppResources.AreYouSureDeleteAccountTitlePart3, FontSize = 20, FontFamily = FontFamilies.OpenSansBold }
                                }
                            }
                        },
                        new Label
                        {
                            FontSize = 16,
                            Text = AppResources.AreYouSureDeleteAccountDescription
                        },
                        new Label
                        {
                            Style = (Style)App.ResourceDictionary["Styles"]["LabelHeader"],
                            FontSize = 20,
                            Text = AppResources.NotRidingDeleteAccountTitle
                        },
                        new Label
                        {
                            FormattedText = new FormattedString
                            {
                                Spans =
                                {
                                    new Span { Text = AppResources.NotRidingDeleteAccountDescription1, FontSize = 16,FontFamily = FontFamilies.OpenSansRegular },
                                    new HyperlinkSpan(true)
                                    {
                                        Text = AppResources.NotRidingDeleteAccountDescriptionHyperlink,
                                        Url = nameof(ManagePassesPage),
                                        TextDecorations = TextDecorations.None,
                                        FontSize = 16,
                                        FontFamily = FontFamilies.OpenSansRegular
                                    },
                                    new Span { Text = AppResources.NotRidingDeleteAccountDescription2, FontSize = 16 ,FontFamily = FontFamilies.OpenSansRegular }
                                }
                            }
                        },
                        new Label
                        {
                            Style = (Style)App.ResourceDictionary["Styles"]["LabelHeader"],
                            FontSize = 20,
                            Text = AppResources.HearingTooOftenDeleteAccountTitle
                        },
                        new Label
                        {
                            FormattedText = new FormattedString
                            {
                                Spans =
                                {
                                    new Span { Text = AppResources.HearingTooOftenDeleteAccountDescription , FontSize = 16,FontFamily = FontFamilies.OpenSansRegular },
                                    new HyperlinkSpan(true)
                                    {
                                        Text = AppResources.HearingTooOftenDeleteAccountDescriptionHyperlink,
                                        Url = $"..",
                                        TextDecorations = TextDecorations.None,
                                        FontSize = 16,
                                        FontFamily = FontFamilies.OpenSansRegular
                                    },
                                    new Span { Text = ".", FontSize = 16 ,FontFamily = FontFamilies.OpenSansRegular }
                                }
                            }
                        },
                        new Label
                        {
                            Style = (Style)App.ResourceDictionary["Styles"]["LabelHeader"],
                            FontSize = 20,
                            Text = AppResources.AnotherConcernDeleteAccountTitle
                        },
                        new Label
                        {
                            FormattedText = new FormattedString
                            {
                                Spans =
                                {
                                    new Span
                                    {
                                        // This is a plain Span rather than a HyperlinkSpan. It
                                        // takes its colour from the Colors resource dictionary so
                                        // it looks like a link, and it carries its own tap
                                        // gesture.
                                        TextColor = (Color)App.ResourceDictionary["Colors"]["QuaraVelBlue"],
                                        Text = AppResources.AnotherConcernDeleteAccountDescriptionHyperlink,
                                        TextDecorations = TextDecorations.None,
                                        FontSize = 16,
                                        FontFamily = FontFamilies.OpenSansRegular,
                                        GestureRecognizers =
                                        {
                                            new TapGestureRecognizer
                                            {
                                                // The tap calls CallSupport, which opens the phone
                                                // dialer instead of navigating.
                                                Command = new Command(async () => await CallSupport())
                                            }
                                        }
                                    },
                                    new Span { Text = AppResources.AnotherConcernDeleteAccountDescription, FontSize = 16 ,FontFamily = FontFamilies.OpenSansRegular }
                                }
                            }
                        },
                        new Line { HorizontalOptions = LayoutOptions.Center, Stroke = Colors.Gray, X2 = 300 },
                        new Label
                        {
                            Text = AppResources.DeleteAccountWarningLabel,
                            FontSize = 16
                        },
                        new Label
                        {
                            Text = $"• {AppResources.DeleteAccountBulletPoint1}",
                            FontSize = 16
                        },
                        new Label
                        {
                            Text = $"• {AppResources.DeleteAccountBulletPoint2}",
                            FontSize = 16
                        },
                        new Label
                        {
                            Text = $"• {AppResources.DeleteAccountBulletPoint3}",
                            FontSize = 16
                        },
                        new Label
                        {
                            Text = $"• {AppResources.DeleteAccountBulletPoint4}",
                            FontSize = 16
                        },
                        new Label
                        {
                            Text = AppResources.DeleteAccountHyperlinkLabel,
                            TextColor = Colors.Red,
                            VerticalOptions = LayoutOptions.End,
                            Padding = 5,
                            FontSize = 18,
                            FontFamily = FontFamilies.OpenSansBold
                        }.Invoke(label => label.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(async () => await DeleteAccount())
                        }))
                    }
                }
            };
        }

        /// <summary>
        /// It is declared async Task but contains no await, so it runs synchronously and returns an
        /// already completed task. The tap command awaits it only to fit the async lambda.
        /// </summary>
        private async Task CallSupport()
        {
            // On devices without a phone dialer, the tap does nothing and shows no message.
            if (PhoneDialer.Default.IsSupported)
            {
                try
                {
                    // The number is read from SelectedSystemContactInfo on the view model. Any
                    // exception thrown while reading it or inside Open is caught below.
                    PhoneDialer.Default.Open(ViewModel.SelectedSystemContactInfo.SystemPhoneNumber);
                }
                catch (Exception ex)
                {
                    // The failure is only written to the console, along with the number that was
                    // tried; the user sees nothing.
                    Console.WriteLine($"Error opening phone dialer: {ex.Message}, Phone Number: {ViewModel.SelectedSystemContactInfo.SystemPhoneNumber}");
                }
            }
        }

        /// <summary>
        /// This runs from the red label's tap gesture. The gesture is attached inline through the
        /// Markup Invoke helper, which runs an action on the label and returns it so it can stay
        /// inside the Children initializer.
        /// </summary>
        private async Task DeleteAccount()
        {
            // DisplayAlert returns true only for the accept button "Yes, Delete Account", and "No"
            // returns false.
            var response = await Shell.Current.DisplayAlert("Are you sure that you want to delete your account?", "This action cannot be undone.", "Yes, Delete Account", "No");
            // Deletion runs only after confirmation, and this page does nothing further once the
            // call returns.
            if (response)
                await ViewModel.DeleteUserAccount();
        }

        /// <summary>
        /// It is async void because it overrides a void method. The base call runs first.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // This is awaited on every appearance, not only the first, so returning to the page
            // rebuilds the view model each time.
            await ViewModel.BuildViewModel();
        }
    }
}
