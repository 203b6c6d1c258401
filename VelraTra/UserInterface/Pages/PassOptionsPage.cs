/*
 * Builds the pass selection page: a header, a list of pass cards, a spinner while the options are
 * still unloaded, and a sign-in footer for logged-out users. Selecting a card runs the view
 * model's selection command, passing the chosen item.
 */
using VelraTra.Core;
using VelraTra.Core.Services;
using VelraTra.Resources.Translations;
using VelraTra.UserInterface.Views;
using VelraTra.ViewModels;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Markup;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;

namespace VelraTra.UserInterface.Pages;

public class PassOptionsPage : ContentPageBase<PassOptionsViewModel>
{
    /// <summary>
    /// Passed to the sign-in footer button when the UI is built.
    /// </summary>
    private readonly INavigationProvider _navigationProvider;

    public PassOptionsPage(PassOptionsViewModel viewModel, INavigationProvider navigationProvider)
    {
        _navigationProvider = navigationProvider;
        InitializePage(viewModel);
    }

    protected override View SetupUI()
    {
        Shell.SetTabBarIsVisible(this, false);
        Title = AppResources.PassOptions;

        var pageLabel = new Label
        {
            Style = (Style)App.ResourceDictionary["Styles"]["LabelHeader"],
            Text = AppResources.ChooseAPass
        };

        // MeasureFirstItem sizes every card like the first one. Single selection means each tap
        // replaces the previous choice.
        var passOptions = new CollectionView
        {
            ItemTemplate = new DataTemplate(typeof(PassOptionCard)),
            ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical)
            {
                ItemSpacing = 12
            },
            ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem,
            SelectionMode = SelectionMode.Single,
            HorizontalScrollBarVisibility = ScrollBarVisibility.Never
        };
        // The spinner shows only while PassOptions is null. It shares row 1 with the list, so an
        // empty but non-null list hides it.
        var loadingIndicator = new ActivityIndicator
        {
            Margin = new Thickness(0, 32),
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Center,
            IsRunning = true,
            Color = (Color)App.ResourceDictionary["Colors"]["QuaraVelBlue"]
        }.Bind(IsVisibleProperty, getter: (PassOptionsViewModel vm) => vm.PassOptions, convert: (val) => val == null);

        // The command parameter binds to the list's own SelectedItem through source: passOptions,
        // so the command receives the newly selected card's item.
        passOptions
             .Bind(ItemsView.ItemsSourceProperty, getter: (PassOptionsViewModel vm) => vm.PassOptions)
             .Bind(SelectableItemsView.SelectionChangedCommandProperty, getter: (PassOptionsViewModel vm) => vm.PassOptionSelectedCommand)
             .Bind(SelectableItemsView.SelectionChangedCommandParameterProperty, nameof(SelectableItemsView.SelectedItem), source: passOptions);

        // The path is the string "IsUserLoggedIn", resolved against this page's binding context at
        // runtime. The inverted converter hides the footer once the user is logged in.
        var signInButton = new SignInFooterButton(_navigationProvider)
            .Bind(IsVisibleProperty, nameof(MyAccountViewModel.IsUserLoggedIn), converter: new InvertedBoolConverter());

        return new Grid
        {
            Padding = new Thickness(24, 24, 24, 16),
            RowSpacing = 12,
            ColumnDefinitions = Columns.Define(Star),
            RowDefinitions = Rows.Define(Auto, Star, Auto),
            Children =
            {
                pageLabel.Row(0).Column(0),
                loadingIndicator.Row(1).Column(0),
                passOptions.Row(1).Column(0),
                signInButton.Row(2).Column(0)
            }
        };
    }
}
