/*
 * Shows a filterable list of systems and lets the user pick one. The entry is two-way bound to the
 * view model's Filter and the list to its FilteredItems, so typing narrows the rows. On appearing,
 * the page may show the walkthrough, swaps in a spinner while LoadData runs, then restores the
 * stored grid. Tapping a row saves the chosen system to preferences, runs the manual-selection
 * command and goes to the loading page.
 */
using VelraTra.Resources.Translations;
using System.Reactive.Linq;
using VelraTra.ViewModels;
using VelraTra.Core.Models.System;
using CommunityToolkit.Maui.Markup;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;

namespace VelraTra.UserInterface.Pages;

public class AllLocationsPage : ReactiveContentPageBase<AllLocationsViewModel>
{
    private CollectionView _collectionView;
    private Grid _grid;
    /// <summary>
    /// The entry is created once with the page, so the same entry and the binding made in SetupUI
    /// survive the content swaps in OnAppearing.
    /// </summary>
    private readonly Entry _entry = new()
    {
        Placeholder = AppResources.FilterLabel,
        ClearButtonVisibility = ClearButtonVisibility.WhileEditing,
        MinimumHeightRequest = 48
    };

    public AllLocationsPage(AllLocationsViewModel allLocationsViewModel)
    {
        InitializePage(allLocationsViewModel);
    }

    protected override View SetupUI()
    {
        Title = AppResources.AllLocationsPageHeader;
        _entry.Bind<Entry, AllLocationsViewModel, string>(Entry.TextProperty, getter: vm => vm.Filter, setter: (vm, filter) => vm.Filter = filter);
        _collectionView = new CollectionView
        {
            SelectionMode = SelectionMode.Single,
            VerticalScrollBarVisibility = ScrollBarVisibility.Always,
            ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical),
            ItemTemplate = new DataTemplate(() => {
                // Three columns: the name takes the leftover width and truncates at the tail, the
                // location takes only what it needs, and the chevron gets a fixed 20 units.
                var grid = new Grid 
                {
                    RowDefinitions = Rows.Define(40),
                    ColumnDefinitions = Columns.Define(Star, Auto, 20),
                    Padding = 4,
                    ColumnSpacing = 4
                };

                var name = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontFamily = "OpenSansSemibold",
                    FontSize = 15,
                    FontAutoScalingEnabled = true,
                    LineBreakMode = LineBreakMode.TailTruncation
                }.Bind(Label.TextProperty, nameof(SystemSummary.Name));

                var location = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontFamily = "OpenSansSemibold",
                    FontSize = 15,
                    FontAutoScalingEnabled = true,
                    TextColor = Colors.Grey
                }.Bind(Label.TextProperty, nameof(SystemSummary.FormattedLocation));

                var dropdown = new Image 
                {
                    Source = "chevron_right_icon.png",
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End
                };

                var systemTap = new TapGestureRecognizer();
                systemTap.Tapped += async (s, e) =>
                {
                    await OnSystemTapped(s, e);
                };

                // The tap sits on the row grid, so OnSystemTapped receives that grid as sender and
                // reads the SystemSummary from its inherited binding context.
                grid.GestureRecognizers.Add(systemTap);
                grid.Add(name, 0, 0);
                grid.Add(location, 1, 0);
                grid.Add(dropdown, 2, 0);

                return new Border
                {
                    Stroke = Color.FromArgb("#DFE0E0"),
                    Background = Colors.White,
                    StrokeThickness = .5,
                    Content = grid
                };
            })
        }.Bind<CollectionView, AllLocationsViewModel, System.Collections.ObjectModel.ReadOnlyObservableCollection<SystemSummary>>(ItemsView.ItemsSourceProperty, vm => vm.FilteredItems);

        // Row 0 sizes to the entry; row 1 gives the list all the remaining height so it scrolls
        // inside the page.
        _grid = new Grid
        {
            RowDefinitions = Rows.Define(Auto, Star),
            ColumnDefinitions = Columns.Define(Auto),
            Padding = 1
        };

        _grid.Add(_entry, 0, 0);
        _grid.Add(_collectionView, 0, 1);

        return _grid;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();

        //If we haven't seen the tutorial screens before show those.
        if (!Preferences.Default.Get("false", false, null))
        {
            // The key is literally "false". When it has never been stored, Get returns the default
            // false, so the walkthrough is pushed before loading starts.
            await Shell.Current.Navigation.PushModalAsync(new AppWalkthroughPage(new AppWalkthroughViewModel()));
        }

        // The spinner replaces the whole page until LoadData finishes; _grid is kept in a field so
        // the same layout can be put back.
        Content = new ActivityIndicator { IsRunning = true, Color = Colors.Black };

        await ViewModel.LoadData();

        Content = _grid;
    }

    private async Task OnSystemTapped(object obj, TappedEventArgs args)
    {
        // If the sender is not a Grid, or the row has no SystemSummary context, the method does
        // nothing.
        var rowGrid = obj as Grid;
        var systemSummary = rowGrid?.BindingContext as SystemSummary;

        if (systemSummary != null)
        {
            // The choice, the manual flag and the current local time are written before the
            // command runs and before navigating, so they are stored when those steps start.
            Preferences.Default.Set("system_id", systemSummary.SystemId);
            Preferences.Default.Set("manual_selected_system", true);
            Preferences.Default.Set("last_station_refresh_dt", DateTime.Now);
            // Because the entry is two-way bound, clearing Filter also empties the entry and
            // removes the filter from the list.
            ViewModel.Filter = string.Empty;
            ViewModel.ManualSystemSelection.Execute(System.Reactive.Unit.Default);

            ViewModel.SetSwitchingLocationsFlag();

            await Shell.Current.GoToAsync("LoadingPage");
        }
    }
}
