/*
 * Builds the details panel for the map's selected station, with every value bound to MapViewModel:
 * its name, the bike and open-dock counts, the last refresh time and a scrollable set of dock
 * buttons, one per item in SelectedStationAvailableBikes. Row 4 of the grid stacks three views.
 * The docks show when the station is in service and has bikes, the no-bikes panel when it is in
 * service without bikes, and the out-of-service panel when it is not in service, so exactly one is
 * visible at a time. Tapping the reload icon runs RefreshSelectedStationCommand and writes
 * LastStationRefreshDt to preferences. Each dock button runs NavigateCommand with its own bike
 * item.
 */
using VelraTra.Core.Models;
using VelraTra.Resources.Styles;
using VelraTra.Resources.Translations;
using VelraTra.UserInterface.Views;
using VelraTra.ViewModels;
using VelraTra.ViewModels.Managers;

using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Markup;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Storage;

using static CommunityToolkit.Maui.Markup.GridRowsColumns;

namespace VelraTra.UserInterface.Pages;

/// <summary>
/// Panel whose whole layout is built in the constructor; only the dock list comes from
/// GetCurrentStationDocks.
/// </summary>
public class StationDetailsView : ContentView
{
    /// <summary>
    /// Also serves as the BindingContext and as the explicit source of every binding below.
    /// </summary>
    private readonly MapViewModel _mapViewModel;
    /// <summary>
    /// Maps a bike's type and battery millivolts to the value a DockButton shows.
    /// </summary>
    private readonly IBikeTypeAndBatteryHelper _bikeTypeAndBatteryHelper;

    public StationDetailsView(MapViewModel mapViewModel, IBikeTypeAndBatteryHelper bikeTypeAndBatteryHelper)
    {
        // Sets the view model as the binding context so bindings without an explicit source, such
        // as the dock template's, can resolve against it.
        BindingContext = _mapViewModel = mapViewModel;
        _bikeTypeAndBatteryHelper = bikeTypeAndBatteryHelper;


        TapGestureRecognizer refreshTap = new();
        refreshTap.Tapped += (s, e) =>
        {
            _mapViewModel.RefreshSelectedStationCommand.ExecuteAsync(null);
            // Stores the view model's refresh timestamp under the key "last_station_refresh_dt" in
            // app preferences.
            Preferences.Default.Set("last_station_refresh_dt", _mapViewModel.LastStationRefreshDt);
        };

        // The top margin of -30 lifts the icon above its grid row, and ZIndex 2 keeps it drawn
        // over the station name. It is added to the grid without a row, so it sits in row 0.
        Image reload = new()
        {
            Source = ImageSource.FromFile("reload_circle_icon.png"),
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.End,
            ZIndex = 2,
            Margin = new Thickness(0, -30, 5, 0)
        };
        reload.GestureRecognizers.Add(refreshTap);


        // The binding path is built from nameof and resolves to "SelectedStation.Name".
        Label stationName = new Label()
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center,
            FontFamily = "OpenSansBold",
            FontSize = 18,
            Margin = new Thickness(0, 5, 0, 0)
        }.Bind(Label.TextProperty, nameof(_mapViewModel.SelectedStation) + "." + nameof(_mapViewModel.SelectedStation.Name), mode: BindingMode.OneWay, stringFormat: "{0}", source: _mapViewModel);

        // With BikesAvailable 3 and DocksAvailable 5, this reads "3 <Bikes> – 5 <OpenDocks>", with
        // the localized words in place of the brackets.
        Label bikesDocksLabel = new Label()
        {
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center,
            FontFamily = "OpenSansSemibold",
            FontSize = 15,
            FontAutoScalingEnabled = true,
        }.FormattedText(new Span().Bind(Span.TextProperty, nameof(_mapViewModel.SelectedStation) + "." + nameof(_mapViewModel.SelectedStation.Status) + "." + nameof(_mapViewModel.SelectedStation.Status.BikesAvailable), mode: BindingMode.OneWay, stringFormat: "{0} " + AppResources.Bikes, source: _mapViewModel),
                        new Span() { Text = " – " },
                        new Span().Bind(Span.TextProperty, nameof(_mapViewModel.SelectedStation) + "." + nameof(_mapViewModel.SelectedStation.Status) + "." + nameof(_mapViewModel.SelectedStation.Status.DocksAvailable), mode: BindingMode.OneWay, stringFormat: "{0} " + AppResources.OpenDocks, source: _mapViewModel)
        );

        // Shows the localized "Updated" text followed by LastStationRefreshDt.
        Label refreshedLabel = new Label()
        {
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center,
            FontFamily = "OpenSansSemibold",
            FontSize = 15,
            FontAutoScalingEnabled = true
        }.FormattedText(
                new Span().Bind(Span.TextProperty, nameof(_mapViewModel.LastStationRefreshDt), mode: BindingMode.OneWay, stringFormat: AppResources.Updated + " {0}", source: _mapViewModel)
            );

        Label outOfServiceLabel = new()
        {
            HorizontalOptions = LayoutOptions.Center,
            FontFamily = "OpenSansBold",
            FontSize = 18,
            Text = AppResources.StationOutOfService
        };

        Image outOfServiceImage = new()
        {
            MaximumHeightRequest = 150,
            MaximumWidthRequest = 150,
            Margin = new Thickness(10, 10),
            Source = ImageSource.FromFile("station_out_of_service.png")
        };
        // Shown only when the station is not in service.
        VerticalStackLayout outOfServiceVSL = new()
        {
            VerticalOptions = LayoutOptions.Center,
            Children = {
                outOfServiceLabel,
                outOfServiceImage
            }
        };

        Label noBikesAvailableLabel = new()
        {
            HorizontalOptions = LayoutOptions.Center,
            FontFamily = "OpenSansBold",
            FontSize = 18,
            Text = AppResources.NoBikesAvailable
        };

        Image noBikesAvailableImage = new()
        {
            MaximumHeightRequest = 150,
            MaximumWidthRequest = 150,
            Margin = new Thickness(10, 10),
            Source = ImageSource.FromFile("no_bikes_img.png")
        };

        // Shown only when the station is in service but has no available bikes.
        VerticalStackLayout noBikesAvailableVSL = new()
        {
            VerticalOptions = LayoutOptions.Center,
            Children = {
                noBikesAvailableLabel,
                noBikesAvailableImage
            }
        };


        Label tapToCheckoutLabel = new()
        {
            HorizontalOptions = LayoutOptions.Center,
            FontFamily = "OpenSansBold",
            FontSize = 18,
            Text = AppResources.TapToCheckout,
            HorizontalTextAlignment = TextAlignment.Center
        };

        // The dock content is created once here, from whatever SelectedStationAvailableBikes holds
        // when the view is constructed.
        ScrollView docksLayout = new ScrollView
        {
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            Content = GetCurrentStationDocks()
        };

        // Rows 0 to 3 size to their content, and row 4 takes the remaining height for the views
        // that share it.
        Grid mainContent = new Grid
        {
            RowDefinitions = Rows.Define(Auto, Auto, Auto, Auto, Star),
            VerticalOptions = LayoutOptions.Fill,
            Children = { reload },
            RowSpacing = 4
        };
        mainContent.Add(stationName, 0, 0);
        mainContent.Add(bikesDocksLabel, 0, 1);
        mainContent.Add(refreshedLabel, 0, 2);
        mainContent.Add(tapToCheckoutLabel, 0, 3);
        // Rows 4 holds three overlapping children, and the visibility bindings below make sure
        // only one of them is shown.
        mainContent.Add(docksLayout, 0, 4);
        mainContent.Add(noBikesAvailableVSL, 0, 4);
        mainContent.Add(outOfServiceVSL, 0, 4);


        // Resolves to "SelectedStation.Status.IsInService". Both labels below are hidden when this
        // is false.
        string isInServicePropertyPath = nameof(_mapViewModel.SelectedStation) + "." + nameof(_mapViewModel.SelectedStation.Status) + "." + nameof(_mapViewModel.SelectedStation.Status.IsInService);
        bikesDocksLabel.Bind(IsVisibleProperty, isInServicePropertyPath, source: _mapViewModel);
        refreshedLabel.Bind(IsVisibleProperty, isInServicePropertyPath, source: _mapViewModel);

        // With ConditionType All, the label is visible only when HasAvailableBikes and IsInService
        // are both true.
        tapToCheckoutLabel.Bind(IsVisibleProperty,
                                new List<BindingBase>
                                {
                                    new Binding(nameof(_mapViewModel.HasAvailableBikes), source: _mapViewModel),
                                    new Binding(isInServicePropertyPath, source: _mapViewModel)
                                },
                                new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All });

        docksLayout.Bind(IsVisibleProperty,
                new List<BindingBase>
                {
                    new Binding(nameof(_mapViewModel.HasAvailableBikes), source: _mapViewModel),
                    new Binding(isInServicePropertyPath, source: _mapViewModel)
                },
                new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All });

        // HasAvailableBikes is inverted before the All check, so the panel shows for an in-service
        // station with no bikes.
        noBikesAvailableVSL.Bind(IsVisibleProperty,
                new List<BindingBase>
                {
                    new Binding(nameof(_mapViewModel.HasAvailableBikes), converter: new InvertedBoolConverter(), source: _mapViewModel),
                    new Binding(isInServicePropertyPath, source: _mapViewModel)
                },
                new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All });

        // Inverting IsInService shows this panel for any out-of-service station, regardless of
        // bike count.
        outOfServiceVSL.Bind(IsVisibleProperty, isInServicePropertyPath, source: _mapViewModel, converter: new InvertedBoolConverter());

        Content = mainContent;
    }

    /// <summary>
    /// Returns a column-first, wrapping FlexLayout with one DockButton per item in
    /// SelectedStationAvailableBikes. When that collection is null, it returns an empty FlexLayout
    /// with no items source.
    /// </summary>
    public FlexLayout GetCurrentStationDocks()
    {
        try
        {
            if (_mapViewModel.SelectedStationAvailableBikes is null)
            {
                return new FlexLayout();
            }

            FlexLayout availableBikesFlexLayout = new()
            {
                Direction = FlexDirection.Column,
                JustifyContent = FlexJustify.Center,
                AlignItems = FlexAlignItems.Start,
                AlignContent = FlexAlignContent.Start,
                Wrap = FlexWrap.Wrap
            };

            // Create the flex layout and buttons
            DataTemplate buttonTemplate = new DataTemplate(() =>
            {
                // Create a new DockButton instance 
                var button = new DockButton(false);

                // The button binds to the item itself. A non-null BikeInfo is converted from its
                // BikeType and BatteryMillivolts, and a null item becomes BatteryLevels.DockEmpty
                // cast to BikeTypeAndBatteryLevel.
                button.Bind(DockButton.BikeTypeAndBatteryLevelProperty,
                        ".",
                                converter: new FuncConverter<Core.Models.Bike.BikeInfo, BikeTypeAndBatteryLevel>(
                             (bikeInfo) =>
                                 //bind the bike type and battery level to the dock button
                                 bikeInfo is { } ? _bikeTypeAndBatteryHelper.BikeAndBatteryConverter(bikeInfo.BikeType, bikeInfo.BatteryMillivolts) : (BikeTypeAndBatteryLevel)Core.Models.BatteryLevels.DockEmpty
                            ));
                // The dock number is read from each item's DockNumber property.
                button.Bind(DockButton.DockNumberProperty, "DockNumber");
                button.SetBinding(DockButton.CommandProperty, new Binding(nameof(MapViewModel.NavigateCommand), source: _mapViewModel));
                button.SetBinding(DockButton.CommandParameterProperty, new Binding("."));

                return button;
            });

            // Each bike is assigned a DockButton in the FlexLayout
            BindableLayout.SetItemsSource(availableBikesFlexLayout,
                                          _mapViewModel.SelectedStationAvailableBikes);

            BindableLayout.SetItemTemplate(availableBikesFlexLayout,
                                           buttonTemplate);

            return availableBikesFlexLayout;
        }
        catch (Exception e)
        {
            // Writes the exception to the console and rethrows it, so the constructor still fails.
            Console.WriteLine(e.ToString());
            throw;
        }
    }

    /// <summary>
    /// Runs the same two steps as the reload icon's tap handler: it refreshes the station, then
    /// stores the timestamp.
    /// </summary>
    private void Handle_Tapped(object? s, TappedEventArgs e)
    {
        _mapViewModel.RefreshSelectedStationCommand.ExecuteAsync(null);
        Preferences.Default.Set("last_station_refresh_dt", _mapViewModel.LastStationRefreshDt);
    }
}

/// <summary>
/// Holds a Lottie animation source, a centering flag, a title and a description; it builds no
/// layout of its own.
/// </summary>
public class V3WalkthroughView : ContentView
{
    public SkiaSharp.Extended.UI.Controls.SKFileLottieImageSource Animation { get; set; }
    public bool CenterImage { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
}
