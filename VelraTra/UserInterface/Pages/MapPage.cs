/*
 * Hosts the station map screen: SetupUI builds a map whose pins are templated from the view
 * model's ProgramStations. The map shares one grid with an action button, a compass button, a
 * loading overlay and a bottom drawer that is created on first use. Tapping a pin, or the action
 * button with no URL, shows the shared StationDetailsView in the registered component navigator
 * and opens the drawer; tapping the map dismisses it. OnAppearing loads stations and, on the first
 * visit, centers the map, runs the update and location prompts and starts auto-updating. View
 * model events call back into page methods to close the drawer, recenter the map or show messages
 * after registration, deletion or login.
 */
using System.ComponentModel;
using VelraTra.Core.Models.Kiosk;
using VelraTra.Core.Services;
using VelraTra.Helpers;
using VelraTra.Resources.Translations;
using VelraTra.UserInterface.Views;
using VelraTra.ViewModels;
using VelraTra.ViewModels.Managers;
using CommunityToolkit.Maui.Markup;
using CommunityToolkit.Mvvm.ComponentModel;
using Componentizer;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls.Maps;
using Microsoft.Maui.Maps;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;
using Map = Microsoft.Maui.Controls.Maps.Map;

namespace VelraTra.UserInterface.Pages;

public class MapPage : ContentPageBase<MapViewModel>
{
    private readonly ISelectedSystemManager _selectedSystemManager;
    private readonly IAlertService _alertService;
    private readonly IAppVersionService _appVersionService;
    private readonly IShellHelper _shellHelper;
    private readonly INavigationProvider _navigationProvider;
    /// <summary>
    /// Navigator registered under the checkout drawer component name; it becomes the drawer's
    /// content and hosts the station details view.
    /// </summary>
    private readonly MauiComponentNavigator _componentNavigator;
    private readonly StationDetailsView _stationDetailsView;
    private readonly ConfirmSystemLocationHelper _confirmSystemLocationHelper;

    private Map? _map;
    /// <summary>
    /// Null until the first pin tap or closest-station lookup, so every drawer call uses
    /// null-conditional access.
    /// </summary>
    private Drawer? _drawer;
    private Grid? _pageGrid;

    public MapPage(
        MapViewModel mapViewModel,
        StationDetailsView stationDetailsView,
        ISelectedSystemManager selectedSystemManager,
        INavigationProvider navigationProvider,
        IComponentNavigation componentNavigation,
        IAlertService alertService,
        IAppVersionService appVersionService,
        IShellHelper shellHelper,
        ConfirmSystemLocationHelper confirmSystemLocationHelper

    )
    {
        InitializePage(mapViewModel);

        _selectedSystemManager = selectedSystemManager;
        _stationDetailsView = stationDetailsView;
        _alertService = alertService;
        _appVersionService = appVersionService;
        _shellHelper = shellHelper;
        _confirmSystemLocationHelper = confirmSystemLocationHelper;
        _navigationProvider = navigationProvider;

        // Registering the navigator by name lets other code route component navigation into this
        // page's drawer.
        _componentNavigator = new MauiComponentNavigator
        {
            ComponentName = NavigationConstants.CheckoutDrawerComponent,
        };

        componentNavigation.RegisterNavigationComponent(_componentNavigator);

        // These subscriptions are how the view model drives page-only actions such as dismissing
        // the drawer, recentering the map or showing alerts.
        mapViewModel.CloseDrawerFromViewModel += async (_, _) =>
        {
            await OnMapClicked();
        };
        mapViewModel.ShowPopUpAfterSuccessfulRegistration += async (_, _) =>
        {
            await NavigatedFromSuccessfulRegistration();
        };
        mapViewModel.ShowPopUpAfterSuccessfulAccountDeletion += async (_, _) =>
        {
            await NavigatedFromSuccessfulAccountDeletion();
        };
        mapViewModel.ShowPopUpAfterLogin += async (_, _) =>
        {
            await NavigatedFromSuccessfulLogin();
        };
        mapViewModel.SetMapSpan += (_, _) =>
        {
            SetMapSpan();
        };
    }

    protected override View SetupUI()
    {
        var tabTitle = new FFImageLoading.Svg.Maui.SvgCachedImage().Bind(FFImageLoading.Svg.Maui.SvgCachedImage.SourceProperty, nameof(ViewModel.SystemImageUrl), source: ViewModel)
            .Margin(0, 5);

        Shell.SetTitleView(this, tabTitle);

        // ZIndex ordering in the grid: map 1, buttons 2, white blur 90, spinner 100, drawer 1000,
        // so the drawer sits above the loading overlay.
        _map = new Map
        {
            ZIndex = 1,
            IsShowingUser = false,
            ItemTemplate = new DataTemplate(() =>
            {
                // Several bindings use "." to receive the whole Station and convert it; a null
                // station gives count "0", a disabled icon with zero e-bikes, and not available.
                var mapPin = new QuaraVelMapPin()
                .Bind(QuaraVelMapPin.LabelProperty, nameof(Station.Name))
                .Bind(QuaraVelMapPin.AddressProperty, nameof(Station.Address))
                .Bind(QuaraVelMapPin.StationIdProperty, nameof(Station.StationId))
                .Bind(QuaraVelMapPin.StationNameProperty, nameof(Station.Name))
                .Bind(QuaraVelMapPin.StationCountProperty, ".", convert: (Station? station) => station?.Status?.AvailableBikes.Count.ToString() ?? "0")
                .Bind(QuaraVelMapPin.LocationProperty, ".", convert: (Station? station) => station != null && !string.IsNullOrEmpty(station.Name) ? new Microsoft.Maui.Devices.Sensors.Location(station.Latitude, station.Longitude) : new Microsoft.Maui.Devices.Sensors.Location(43.078605210009115, -89.38109473471282))
                .Bind(QuaraVelMapPin.StationPinIconProperty, ".", convert: (Station? station) => station != null ? new PinIcon(station.Status.AvailableBikeTypeCounts.ElectricBikes, !station.Status.IsInService) : new PinIcon(0, true))
                .Bind(QuaraVelMapPin.StationAvailableProperty, ".", convert: (Station? station) => station != null && station.Status.IsInService);

                // The sender passed on is the pin itself, which OnMarkerClicked casts back to
                // QuaraVelMapPin to read its StationId.
                mapPin.MarkerClicked += async (station, args) => await OnMarkerClicked(station, args);

                return mapPin;
            }),
        }.Bind(Map.ItemsSourceProperty, (MapViewModel vm) => vm.ProgramStations);

        _pageGrid = new Grid
        {
            _map
        };

        var actionButton = new Button
        {
            ZIndex = 2,
            VerticalOptions = LayoutOptions.End,
            Margin = new Thickness(0, 0, 0, 10),
            WidthRequest = 206,
            CornerRadius = 30,
            FontSize = 28,
            FontAutoScalingEnabled = false,
            Padding = new Thickness(-30, 0),
        }.Bind(Button.TextProperty, nameof(ViewModel.ActionButtonText), source: ViewModel);

        actionButton.Clicked += async (_, _) =>
        {
            // A null or whitespace URL means the button locates the nearest station; otherwise the
            // URL is treated as a Shell route.
            if (string.IsNullOrWhiteSpace(ViewModel.ActionButtonUrl))
            {
                await GetClosestStationDrawer();
            }
            else
            {
                await Shell.Current.GoToAsync(ViewModel.ActionButtonUrl);
            }
        };
        _pageGrid.Add(actionButton);

        var compassButton = new ImageButton
        {
            ZIndex = 2,
            Source = "compass_icon",
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.End,
            Margin = 20,
            HeightRequest = 40,
            WidthRequest = 40,
        };

        compassButton.Clicked += async (_, _) => await OnCompassButtonClicked();

        _pageGrid.Add(compassButton);

        var loader = new ActivityIndicator
        {
            Color = Colors.Black,
            VerticalOptions = LayoutOptions.Center,
            ZIndex = 100,
        }.Bind(ActivityIndicator.IsRunningProperty, nameof(ViewModel.IsLoading), source: ViewModel)
         .Bind(ActivityIndicator.IsVisibleProperty, nameof(ViewModel.IsLoading), source: ViewModel);
        _pageGrid.Add(loader);

        // The white box and the spinner share the IsLoading binding, so the map is hidden exactly
        // while the spinner runs.
        var loaderBlur = new BoxView
        {
            ZIndex = 90,
            Color = Colors.White,
        }.Bind(BoxView.IsVisibleProperty, nameof(ViewModel.IsLoading), source: ViewModel);
        _pageGrid.Add(loaderBlur);

        _map.MapClicked += async (_, _) =>
        {
            await OnMapClicked();
        };

        return _pageGrid;
    }

    private async Task OnMarkerClicked(object? station, PinClickedEventArgs args)
    {
        // Suppresses the native info window so only the drawer shows station details.
        args.HideInfoWindow = true;
        ViewModel.SelectStation(((QuaraVelMapPin)station!).StationId);
        // The drawer is built lazily on the first selection and then reused for every later one.
        if (_drawer == null)
            BuildDrawerView();

        await SafeComponentizerShowStationDetails();

        // Opens the drawer to a third of the page height.
        _drawer?.ShowAt(new DrawerStop()
        {
            Measurement = DrawerStopMeasurement.Percentage,
            Value = 0.33D,
        });
    }

    private async Task OnMapClicked()
    {
        _drawer?.Dismiss();
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();

        // The overlay stays up while stations load and, on a first visit, while the map is
        // centered.
        ViewModel.IsLoading = true;

        // The station fetch is skipped while a navigation is in progress.
        if (!_navigationProvider.IsNavigating)
            await ViewModel.GetProgramStations();

        if (ViewModel.IsFirstTimeVisit)
            SetMapSpan();

        ViewModel.IsLoading = false;

        // The flag is cleared before the awaited prompts, so a later OnAppearing during those
        // prompts will not repeat them.
        if (ViewModel.IsFirstTimeVisit)
        {
            ViewModel.IsFirstTimeVisit = false;
            await _appVersionService.PromptIfUpdateNeeded();
            await _confirmSystemLocationHelper.SwapProgramsPrompt();
            // Recenters again after the prompts, reading the selected system manager afresh.
            SetMapSpan();
            ViewModel.StartAutoUpdateTask();
        }
    }

    private async Task GetClosestStationDrawer()
    {
        var locationHelper = new LocationHelper();

        var center = await locationHelper.GetUserCurrentLocationAsync();

        // Without a device location the method returns without moving the map or opening the
        // drawer.
        if (center == null)
            return;

        // Only the span's Center is used afterwards, so the half-mile radius here does not affect
        // the lookup.
        var currentLoc = MapSpan.FromCenterAndRadius(center, Distance.FromMiles(.5));

        var closestStation = await ViewModel.GetClosestStationDetails(currentLoc.Center.Latitude,
                            currentLoc.Center.Longitude);

        if (closestStation != null)
        {
            var stationLocation = MapSpan
                .FromCenterAndRadius(new Microsoft.Maui.Devices.Sensors.Location(closestStation.Latitude, closestStation.Longitude),
                                    Distance.FromMiles(.5));
            // Lowering the center latitude by 0.0044 degrees puts the station north of the map's
            // center.
            stationLocation.Center.Latitude -= .0044;

            _map?.MoveToRegion(stationLocation);

            if (_drawer == null)
                BuildDrawerView();

            await SafeComponentizerShowStationDetails();

            _drawer?.ShowAt(new DrawerStop()
            {
                Measurement = DrawerStopMeasurement.Percentage,
                Value = 0.33D,
            });
        }
    }

    private void BuildDrawerView()
    {
        // Both drawer bindings follow UserInteractionLockEnabled one way, so the view model
        // decides whether the drawer is locked and whether the content behind it accepts input.
        _drawer = new Drawer
        {
            ZIndex = 1000,
            DrawerContent = _componentNavigator,
        }.Bind(Drawer.DrawerBackgroundInteractableProperty, (MapViewModel vm) => vm.UserInteractionLockEnabled, mode: BindingMode.OneWay)
        .Bind(Drawer.LockPositionProperty, (MapViewModel vm) => vm.UserInteractionLockEnabled, mode: BindingMode.OneWay);

        // Requires SetupUI to have run, since _pageGrid is created there.
        _pageGrid!.Add(_drawer);
    }

    private async Task SafeComponentizerShowStationDetails()
    {
        // Navigates only when the details view is not already current, so repeated taps reuse the
        // shown view instead of navigating again.
        if (_componentNavigator.CurrentContent is not StationDetailsView)
        {
            await _componentNavigator.NavigateToAsync(_stationDetailsView, typeof(CheckoutViewModel));
        }
    }

    public async Task NavigatedFromSuccessfulRegistration()
    {
        // Waits for the next IsLoading change before showing the alert and then registering for
        // push notifications.
        await Task.Run(WaitForLoadingToFinishAsync);

        await Shell.Current.DisplayAlert("Success!", "Account successfully created.", "OK");

        await ViewModel.RegisterPushNotifications();
    }

    public async Task NavigatedFromSuccessfulAccountDeletion()
    {
        await Task.Run(WaitForLoadingToFinishAsync);

        // Unlike registration, deletion shows only the alert and does not register push
        // notifications.
        await Shell.Current.DisplayAlert(null, "Account successfully deleted.", "OK");
    }

    public async Task NavigatedFromSuccessfulLogin()
    {
        await Task.Run(WaitForLoadingToFinishAsync);
        // Login shows no alert; it only waits for loading and registers push notifications.
        await ViewModel.RegisterPushNotifications();
    }

    private async Task WaitForLoadingToFinishAsync()
    {
        var tcs = new TaskCompletionSource<bool>();
        PropertyChangedEventHandler? handler = null;

        // Completes on the first IsLoading change notification, whatever the new value, and then
        // unsubscribes itself so the handler runs once; if IsLoading never changes again, the task
        // never completes.
        handler = (sender, args) =>
        {
            if (args.PropertyName == nameof(ViewModel.IsLoading))
            {
                tcs.TrySetResult(true);
                ViewModel.PropertyChanged -= handler;
            }
        };

        ViewModel.PropertyChanged += handler;

        await tcs.Task;
    }

    private async Task OnCompassButtonClicked()
    {
        var cts = new CancellationTokenSource();

        try
        {
            var locationHelper = new LocationHelper();
            var allowPermission = await locationHelper.GetUserLocationPermissionStatus();

            // With permission granted, the drawer is closed and the map moves to the device
            // position within half a mile, with a ten-second timeout on the location request.
            if (allowPermission)
            {
                _drawer?.Dismiss();

                var request = new GeolocationRequest(GeolocationAccuracy.Best, TimeSpan.FromSeconds(10));

                var location = await Geolocation.Default.GetLocationAsync(request, cts.Token);

                var position = MapSpan.FromCenterAndRadius(location, Distance.FromMiles(.5));

                _map?.MoveToRegion(position);
            }
            else
            {
                // A true result means the user chose Settings, which opens the app's system
                // settings page.
                var openSettings = await _alertService.ShowAlertAsync(
                    string.Empty,
                    AppResources.LocationPromptMessage + "\n\n" + AppResources.CompassLocationPromptLine2,
                    AppResources.Settings,
                    AppResources.Cancel);

                if (openSettings)
                    AppInfo.Current.ShowSettingsUI();
            }
        }
        catch (Exception ex)
        {
            // Any failure, including a location timeout, is written to the console and the map
            // stays where it was.
            Console.WriteLine(ex);
        }
        finally
        {
            if (cts != null && !cts.IsCancellationRequested)
                cts.Cancel();
        }
    }

    private async Task ChangeTabTitle(string tabTitle)
    {
        // Renames the first Shell content titled SignIn or Profile in any section; First throws if
        // no such tab exists.
        _shellHelper.GetShell().Items
            .SelectMany(section => section.Items)
            .Where(shellContent => shellContent.Title == AppResources.SignIn || shellContent.Title == AppResources.Profile)
            .First().Title = tabTitle;
    }

    public void SetMapSpan()
    {
        var systemLocation = new Microsoft.Maui.Devices.Sensors.Location(
            _selectedSystemManager.SystemSummary.Latitude,
            _selectedSystemManager.SystemSummary.Longitude);

        MapSpan position;

        // User coordinates are used only when both are non-zero; for example, UserLatitude 0 falls
        // back to the selected system's location.
        if (_selectedSystemManager.UserLongitude != 0 && _selectedSystemManager.UserLatitude != 0)
        {
            position = MapSpan.FromCenterAndRadius(
                new Microsoft.Maui.Devices.Sensors.Location(_selectedSystemManager.UserLatitude,
                                                _selectedSystemManager.UserLongitude),
                Distance.FromMiles(.5));
        }
        else
        {
            position = MapSpan.FromCenterAndRadius(systemLocation,
                               Distance.FromMiles(.5));
        }

        _map?.MoveToRegion(position);
        _map.IsShowingUser = true;
    }
}
