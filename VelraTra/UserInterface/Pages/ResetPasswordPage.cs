/*
 * Builds a Shell page for requesting a password reset: the user picks a membership location from
 * the view model's SystemSummaries, with the selection bound two-way to
 * SelectedSystemForPasswordReset, and enters an email bound to UserEmailForReset. The Reset button
 * runs ResetPasswordAsync and shows a confirmation or an error alert, and on success navigates to
 * //SignInTab. OnAppearing has the view model build its data each time the page appears. The
 * bottom row links to buying a pass, or to a not-supported page, and to customer support.
 */
using VelraTra.UserInterface.Pages.Registration;
using VelraTra.Core.Models.User;
using VelraTra.Resources.Translations;
using VelraTra.UserInterface.Helpers.Extensions;
using VelraTra.UserInterface.Views;
using VelraTra.ViewModels;
using VelraTra.ViewModels.Helpers;
using CommunityToolkit.Maui.Markup;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls.Shapes;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;

namespace VelraTra.UserInterface.Pages;

public class ResetPasswordPage : ContentPageBase<ResetPasswordViewModel>
{
    #region Fields
    /// <summary>
    /// Supplied through the constructor and kept in a readonly field for the page's lifetime.
    /// </summary>
    readonly IEmailValidationHelper _emailValidationHelper;
    #endregion

    public ResetPasswordPage(ResetPasswordViewModel resetPasswordViewModel, IEmailValidationHelper emailvalidationHelper)
    {
        InitializePage(resetPasswordViewModel);

        _emailValidationHelper = emailvalidationHelper;
    }

    /// <summary>
    /// The layout is a grid with two equal columns and four rows: intro text, a divider line, the
    /// form (Star, which takes the spare height) and the bottom links. The pass link's Url becomes
    /// the string "PassOptionsPage" when InAppPurchasesSupported is true and
    /// "InAppPurchasesNotSupportedPage" otherwise.
    /// </summary>
    protected override View SetupUI()
    {
        Title = AppResources.ResetPassword;

        Shell.SetTabBarIsVisible(this, false);

        //Membership Location Searchtext field
        var membershipPicker = new Picker
        {
            Title = AppResources.MembershipLocationPlaceholder,
            ItemDisplayBinding = new Binding("Name")
        }
        .Bind(Picker.ItemsSourceProperty, nameof(ViewModel.SystemSummaries))
        .Bind(Picker.SelectedItemProperty, nameof(ViewModel.SelectedSystemForPasswordReset), BindingMode.TwoWay);

        //Create controls
        return new Grid
        {
            Margin = new Thickness(25),
            RowSpacing = 2,
            RowDefinitions = Rows.Define(Auto, Auto, Star, Auto),
            ColumnDefinitions = Columns.Define(Star, Star),

            Children =
            {
                new Label
                {
                    // With no Row call, this label sits in row 0, and ColumnSpan(2) stretches it
                    // across both columns; the divider below uses Row(1) the same way.
                    Text = AppResources.ResetPasswordCopy,
                    FontSize = 16,
                    Margin = new Thickness(0,0,0,10),
                }.Column(0).RowSpan(1).ColumnSpan(2),

                new Line
                {
                    Stroke = Colors.Black,
                    X2 = 500,
                    HorizontalOptions = LayoutOptions.Center,
                }.Column(0).RowSpan(1).ColumnSpan(2).Row(1),

                new VerticalStackLayout      //Stack Layout with All Controls
                {
                    Margin = new Thickness(0, 10, 0, 0),
                    Spacing = 10,

                    Children =
                    {
                        //Membership System
                        new Label
                        {
                            Style = (Style) App.ResourceDictionary["Styles"]["LabelBold"],
                            Text = AppResources.MembershipLocationLabel
                        },

                        new Grid
                        {
                            ColumnDefinitions = Columns.Define(Star, Auto),

                            Children =
                            {
                                membershipPicker
                                .Row(0).Column(0),

                                //Magnify Glass Image to match style of membership picker
                                new Image
                                {
                                    Source = ImageSource.FromFile("icon_search.png"),
                                    GestureRecognizers =
                                    {
                                        new TapGestureRecognizer
                                        {
                                            // Tapping the magnifier gives focus to the picker, so
                                            // the icon acts on the same control as tapping the
                                            // picker itself.
                                            Command = new Command (() => {
                                                membershipPicker.Focus();
                                            })
                                        }
                                    }
                                }
                                .Row(0)
                                .Column(1),
                            }
                        },

                        //Email Label
                        new Label
                        {
                            Style = (Style) App.ResourceDictionary["Styles"]["LabelBold"],
                            Text = AppResources.Email
                        },

                        //Email
                        new Frame
                        {
                            BorderColor = Colors.Black,
                            CornerRadius = 5,
                            Padding= new Thickness (5, 10),

                            Content = 
                            new AutofillEntry
                            { 
                                UserAutofillContentTypes = UserAutofillContentTypes.EmailAddress,
                                Placeholder = AppResources.Email
                            }.Bind(Entry.TextProperty, nameof(ViewModel.UserEmailForReset))
                        },

                        //Password Reset Button
                        new Button
                        {
                            Margin = new Thickness(0, 10, 0, 0),
                            Style = (Style) App.ResourceDictionary["Styles"]["ButtonBlue"],
                            Text = AppResources.ResetPassword,
                        }.Invoke(button => button.Clicked +=  async (sender, args) =>  await ResetPasswordCommand())
                    }
                }.Column(0).RowSpan(1).ColumnSpan(2).Row(2),

                //Buy Pass and Support Button
                new HyperlinkLabel
                {
                    Text = AppResources.GetAPass,
                    HorizontalTextAlignment = TextAlignment.Start,
                    HeightRequest = 30,
                    FontSize = 18,
                    VerticalOptions = LayoutOptions.End,
                }
                .Bind(HyperlinkLabel.UrlProperty, nameof(ViewModel.InAppPurchasesSupported), convert: (bool inAppPurchaseSupported) => 
                        inAppPurchaseSupported ? nameof(PassOptionsPage) : nameof(InAppPurchasesNotSupportedPage))
                .Column(0).Row(3),

                new Grid
                {
                    RowDefinitions = Rows.Define(Auto, Auto),

                    Children =
                    {
                        new Label
                        {
                            // The inner grid defines only rows, so the prompt and the support link
                            // stack in its single column; the grid itself sits in row 3, column 1,
                            // opposite the pass link.
                            Text = AppResources.TroubleSigningIn,
                            FontSize = 18,
                            HorizontalTextAlignment = TextAlignment.End
                        }.Column(0).Row(0),

                        new HyperlinkLabel
                        {
                            Text = AppResources.CustomerSupportLabel,
                            Url = nameof(SupportPage),
                            HorizontalTextAlignment = TextAlignment.End,
                            FontSize = 18,
                            Margin = new Thickness(0, 0, 0, 10)
                        }.Column(0).Row(1)
                    }
                }.Column(1).Row(3)
                
            } //Children
        };
        //Control Creation
    }

    /// <summary>
    /// BuildViewModel runs on every appearance, not just the first, and only after base.OnAppearing
    /// has run.
    /// </summary>
    protected override async void OnAppearing()
    {
        base.OnAppearing();

        await ViewModel.BuildViewModel();      
    }

    /// <summary>
    /// Runs from the Reset button's Clicked handler; it reads no controls directly, so the selected
    /// location and the email reach the view model only through the bindings.
    /// </summary>
    async Task ResetPasswordCommand()
    {
        // Task.Run moves ResetPasswordAsync onto a thread-pool thread, and awaiting it from the
        // Clicked handler resumes on the UI thread for the alerts and navigation below.
        var resetPasswordResponseIsSuccessful = await Task.Run(async () => await ViewModel.ResetPasswordAsync());

        if (resetPasswordResponseIsSuccessful)
        {
            // The alert is awaited before navigating, so the user must dismiss it with OK before
            // the route switches to SignInTab.
            await Application.Current.MainPage.DisplayAlert(AppResources.ResetPasswordConfirmationTitle, AppResources.ResetPasswordConfirmationMessage, "OK");
            await Shell.Current.GoToAsync("//SignInTab");
        }
        else
        {
            // On failure there is no navigation, so the chosen location and the email stay bound
            // and the user can correct them and tap Reset again.
            await Application.Current.MainPage.DisplayAlert(AppResources.ResetPasswordErrorTitle, AppResources.ResetPasswordErrorMessage, "OK");
        }
    }
}
