/*
 * Builds a pass detail page entirely in code, with every value bound to a PassDetailsViewModel.
 * The page is a three-row grid: the pass name on top, a scrolling middle, and a sign-in footer
 * that appears only while the user is logged out. The middle shows the description, an optional
 * bike-quantity stepper with the total price over it, and a button whose text and command come
 * from the view model. The stepper's tap recognizers are created inside the grid initializer and
 * are bound to view model commands after the grid exists.
 */
using VelraTra.Core.Extensions;
using VelraTra.Resources.Translations;
using VelraTra.UserInterface.Views;
using VelraTra.ViewModels;
using CommunityToolkit.Maui.Markup;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;

namespace VelraTra.UserInterface.Pages;

public class PassDetailsPage : ContentPageBase<PassDetailsViewModel>
{
    public PassDetailsPage(PassDetailsViewModel viewModel)
    {
        // Hands the view model to the base page, which owns binding-context setup.
        InitializePage(viewModel);
    }

    protected override View SetupUI()
    {
        // Hides the shell tab bar while this page is shown.
        Shell.SetTabBarIsVisible(this, false);
        Title = AppResources.PassDetails;

        // The path is built as "Pass.Name", because nameof yields only the last member name, so
        // the label follows changes to both Pass and its Name.
        var passName = new Label
        {
            Style = (Style)App.ResourceDictionary["Styles"]["LabelHeader"],
            MaxLines = 3,
            Margin = new Thickness(20, 0),
        }.Bind(Label.TextProperty, nameof(PassDetailsViewModel.Pass) + "." + nameof(PassDetailsViewModel.Pass.Name));

        var passDescription = new Label
        {
            MaxLines = 0
        }.Bind(Label.TextProperty, nameof(PassDetailsViewModel.Pass) + "." + nameof(PassDetailsViewModel.Pass.Description));

        // The columns hold the minus image, the quantity label and the plus image. The whole
        // stepper is hidden unless AllowAdditionalBikes is true.
        var bikeQuantityGrid = new Grid
        {
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.End,
            ColumnSpacing = 8,
            ColumnDefinitions = Columns.Define(
                    32,
                    Star,
                    32),
            RowDefinitions = Rows.Define(Star),

            Children =
            {
                new Image
                {
                    // The minus image is visible only when BikeQuantity is above 1. At 2 it shows,
                    // and at 1 it hides, so the stepper cannot be tapped below one bike.
                    HeightRequest = 32,
                    WidthRequest = 32,
                    Aspect = Aspect.AspectFit,

                    Source = "remove_circle",
                    GestureRecognizers =
                    {
                        new TapGestureRecognizer()
                            .Assign(out var decrementButton)
                    }
                }.Row(0).Column(0)
                .Bind(IsVisibleProperty, mode: BindingMode.Default, getter: (PassDetailsViewModel vm) => vm.BikeQuantity, convert: x => x > 1),

                new Label {
                    Style = (Style)App.ResourceDictionary["Styles"]["LabelBold"],
                    VerticalTextAlignment = TextAlignment.Center
                }.Row(0).Column(1).Bind(Label.TextProperty, getter: (PassDetailsViewModel vm) => vm.BikeQuantity, stringFormat: AppResources.BikeLimit),

                new Image
                {
                    HeightRequest = 32,
                    WidthRequest = 32,
                    Aspect = Aspect.AspectFit,

                    Source = "add_circle",
                    GestureRecognizers =
                    {
                        new TapGestureRecognizer()
                            .Assign(out var incrementButton)
                    },
                }.Row(0).Column(2)
                .Bind(IsVisibleProperty, mode: BindingMode.Default, getter: (PassDetailsViewModel vm) => vm.IsMaxBikes, convert: x => !x),
            }
        }.Bind(IsVisibleProperty, getter: (PassDetailsViewModel vm) => vm.AllowAdditionalBikes);

        // Assign captured the recognizers as out variables, so they can be bound to commands by
        // name only after the grid is built. The paths resolve against the inherited binding
        // context.
        incrementButton.BindCommand(nameof(PassDetailsViewModel.IncrementBikesCommand));
        decrementButton.BindCommand(nameof(PassDetailsViewModel.DecrementBikesCommand));

        // This label sits in the same row as the stepper and is added after it, so it is drawn on
        // top. InputTransparent lets taps pass through to the stepper images beneath it.
        var memberPrice = new Label
        {
            Style = (Style)App.ResourceDictionary["Styles"]["LabelBold"],
            TextColor = (Color)App.ResourceDictionary["Colors"]["QuaraVelBlue"],
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center,
            InputTransparent = true,
        }.Bind(Label.TextProperty, getter: (PassDetailsViewModel vm) => vm.TotalPrice, convert: val => val.ToFormattedUsd());

        // A logged-in user sees the add-to-account text and others the create-account text. In
        // both cases the button runs NavigateToNextPageCommand.
        var nextStepButton = new Button
        {
            Style = (Style)App.ResourceDictionary["Styles"]["ButtonBlue"]
        }.Bind(Button.TextProperty, getter: (PassDetailsViewModel vm) => vm.IsUserLoggedIn, convert: userLoggedIn => userLoggedIn ? AppResources.AddPassToAccount : AppResources.CreateAccount)
         .Bind(Button.CommandProperty, getter: (PassDetailsViewModel vm) => vm.NavigateToNextPageCommand);

        var signInButton = new SignInFooterButton()
            .Bind(IsVisibleProperty, getter: (PassDetailsViewModel vm) => vm.IsUserLoggedIn, convert: val => !val);

        // The Auto, Star and Auto rows let the header and footer take their natural height while
        // the scroll area fills the rest. Inside it, row 1 is fixed at 64 so the overlapping
        // stepper and price share one band.
        return new Grid
        {
            Padding = new Thickness(0, 20, 0, 16),
            RowSpacing = 12,
            ColumnDefinitions = Columns.Define(Star),
            RowDefinitions = Rows.Define(Auto, Star, Auto),
            Children =
            {
                passName.Row(0).Column(0),

                new ScrollView
                {
                    Padding = new Thickness(20, 0),
                    VerticalScrollBarVisibility = ScrollBarVisibility.Always,
                    Content = new Grid
                    {
                        RowSpacing = 16,
                        ColumnDefinitions = Columns.Define(Star),
                        RowDefinitions = Rows.Define(Auto, 64, Auto),
                        Children =
                        {
                            passDescription.Row(0).Column(0),
                            bikeQuantityGrid.Row(1).Column(0),
                            memberPrice.Row(1).Column(0),
                            nextStepButton.Row(2).Column(0)
                        }
                    }
                }.Row(1).Column(0),

                signInButton.Row(2).Column(0)
            }
        };
    }
}
