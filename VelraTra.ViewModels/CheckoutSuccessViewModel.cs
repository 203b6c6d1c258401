/*
 * Backs the screen shown after a successful checkout. Navigation query attributes supply the
 * checkout details and whether more bikes can be unlocked, and the dock number and station type
 * are derived from those details. It listens to the shared selected-system manager so that the
 * purchase flag and the navigate command are refreshed whenever the selected system changes.
 */
using System.ComponentModel;
using System.Windows.Input;
using Componentizer;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using VelraTra.Core;
using VelraTra.Core.Models.Checkout;
using VelraTra.Core.Services;
using VelraTra.ViewModels.Managers;


#nullable enable
namespace VelraTra.ViewModels
{
    public partial class CheckoutSuccessViewModel : ViewModelBase, IComponentQueryAttributable
    {
        #region Private Variables
        private readonly IComponentNavigation _componentNavigation;
        private readonly ISelectedSystemManager _selectedSystemManager;
        private readonly INavigationProvider _navigationProvider;
        #endregion Private Variables

        #region Public Properties       
        [ObservableProperty]
        private CheckoutDetails? _checkoutDetails;
        [ObservableProperty]
        private CheckoutBikeResponse? _checkoutBikeResponse;
        [ObservableProperty]
        private string? _drawerTitle;
        [ObservableProperty]
        private int? _dockNumber;
        [ObservableProperty]
        private bool _isV3Station;
        private ICommand? _navigateCommand;
        /// <summary>
        /// Raises PropertyChanged only when a different instance is assigned. Each
        /// BuildNavigateCommand call assigns a new instance, so bindings always refresh.
        /// </summary>
        public ICommand NavigateCommand
        {
            get
            {
                return _navigateCommand;
            }
            set
            {
                if (_navigateCommand != value)
                {
                    _navigateCommand = value;
                    OnPropertyChanged(nameof(NavigateCommand));
                }
            }
        }

        [ObservableProperty]
        bool _additionalBikeUnlockAvailable;
        #endregion Public Properties

        #region Constructor
        public CheckoutSuccessViewModel(
            IComponentNavigation componentNavigation,
            ISelectedSystemManager selectedSystemManager, INavigationProvider navigationProvider)
        {
            _componentNavigation = componentNavigation;
            _selectedSystemManager = selectedSystemManager;

            // Lets this view model rebuild its command and re-announce InAppPurchasesSupported
            // when the selected system changes.
            _selectedSystemManager.PropertyChanged += _selectedSystemManager_PropertyChanged;
            _navigationProvider = navigationProvider;
            BuildNavigateCommand();
        }

        #endregion Constructor

        #region Interface Implementation
        public void ApplyQueryAttributes(IDictionary<string, object> query)
        {
            // The as cast yields null when the value is not a CheckoutDetails. When the key is
            // absent, the earlier details are kept.
            if (query.ContainsKey("CheckoutDetails"))
            {
                CheckoutDetails = query["CheckoutDetails"] as CheckoutDetails;
            }

            if (query.ContainsKey("CanUnlockMultipleBikes"))
            {
                var unlockAdditionalBikes = query["CanUnlockMultipleBikes"] as UnlockAdditionalBikesModel;
                AdditionalBikeUnlockAvailable = unlockAdditionalBikes!.CanUnlockAdditionalBikes;
            }

            // Derived after both keys are read, so these follow the current CheckoutDetails. With
            // no details, DockNumber becomes null and IsV3Station false.
            DockNumber = CheckoutDetails?.DockNumber;
            IsV3Station = CheckoutDetails?.IsV3Station ?? false;
        }
        #endregion Interface Implementation
        
        #region Public Properties

        /// <summary>
        /// A null StripeEnabled counts as false.
        /// </summary>
        public bool InAppPurchasesSupported => _selectedSystemManager.SelectedSystem.StripeEnabled.GetValueOrDefault();
        #endregion Public Properties
        #region Private Methods
        /// <summary>
        /// Only a change of SelectedSystem is handled; any other property name is ignored.
        /// </summary>
        private void _selectedSystemManager_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedSystem":
                    OnPropertyChanged(nameof(InAppPurchasesSupported));
                    BuildNavigateCommand();
                    break;
            }
        }
        #endregion Private Methods

        #region Public Methods
        /// <summary>
        /// The command pops the navigation stack back to the root of the checkout drawer component,
        /// passing true to the navigation call.
        /// </summary>
        public void BuildNavigateCommand()
        {
            NavigateCommand = new RelayCommand(async () =>
            {
                await _componentNavigation.NavigatePopToRootAsync(NavigationConstants.CheckoutDrawerComponent, true);
            });

        }
        #endregion Public Methods
    }
}
