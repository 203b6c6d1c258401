/*
 * Lists the selected system's membership plans for the user to choose from, optionally limited to
 * casual plans, meaning those that are not memberships. A navigation query can set the casual-only
 * flag through ApplyQueryAttributes, and the flag is read later, when the page appears. On
 * appearing, the page fetches the plans, filters and sorts them by DisplayOrder, and fills the
 * registration manager's profile from the logged-in user if there is one. Choosing a plan stores
 * it on the registration manager, which the details page reads, and then navigates there.
 */
using VelraTra.API.Interfaces;
using VelraTra.Core.Models.Membership;
using VelraTra.Core.Services;
using VelraTra.ViewModels.Managers;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Environment = System.Environment;
using VelraTra.Models.User;
using VelraTra.Core.Models.Registration;

using System.ComponentModel.Design.Serialization;

namespace VelraTra.ViewModels
{
    public partial class PassOptionsViewModel : ViewModelBase, IApplyQueryParameters
    {
        #region Private Members

        private readonly INavigationProvider _navigationProvider;
        private readonly ISelectedSystemManager _selectedSystemManager;
        private readonly IRegistrationManager _registrationManager;
        private readonly IPortalRepository _portalRepository;
        private readonly IUserManager _userManager;
        
        [ObservableProperty]
        private IEnumerable<MembershipPlan> _passOptions;

        [ObservableProperty]
        private string _price;

        [ObservableProperty]
        private bool _isCasualPassesOnly = false;
        #endregion

        #region Public Properties
        public bool IsUserLoggedIn => _userManager?.LoggedInUser?.UserName != null;
        #endregion

        #region Constructors
        public PassOptionsViewModel(INavigationProvider navigationProvider, ISelectedSystemManager selectedSystemManager, IRegistrationManager registrationManager,
            IPortalRepository portalRepository, IUserManager userManager)
        {
            _navigationProvider = navigationProvider;
            _selectedSystemManager = selectedSystemManager;
            _registrationManager = registrationManager;
            _portalRepository = portalRepository;
            _userManager = userManager;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Only the "IsCasualPassesOnly" key is read, and its value is cast to bool, so a value of
        /// another type throws. A missing key leaves the flag at its current value, which is false
        /// by default.
        /// </summary>
        public void ApplyQueryAttributes(IDictionary<string, object> query)
        {
            Console.WriteLine($"EnteredQueryAttributes with value of: {query}");
            if (query.ContainsKey("IsCasualPassesOnly"))
            { 
                IsCasualPassesOnly = (bool)query["IsCasualPassesOnly"];
            }
        }
        #endregion

        #region Lifecycle Events
        /// <summary>
        /// Plans are fetched again each time the page appears; any failure is written to the
        /// console and leaves PassOptions as it was.
        /// </summary>
        public override async void OnAppearing()
        {
            try
            {
                var passOptions = await _portalRepository.GetMembershipPlans(_selectedSystemManager.SystemSummary.SystemId, _selectedSystemManager.SystemSummary.Tenant);    
                
                // PassOptions receives a deferred LINQ query, so the filter and sort run again
                // each time the list is enumerated.
                if (IsCasualPassesOnly)
                {
                    // Display only Casual Passes.
                    PassOptions = passOptions.Where(x => !x.IsMember).OrderBy(o => o.DisplayOrder);
                }
                else
                {
                    // Display both Casual and Membership Passes.
                    PassOptions = passOptions.OrderBy(o => o.DisplayOrder);
                }

                // The profile is rebuilt from the logged-in user on every appearance, mapping
                // Phone to PhoneNumber, with AcceptedEula reset to false.
                if (_userManager.LoggedInUser?.UserName != null)
                {
                    UserModel user = _userManager.LoggedInUser;
                    _registrationManager.ProfileInfo = new ProfileInfo
                    {
                        FirstName = user.FirstName,
                        LastName = user.LastName,
                        Email = user.Email,
                        PhoneNumber = user.Phone,
                        AcceptedEula = false
                    }; 
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"Error getting Membership Plans.\n{e}");
            }
        }       
        
        #endregion

        #region Commands
        [RelayCommand]
        private async Task PassOptionSelected(MembershipPlan pass)
        {
            // Ignores a null argument instead of navigating.
            if (pass is null) return;

            // Stored before navigating because the details page reads the plan from the
            // registration manager when it appears, not from a navigation parameter.
            _registrationManager.Pass = pass;
            await _navigationProvider.GoToAsync("/PassDetailsPage");
        }
        #endregion
    }
}
