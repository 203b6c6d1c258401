/*
 * Drives the side menu: it builds the items, turns a tapped title into navigation, and on Android
 * removes itself after a location or station is chosen elsewhere. A single shared instance is
 * created lazily through the IoC container so the messenger is injected. The item set is chosen
 * once, in the constructor, from the payment and location settings. Map and AllLocations are not
 * navigated here; they raise events on the shared instance, while the other titles open their view
 * models directly.
 */
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using VelraTra.Classes;
using VelraTra.Classes.Messages;
using VelraTra.Models;
using VelraTra.Profile;
using VelraTra.ViewModels.Locations;
using VelraTra.ViewModels.Profile;
using VelraTra.ViewModels.Stations;
using Skyline.Classic.Classes;

namespace VelraTra.ViewModels
{
    public class MenuNavigationViewModel : BaseViewModel
    {
        IMvxMessenger _messenger;
        /// <summary>
        /// Subscription tokens are held in fields because the MvvmCross messenger drops a
        /// subscription once its token is no longer referenced.
        /// </summary>
        MvxSubscriptionToken _token;
        MvxSubscriptionToken _stationToken;
        /// <summary>
        /// Set by the Android message handlers and read in OnResume. Once true, the menu closes the
        /// next time it resumes.
        /// </summary>
        bool _isPageMarkedForRemoval;

        /// <summary>
        /// Lazy builds the instance on the first read of Instance, and IocConstruct resolves the
        /// constructor's messenger from the container.
        /// </summary>
        static Lazy<MenuNavigationViewModel> _instance = new Lazy<MenuNavigationViewModel>(() => Mvx.IocConstruct<MenuNavigationViewModel>());

        public static MenuNavigationViewModel Instance => _instance.Value;

        public FastObservableCollection<MenuItem> MenuItems { get; set; }
        public event EventHandler OnViewLocationsSelected;
        public event EventHandler OnMenuMapSelected;

        public MenuNavigationViewModel(IMvxMessenger messenger) 
        {
            _messenger = messenger;

            // There are three item sets. Payment enabled gives six items including Rates.
            // Otherwise, a chosen location gives five without Rates, and no location gives only
            // Map and AllLocations. Settings changed later do not rebuild the list.
            if (!VellelorSettings.Instance.IsPaymentEnabled)
            {
                if (string.IsNullOrEmpty(VellelorAppContext.Instance.CurrentLocationName))
                    MenuItems = CreateMenuItemsLocationIsNotSelected();
                else
                    MenuItems = CreateMenuItemsLocationIsSelected();
            }
            else
            {
                MenuItems = new FastObservableCollection<MenuItem>
                {
                    new MenuItem
                    {
                        IconName = "menu_map",
                        Title = AppResources.GetLocalizedString("Map"),
                    },

                    new MenuItem
                    {
                        IconName = "menu_stations",
                        Title = AppResources.GetLocalizedString("Stations"),
                    },

                    new MenuItem
                    {
                        IconName = "menu_rates",
                        Title = AppResources.GetLocalizedString("Rates"),
                    },

                    new MenuItem
                    {
                        IconName = "menu_about",
                        Title = AppResources.GetLocalizedString("About"),
                    },

                    new MenuItem
                    {
                        IconName = "menu_locations",
                        Title = AppResources.GetLocalizedString("AllLocations"),
                    },

                    new MenuItem
                    {
                        IconName = "menu_support",
                        Title = AppResources.GetLocalizedString("Support"),
                    },
                };
            }
        }

        /// <summary>
        /// The menu for a chosen location when payment is disabled: the payment-enabled set minus
        /// Rates, in the same order.
        /// </summary>
        FastObservableCollection<MenuItem> CreateMenuItemsLocationIsSelected() =>
            new FastObservableCollection<MenuItem>
                {
                    new MenuItem
                    {
                        IconName = "menu_map",
                        Title = AppResources.GetLocalizedString("Map"),
                    },

                    new MenuItem
                    {
                        IconName = "menu_stations",
                        Title = AppResources.GetLocalizedString("Stations"),
                    },

                    new MenuItem
                    {
                        IconName= "menu_about",
                        Title = AppResources.GetLocalizedString("About"),
                    },

                    new MenuItem
                    {
                        IconName = "menu_locations",
                        Title = AppResources.GetLocalizedString("AllLocations"),
                    },

                    new MenuItem
                    {
                        IconName = "menu_support",
                        Title = AppResources.GetLocalizedString("Support"),
                    },
                };

        /// <summary>
        /// The minimal menu before any location is chosen: the map and the location list only.
        /// </summary>
        FastObservableCollection<MenuItem> CreateMenuItemsLocationIsNotSelected() =>
            new FastObservableCollection<MenuItem>
                {
                    new MenuItem
                    {
                        IconName = "menu_map",
                        Title = AppResources.GetLocalizedString("Map"),
                    },

                    new MenuItem
                    {
                        IconName = "menu_locations",
                        Title = AppResources.GetLocalizedString("AllLocations"),
                    },
                };



        /// <summary>
        /// Closes here rather than in the message handlers, so removal waits until this view model
        /// resumes.
        /// </summary>
        public override void OnResume()
        {
            if (_isPageMarkedForRemoval)
                Close(this);
        }

        /// <summary>
        /// Only Android subscribes, so _isPageMarkedForRemoval stays false on other platforms and
        /// OnResume never closes the menu there.
        /// </summary>
        public override void OnLoadMessages()
        {
            if (VellelorAppContext.Instance.Platform == Platform.Android)
            {
                _token = _messenger.Subscribe<LocationListItemSelectedMessage>(message => _isPageMarkedForRemoval = true);
                _stationToken = _messenger.Subscribe<StationSelectedMessage>(stationMessage => _isPageMarkedForRemoval = true);
            }
        }

        public IMvxCommand MenuOptionSelectedCommand
        {
            get
            {
                // Titles are matched against freshly resolved localized strings, so the parameter
                // must be an item's Title exactly. An unmatched string does nothing.
                return new MvxCommand<string>(s =>
                {
                    if (s == AppResources.GetLocalizedString("Map"))
                    {
                        // On Android the menu closes itself before the event fires; other
                        // platforms only raise the event.
                        if (VellelorAppContext.Instance.Platform == Platform.Android)
                        {
                            Close(this);
                        }
                        
                        // Raised on the shared Instance, not on this, so handlers attached to the
                        // singleton fire even when the command belongs to another instance.
                        Instance.OnMenuMapSelected?.Invoke(this, null);
                    }

                    else if (s == AppResources.GetLocalizedString("Stations"))
                        ShowViewModel<StationListViewModel>();

                    else if (s == AppResources.GetLocalizedString("Rates"))
                        ShowViewModel<MembershipPlanViewModel>(new MembershipRegistrationBundle { RegistrationType = RegistrationType.None });

                    else if (s == AppResources.GetLocalizedString("About"))
                        ShowViewModel<AboutMenuViewModel>();

                    else if (s == AppResources.GetLocalizedString("AllLocations"))
                    {
                        if (VellelorAppContext.Instance.Platform == Platform.Android)
                        {
                            Close(this);
                        }

                        // Follows the same pattern as Map: close on Android only, then raise the
                        // shared instance's OnViewLocationsSelected.
                        Instance.OnViewLocationsSelected.Invoke(this, null);
                    }
                        

                    else if (s == AppResources.GetLocalizedString("Support"))
                        ShowViewModel<SupportViewModel>();
                });
            }
        }

        public IMvxCommand GoToLocationListCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    ShowViewModel<LocationListViewModel>();
                });
            }
        }

        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    Close(this);
                });
            }
        }
    }
}
