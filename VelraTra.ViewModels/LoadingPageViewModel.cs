using VelraTra.API.Interfaces;
using VelraTra.Core.Services;
using VelraTra.Models.User;
using VelraTra.ViewModels.Managers;
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel;

namespace VelraTra.ViewModels
{
    public partial class LoadingPageViewModel : ViewModelBase
    {
        #region Private fields
        private readonly ISelectedSystemManager _selectedSystemManager;
        private readonly INavigationProvider _navigationProvider;
        private readonly IUserManager _userManager;
        #endregion

        #region Observable fields
        [ObservableProperty]
        private bool _isLoading = true;

        [ObservableProperty]
        private bool _isSwitchingLocations = false;
        #endregion

        public LoadingPageViewModel(ISelectedSystemManager selectedSystemManager,
                                    INavigationProvider navigationProvider,
                                    IUserManager userManager)
        {
            _selectedSystemManager = selectedSystemManager;
            _navigationProvider = navigationProvider;
            _userManager = userManager;
            _selectedSystemManager.PropertyChanged += _selectedSystemManager_PropertyChanged;
        }

        /// <summary>
        /// This is async void, so exceptions here are not seen by any caller. The load-and-navigate
        /// sequence starts when IsFetchingData turns false.
        /// </summary>
        private async void _selectedSystemManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsSwitchingLocations":
                    // if switching locations, don't wait for _selectedSystemManager to finish fetching
                    if (_selectedSystemManager.IsSwitchingLocations)
                    {
                        IsSwitchingLocations = true;
                    }
                    else
                    {
                        IsSwitchingLocations = false; // make sure to turn this boolean off again in the event the app has to re-load in system A instead of system B
                    }
                    break;
                case "IsFetchingData":
                    // this step turns Loading page on and off when fetching system data, only while the application is loading. 
                    if (!_selectedSystemManager.IsFetchingData && (IsLoading || IsSwitchingLocations))
                    {
                        // While switching locations, loading user data is skipped and the app goes
                        // straight to the map.
                        if (!IsSwitchingLocations)
                            await GetUserDataForLoggedInUser();

                        // Runs when fetching ends during loading or a location switch, sending the app
                        // to the map tab.
                        NavigateToMapPage();
                    }
                    break;
            }
        }

        /// <summary>
        /// This is fire-and-forget, so the caller does not wait for navigation to finish. The
        /// switching flag is cleared only after the map tab has been reached.
        /// </summary>
        private async void NavigateToMapPage()
        {
            await _navigationProvider.GoToAsync("///MapTab", animate: true);
            _selectedSystemManager.IsSwitchingLocations = false; // make sure to turn this boolean off again in the event the app has to re-load in system A instead of system B
        }

        #region Public methods
        public async Task FetchDataOnLoad()
        {
            await _selectedSystemManager.SetProgramInformationWithUserPreferences();
        }

        /// <summary>
        /// Returns false both when no user name is loaded and when loading throws. IsLoading
        /// becomes false only when no exception is thrown.
        /// </summary>
        public async Task<bool> GetUserDataForLoggedInUser()
        {
            try
            {
                await _userManager.GetUserDataForLoggedInUser();
                var hasUser = _userManager?.LoggedInUser?.UserName != null;
                if (hasUser)
                {
                    IsLoading = false;
                }
                else
                {
                    IsLoading = false;
                }
                return hasUser;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error caught in LoadingPageViewModel, method: {nameof(GetUserDataForLoggedInUser)}. Message: {ex.Message} Tenant: {_selectedSystemManager.SystemSummary.Tenant}");
                return false;
            }
        }
        #endregion
    }
}
