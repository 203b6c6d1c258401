/*
 * Shows one chosen pass and lets the user pick how many bikes to buy it for, keeping a running
 * total price. When the page appears it reads the pass held by the registration manager. It then
 * loads the selected system to get its bike limit and decides whether extra bikes are offered. The
 * increment and decrement commands keep the quantity between one and that limit, then refresh the
 * at-limit flag and the total. The next-page command chooses a route from the login state and the
 * kind of pass, passing the quantity along under "AdditionalRidersCount" to the agreement and
 * profile pages.
 */
using VelraTra.API.Interfaces;
using VelraTra.Core.Models.Membership;
using VelraTra.ViewModels.Managers;
using VelraTra.Core.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.ComponentModel;

namespace VelraTra.ViewModels
{
    public partial class PassDetailsViewModel : ViewModelBase
    {
        #region Private Members

        private readonly INavigationProvider _navigationProvider;
        private readonly IPortalRepository _portalRepository;
        private readonly ISelectedSystemManager _selectedSystemManager;
        private readonly IRegistrationManager _registrationManager;
        private readonly IUserManager _userManager;

        [ObservableProperty]
        private MembershipPlan _pass;

        [ObservableProperty]
        private decimal _totalPrice;

        [ObservableProperty]
        private int _maxBikes;

        [ObservableProperty]
        private bool _allowAdditionalBikes;

        [ObservableProperty]
        private bool _isMaxBikes;

        [ObservableProperty]
        private int _bikeQuantity;

        #endregion
        
        #region Public Properties
        /// <summary>
        /// True only when the manager, its logged-in user and that user's UserName are all
        /// non-null; any null along the chain yields false.
        /// </summary>
        public bool IsUserLoggedIn => _userManager?.LoggedInUser?.UserName != null;
        #endregion

        #region Constructors

        public PassDetailsViewModel(INavigationProvider navigationProvider, IPortalRepository portalRepository, ISelectedSystemManager selectedSystemManager, IRegistrationManager registrationManager, 
            IUserManager userManager)
        {
            _navigationProvider = navigationProvider;
            _portalRepository = portalRepository;
            _selectedSystemManager = selectedSystemManager;
            _registrationManager = registrationManager;
            _userManager = userManager;
            // Starts at one so the first total equals the pass price and the decrement floor of
            // one is already met.
            BikeQuantity = 1;
        }

        #endregion

        #region Lifecycle Events

        /// <summary>
        /// Any exception from the system lookup or the steps after it is caught and written to the
        /// console, leaving MaxBikes, AllowAdditionalBikes and TotalPrice at their earlier values.
        /// </summary>
        public override async void OnAppearing()
        {
            // Set before the await so the plan is available to the page while the system is still
            // loading.
            Pass = _registrationManager.Pass;
            try
            {
                var system = await _portalRepository.GetSystem(_selectedSystemManager.SystemSummary.SystemId, _selectedSystemManager.SystemSummary.Tenant);

                MaxBikes = system.MaxBikeLimit;
                // Extra bikes are offered only for a non-member pass that allows several bikes, in
                // a system whose limit is above one; for example, a limit of 1 hides the option
                // whatever the pass allows.
                AllowAdditionalBikes = _registrationManager.Pass.AllowMultipleBikes && !_registrationManager.Pass.IsMember && system.MaxBikeLimit > 1;
                TotalPrice = CalculatePrice();
            }
            catch (Exception e)
            {
                Console.WriteLine($"Error getting System on PassDetailsPage.\n{e}");
            }
        }
        #endregion

        #region Commands
        [RelayCommand]
        private void IncrementBikes()
        {
            // Capped at the system limit; for example, with a limit of 3, a quantity of 3 stays 3.
            BikeQuantity = Math.Min(BikeQuantity + 1, MaxBikes);
            IsMaxBikes = IsBikeQuantityAtMax();
            TotalPrice = CalculatePrice();
        }

        [RelayCommand]
        private void DecrementBikes()
        {
            // Floor of one, so a quantity of 1 stays 1 and never reaches zero.
            BikeQuantity = Math.Max(BikeQuantity - 1, 1);
            IsMaxBikes = IsBikeQuantityAtMax();
            TotalPrice = CalculatePrice();
        }

        [RelayCommand]
        private async Task NavigateToCreateAccountAsync()
        {
            await _navigationProvider.GoToAsync("/CreateProfilePage");
        }
        
        [RelayCommand]
        private async Task NavigateToNextPageAsync()
        {
            // This dictionary is passed only on the agreement and profile routes; the
            // purchase-review route is called without parameters.
            var data = new Dictionary<string, object>
            {
                { "AdditionalRidersCount", BikeQuantity }
            };
            
            if (IsUserLoggedIn)
            {
                // Membership passes skip the rider agreement and go straight to purchase review,
                // after the profile's EULA acceptance is reset to false.
                if (Pass.IsMember)
                {
                    if (_registrationManager.ProfileInfo != null)
                    {
                        _registrationManager.ProfileInfo.AcceptedEula = false;
                    } 
                    await _navigationProvider.GoToAsync("/ReviewPurchasePage");
                }
                else
                {
                    await _navigationProvider.GoToAsync("/RiderAgreementPage", true, data);
                }
            }
            else
            {
                // A user who is not logged in goes to profile creation first, whatever kind of
                // pass was chosen.
                await _navigationProvider.GoToAsync("/CreateProfilePage", true, data);
            }
        }
        #endregion
        
        #region Event Handlers
        private void _userManager_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(_userManager.LoggedInUser):
                    OnPropertyChanged(nameof(IsUserLoggedIn));
                    break;
            }
        }
        #endregion

        #region Private Methods

        private bool IsBikeQuantityAtMax()
        {
            // Uses >= so a quantity equal to the limit counts as at max; for example, 2 of 2 gives
            // true.
            return BikeQuantity >= MaxBikes;
        }

        private decimal CalculatePrice()
        {
            // Unit price times quantity; for example, a price of 12.50 for 3 bikes gives 37.50.
            return Pass.Price * BikeQuantity;
        }
        #endregion
    }
}
