/*
 * Builds a checkout screen in code that shows a station name, dock details, station artwork and
 * unlock and cancel buttons, all bound to a CheckoutViewModel. The view model is both the
 * BindingContext and, for the station-type bindings, the explicit binding source. A six-row,
 * two-column grid holds the content. A white spinner overlay covers the whole grid while
 * CheckoutInProgress is true. Tapping the V3 artwork opens a walkthrough page modally.
 */
using VelraTra.Resources.Translations;
using VelraTra.ViewModels;
using VelraTra.UserInterface.Views;
using CommunityToolkit.Maui.Markup;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using CommunityToolkit.Maui.Converters;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;

namespace VelraTra.UserInterface.Pages
{
    public class CheckoutView : ContentView
    {
        /// <summary>
        /// Kept so the IsV3Station bindings can name the view model as their source directly.
        /// </summary>
        readonly CheckoutViewModel _checkoutViewModel;
        ActivityIndicator _spinner;

        public CheckoutView(CheckoutViewModel checkoutViewModel)
        {
            // Both are set in one statement, so bindings that give no source resolve against the
            // same instance that the explicit-source bindings use.
            BindingContext = _checkoutViewModel = checkoutViewModel;

            // Each tap builds a fresh AppWalkthroughViewModel and pushes the walkthrough page onto
            // Shell.Current's modal stack.
            var walkthroughTapGesture = new TapGestureRecognizer();
            walkthroughTapGesture.Tapped += async (s, e) =>
                await Shell.Current.Navigation.PushModalAsync(new V3WalkthroughPage(new AppWalkthroughViewModel()));

            // Rows 0 and 1 hold the station name and dock details, and rows 3 to 5 hold the
            // buttons and return hint, all sized to their content. Row 2 is Star, so the artwork
            // gets the remaining height. In row 2, the classic image spans both columns when
            // IsV3Station is false, through InvertedBoolConverter. When it is true, the wake-dock
            // label sits in column 0 and the V3 image in column 1.
            var backgroundScaleGrid = new Grid
            {
                RowDefinitions = Rows.Define(Auto, Auto, Star, Auto, Auto, Auto),
                ColumnDefinitions = Columns.Define(Star, Star),

                Children =
                {
                    new Label
                    {
                        HorizontalOptions = LayoutOptions.Center,
                        FontFamily = "OpenSansBold",
                        FontSize = 18
                    }.Bind(Label.TextProperty, nameof(CheckoutViewModel.StationName)).Row(0).ColumnSpan(2),

                    new HorizontalStackLayout
                    {
                        HorizontalOptions = LayoutOptions.Center,
                        Children =
                        {
                            new Label
                            {
                                // The dock label's right margin of 16 separates it from the 48 by
                                // 48 DockButton beside it.
                                Text                = AppResources.CheckoutDetailsDockLabel,
                                FontSize            = 16,
                                HorizontalOptions   = LayoutOptions.Center,
                                Margin              = new Thickness(0, 16, 16, 0)
                            },

                            new DockButton(true)
                            {
                                HeightRequest = 48,
                                WidthRequest = 48
                            }
                            .Bind(DockButton.DockNumberProperty, nameof(CheckoutViewModel.DockNumber))
                            .Bind(DockButton.BikeTypeAndBatteryLevelProperty, nameof(CheckoutViewModel.BikeTypeAndBatteryLevel)),
                        }                        
                    }.Row(1).ColumnSpan(2),

                    new Image
                    {
                        Source = "unlock_modal_classic.png",
                        MaximumHeightRequest = 250,
                        MaximumWidthRequest = 350,
                        Margin = new Thickness(10)
                    }.Bind(IsVisibleProperty,
                           nameof(CheckoutViewModel.IsV3Station),
                           converter: new InvertedBoolConverter(),
                           source: _checkoutViewModel) // The expression only has a leaf on the View Model, so we need to manually specify it not checking BindingContext
                    .Row(2).ColumnSpan(2),

                    new Image
                    {
                        Source = "unlock_modal_v3.png",
                        MaximumHeightRequest = 150,
                        MaximumWidthRequest = 200,
                        Margin = new Thickness(10),
                        GestureRecognizers = { walkthroughTapGesture }
                    }.Bind(IsVisibleProperty, nameof(CheckoutViewModel.IsV3Station), source: _checkoutViewModel)
                    .Row(2).Column(1),

                    new Label
                    {
                        VerticalOptions     = LayoutOptions.Center,
                        HorizontalOptions   = LayoutOptions.End,
                        FontFamily          = "OpenSansBold",
                        FontSize            = 18,
                        Text                = AppResources.WakeDockText,
                        MaximumWidthRequest = 170,
                        Margin              = new Thickness(0, 0, 0, 25)
                    }.Bind(IsVisibleProperty, nameof(CheckoutViewModel.IsV3Station), source: _checkoutViewModel)
                    .Row(2),

                    new Button
                    {
                        Text = AppResources.UnlockBike,
                        Style = (Style)App.ResourceDictionary["Styles"]["ButtonBlue"]
                    }.Bind(Button.CommandProperty, nameof(CheckoutViewModel.GoToUnlockInProgressPageCommand))
                    .Row(3).ColumnSpan(2),

                    new Button
                    {
                        Text = AppResources.Cancel,
                        Style = (Style)App.ResourceDictionary["Styles"]["ButtonWhite"],
                        Margin = new Thickness(0, 12, 0, 8)
                    }.Bind(Button.CommandProperty, nameof(CheckoutViewModel.GoToPreviousPageCommand))
                    .Row(4).ColumnSpan(2),

                    new Label
                    {
                        HorizontalOptions   = LayoutOptions.Center,
                        FontSize            = 16,
                        Text                = AppResources.CheckoutDetailsReturnLabel
                    }.Row(5).ColumnSpan(2)
                }
            };
            
            // This label sits in row 0 of the overlay because it is given no row, with the spinner
            // below it in the Star row.
            var label = new Label
            {
                Padding         = new Thickness(0, 0, 0, 0),
                Text            = AppResources.UnlockInProgress,
                FontSize        = 18,
                FontFamily      = "OpenSansBold",
                HorizontalOptions = LayoutOptions.Center
            };

            // IsRunning is bound to CheckoutInProgress, the same property that shows the overlay,
            // so the spinner animates only while the overlay is visible. The binding gives no
            // source, so it resolves through the inherited BindingContext.
            _spinner = new ActivityIndicator
            {
                IsVisible           = true,
                IsEnabled           = true,
                HeightRequest       = 40,
                WidthRequest        = 40,
                HorizontalOptions   = LayoutOptions.Center
            }.Bind(ActivityIndicator.IsRunningProperty, nameof(CheckoutViewModel.CheckoutInProgress));

            // The white background and ZIndex 1000 draw this grid above the content so that it
            // hides it. RowSpan(6) matches the six rows of the outer grid, so every row is
            // covered.
            var loadingSpinnerGrid = new Grid
            {
                RowDefinitions = Rows.Define(Auto, Star),
                Margin = new Thickness(0, 0, 0, 0),
                BackgroundColor = Colors.White,
                ZIndex = 1000,
                Children =
                    {
                        label,
                        _spinner.Row(1)
                    }
            }.RowSpan(6).Bind(IsVisibleProperty, nameof(CheckoutViewModel.CheckoutInProgress));

            // Grid.Add with no row or column places the overlay at row 0, column 0.
            backgroundScaleGrid.Add(loadingSpinnerGrid);
            // The span is set after the overlay is added. Together with RowSpan(6), it makes the
            // overlay cover both columns, not just column 0.
            loadingSpinnerGrid.ColumnSpan(2);
            // The outer grid becomes the view's only content, and the overlay is one of its
            // children.
            Content = backgroundScaleGrid;
        }
    }
}
