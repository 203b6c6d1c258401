/*
 * Walks riders through accepting the end-user agreement, one rider per visit to the same page,
 * before the purchase review. The constructor seeds the registration profile from a logged-in
 * user, and the view model then works on the value returned by Clone, writing it back to the
 * registration manager only once the last agreement is accepted. Navigation supplies the rider
 * index, the list of riders who have agreed and the rider count. Each agreement adds a rider,
 * raises the index, and either reopens the agreement page with the new values or goes to review.
 * The agreement text loads on appearing and gates the Agree command.
 */
using VelraTra.API.Interfaces;
using VelraTra.Core;
using VelraTra.Core.Models.Registration;
using VelraTra.Core.Services;
using VelraTra.ViewModels.Managers;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace VelraTra.ViewModels;

public partial class RiderAgreementViewModel : ViewModelBase, IApplyQueryParameters
{
    readonly INavigationProvider _navigationProvider;
    readonly ISelectedSystemManager _selectedSystemManager;
    readonly IRegistrationManager _registrationManager;
    readonly IUserManager _userManager;
    readonly IPortalRepository _portalRepository;
    readonly IAlertService _alertService;
    readonly IAppResourceService _appResourceService;

    [ObservableProperty]
    ProfileInfo _profileInfo;
    [ObservableProperty]
    string _eula;
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(AgreeCommand))]
    bool _eulaLoaded;
    [ObservableProperty]
    bool _hasScrolledToBottom;
    [ObservableProperty]
    string _riderHeaderName;
    [ObservableProperty]
    string _additionalRiderFirstName;
    [ObservableProperty]
    string _additionalRiderLastName;

    [ObservableProperty]
    int _additionalRidersCount = 0;
    [ObservableProperty]
    int _currentRiderIndex = 0;

    [ObservableProperty]
    List<MobileRegistrationAdditionalRiderModel> _additionalRiders = [];

    /// <summary>
    /// Reused across validations and cleared at the start of each one.
    /// </summary>
    List<string> _errors = [];

    /// <summary>
    /// Hyphens and apostrophes are rejected in rider first and last names.
    /// </summary>
    static readonly char[] InvalidCharacters = ['-', '\''];

    public RiderAgreementViewModel(
        INavigationProvider navigationProvider,
        ISelectedSystemManager selectedSystemManager,
        IRegistrationManager registrationManager,
        IUserManager userManager,
        IPortalRepository portalRepository,
        IAlertService alertService,
        IAppResourceService appResourceService
    )
    {
        _navigationProvider = navigationProvider;
        _selectedSystemManager = selectedSystemManager;
        _registrationManager = registrationManager;
        _portalRepository = portalRepository;
        _userManager = userManager;
        // A logged-in user's details replace whatever the registration profile held before the
        // copy below is taken.
        if (_userManager.LoggedInUser?.UserName != null)
        {
            var user = _userManager.LoggedInUser;

            _registrationManager.ProfileInfo = new()
            {
                FirstName = user.FirstName,
                LastName = user.LastName,
                Email = user.Email,
                PhoneNumber = user.Phone
            };
        }
        ProfileInfo = _registrationManager.ProfileInfo.Clone();
        _alertService = alertService;
        _appResourceService = appResourceService;
    }

    public void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        if (query.ContainsKey("CurrentRiderIndex"))
        {
            CurrentRiderIndex = (int)query["CurrentRiderIndex"];
        }

        if (query.ContainsKey("AdditionalRiders"))
        {
            AdditionalRiders = query["AdditionalRiders"] as List<MobileRegistrationAdditionalRiderModel>;
        }

        if (query.ContainsKey("AdditionalRidersCount"))
        {
            AdditionalRidersCount = (int)query["AdditionalRidersCount"];
        }

        // The index is zero-based, so index 0 is shown as rider 1 through the resource format
        // string.
        RiderHeaderName = string.Format(_appResourceService.GetAppResourceValue("RiderNumber"), CurrentRiderIndex + 1);
    }

    public override async void OnAppearing()
    {
        // OnAppearing is async void, so this catch keeps load failures from escaping; a failure is
        // only written to the console.
        try
        {
            // The locale is fixed, whatever the device language.
            var eulaModel = await _portalRepository.GetEula(_selectedSystemManager.SystemId, _selectedSystemManager.Tenant, "en-us");
            Eula = eulaModel?.EulaText;
            EulaLoaded = !string.IsNullOrWhiteSpace(Eula);
            // Only the first rider gets names prefilled, from the logged-in user or else from the
            // registration profile; later riders start with whatever these properties already
            // hold.
            if (CurrentRiderIndex == 0)
            {
                if (_userManager.LoggedInUser?.UserName != null)
                {
                    AdditionalRiderFirstName = _userManager.LoggedInUser.FirstName;
                    AdditionalRiderLastName = _userManager.LoggedInUser.LastName;
                }
                else
                {
                    AdditionalRiderFirstName = ProfileInfo.FirstName ?? string.Empty;
                    AdditionalRiderLastName = ProfileInfo.LastName ?? string.Empty;
                }
            }
        }
        catch (Exception e) { Console.WriteLine($"Error getting Eula.\n{e}"); }
    }

    [RelayCommand(CanExecute = nameof(EulaLoaded))]
    async Task AgreeAsync()
    {
        if (!await Validate())
        {
            return;
        }

        // With a count of 0 no names are checked, and the profile is accepted and sent to review
        // straight away.
        if (AdditionalRidersCount > 0)
        {
            // Riders are matched by the joined "First Last" name, so a name already in the list is
            // not added twice.
            if (!AdditionalRiders.Exists(x => x.AdditionalRiderName == AdditionalRiderFirstName + " " + AdditionalRiderLastName))
            {
                AdditionalRiders.Add(new() { AdditionalRiderName = AdditionalRiderFirstName + " " + AdditionalRiderLastName, EulaTimestamp = DateTime.UtcNow });
            }

            // Example with a count of 2: index 0 becomes 1, which is below 2, so the page reopens
            // for the second rider; there index 1 becomes 2 and the flow goes to review.
            ++CurrentRiderIndex;
            if (CurrentRiderIndex >= AdditionalRidersCount)
            {
                ProfileInfo.AcceptedEula = true;
                _registrationManager.ProfileInfo = ProfileInfo;

                var data = new Dictionary<string, object>
                {
                    { "AdditionalRidersCount", AdditionalRidersCount },
                    { "AdditionalRiders", AdditionalRiders }
                };

                await _navigationProvider.GoToAsync("/ReviewPurchasePage", true, data);
            }
            else
            {
                // The same list object is passed on, so the next rider's visit keeps adding to it.
                var data = new Dictionary<string, object>
                {
                    { "CurrentRiderIndex", CurrentRiderIndex },
                    { "AdditionalRiders", AdditionalRiders },
                    { "AdditionalRidersCount", AdditionalRidersCount }
                };

                await _navigationProvider.GoToAsync("/RiderAgreementPage", true, data);
            }
        }
        else
        {
            ProfileInfo.AcceptedEula = true;
            _registrationManager.ProfileInfo = ProfileInfo;

            await _navigationProvider.GoToAsync("/ReviewPurchasePage", true, null);
        }
    }

    async Task<bool> Validate()
    {
        _errors.Clear();
        // Names are checked only when there are riders to record; each name yields at most one
        // message, and an empty name takes precedence over invalid characters.
        if (AdditionalRidersCount > 0)
        {
            //have FirstName and they are valid
            if (string.IsNullOrEmpty(AdditionalRiderFirstName))
            {
                _errors.Add(_appResourceService.GetAppResourceValue("FirstNameValidation1"));
            }
            else if (AdditionalRiderFirstName.Any(x => InvalidCharacters.Contains(x)))
            {
                _errors.Add(_appResourceService.GetAppResourceValue("FirstNameValidation2"));
            }
            //have LastName and they are valid
            if (string.IsNullOrEmpty(AdditionalRiderLastName))
            {
                _errors.Add(_appResourceService.GetAppResourceValue("LastNameValidation1"));
            }
            else if (AdditionalRiderLastName.Any(x => InvalidCharacters.Contains(x)))
            {
                _errors.Add(_appResourceService.GetAppResourceValue("LastNameValidation2"));
            }
        }

        if (_errors.Any())
        {
            // Two errors A and B become "\n• A\n\n• B": one bullet per error, separated by blank
            // lines.
            await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ErrorTitle"), "\n• " + string.Join("\n\n• ", _errors), "OK");
            return false;
        }

        return true;
    }
}
