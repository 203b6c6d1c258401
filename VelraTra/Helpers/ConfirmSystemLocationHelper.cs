/*
 * Offers the user a switch between their logged-in system, the system nearest them and the one on
 * screen, then performs the chosen switch. SwapProgramsPrompt drives it all. It gets the location,
 * refreshes the location-based id in Preferences, and loads the three systems into fields through
 * GetAllSystemsInfoForUser. It then compares their ids to choose an alert and a target. A switch
 * goes through the selected-system manager and ends with a forced station reload on the map view
 * model, whose IsLoading flag covers the work.
 */
using VelraTra.API.Interfaces;
using VelraTra.Core.Models.System;
using VelraTra.Core.Services;
using VelraTra.ViewModels;
using VelraTra.ViewModels.Managers;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Controls;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using Microsoft.Maui.Maps;
using VelraTra.Resources.Translations;

namespace VelraTra.Helpers;
public class ConfirmSystemLocationHelper
{
    private readonly ISelectedSystemManager _selectedSystemManager;
    private readonly IUserManager _userManager;
    private readonly IAlertService _alertService;
    private readonly IPortalRepository _portalRepository;
    private readonly MapViewModel _mapViewModel;
    /// <summary>
    /// Created on the first SwapProgramsPrompt call and reused after that; GetAllSystemsInfoForUser
    /// reads its token, so it must exist before that method runs.
    /// </summary>
    private CancellationTokenSource _cancelTokenSource;
    private string _loggedInSystemId;
    private SystemModel _loggedInSystem;
    private SystemModel _selectedSystem;
    private string _locationSystemId;
    private SystemModel _locationSystem;
    private Location _userLocation;
    /// <summary>
    /// True only while ShowLocationCheckAlert awaits the alert, so a second SwapProgramsPrompt in
    /// that time returns at once instead of stacking another prompt.
    /// </summary>
    private bool _isLocationPromptVisible;
    
    public ConfirmSystemLocationHelper(ISelectedSystemManager selectedSystemManager,
        IUserManager userManager,
        IAlertService alertService,
        IPortalRepository portalRepository, MapViewModel mapViewModel)
    {
        _selectedSystemManager = selectedSystemManager;
        _userManager = userManager;
        _alertService = alertService;
        _portalRepository = portalRepository;
        _mapViewModel = mapViewModel;
    }

    public async Task SwapProgramsPrompt()
    {
        try
        { 
            if (_isLocationPromptVisible)
                return;
            
            if (_cancelTokenSource is null)
            {
                _cancelTokenSource = new CancellationTokenSource();
            }

            // Returns null without permission or on failure and may show its own settings alert; a
            // null result skips the refresh of the location-based id below.
            _userLocation = await new LocationHelper().GetUserCurrentLocationAsync();
            bool isUserLoggedIn = await IsUserLoggedIn();
            if (_userLocation is not null)
                await _selectedSystemManager.TrySetLocationSystemId(_cancelTokenSource.Token);
            await GetAllSystemsInfoForUser();
            

            if (isUserLoggedIn)
            {
                // An empty name on the loaded location system counts as no location system, so
                // only the logged-in and on-screen systems are compared.
                if (string.IsNullOrEmpty(_locationSystem.Name))
                {
                    if (_loggedInSystemId != _selectedSystem.SystemId)
                    {
                        if (!await ShowLocationCheckAlert(_loggedInSystem.Name, _selectedSystem.Name))
                            return;
                        _mapViewModel.IsLoading = true;
                        await _selectedSystemManager.SelectSystem(_loggedInSystemId, true);
                    }
                }
                else
                {
                    // All three ids differ, e.g. logged-in A, nearby B, on screen C: the prompt
                    // offers B against C, and accepting selects by location.
                    if (_loggedInSystemId != _locationSystemId && _loggedInSystemId != _selectedSystem.SystemId && _locationSystemId != _selectedSystem.SystemId)
                    {
                        if (!await ShowLocationCheckAlert(_locationSystem.Name, _selectedSystem.Name))
                            return;
                        _mapViewModel.IsLoading = true;
                        await CheckAndSelectLocationBasedSystem(_locationSystemId, _userLocation);
                    }
                    else if (_loggedInSystemId != _locationSystem.SystemId)
                    {
                        // Reached when the logged-in and nearby systems differ but one of them is
                        // on screen, e.g. A on screen and B nearby; each answer returns early when
                        // its system is already shown and otherwise switches to it.
                        if (await ShowLocationCheckAlert(_loggedInSystem.Name, _locationSystem.Name))
                        {
                            if (_selectedSystem.SystemId == _loggedInSystemId)
                                return;
                            _mapViewModel.IsLoading = true;
                            await _selectedSystemManager.SelectSystem(_loggedInSystemId, true);
                        }
                        else
                        {
                            if (_selectedSystem.SystemId == _locationSystemId)
                                return;
                            _mapViewModel.IsLoading = true;
                            await CheckAndSelectLocationBasedSystem(_locationSystemId, _userLocation);
                        }
                    }
                    else if (_loggedInSystemId != _selectedSystem.SystemId)
                    {
                        // Here the logged-in and nearby ids match but another system is on screen;
                        // accepting switches through the location path.
                        if (!await ShowLocationCheckAlert(_loggedInSystem.Name, _selectedSystem.Name))
                            return;
                        _mapViewModel.IsLoading = true;
                        await CheckAndSelectLocationBasedSystem(_locationSystemId, _userLocation);
                    }
                    else
                    {
                        return;
                    }
                }
            }
            else
            {
                // Without a login only the nearby system is offered, and with no stored location
                // id there is nothing to offer.
                if (string.IsNullOrEmpty(_locationSystemId))
                    return;

                if (_selectedSystem.SystemId != _locationSystemId)
                {
                    // As in every call here, true picks the first name's system, in this case the
                    // one already on screen, so only false leads to a switch.
                    if (await ShowLocationCheckAlert(_selectedSystem.Name, _locationSystem.Name))
                        return;
                    _mapViewModel.IsLoading = true;
                    await CheckAndSelectLocationBasedSystem(_locationSystemId, _userLocation);
                }
                else
                {
                    return;
                }
            }
            // Reached after a switch, and also when there is no location system and the logged-in
            // one is already shown; stations reload with a forced refresh before IsLoading clears.
            await _mapViewModel.GetProgramStations(true);
            _mapViewModel.IsLoading = false;
        }
        catch (Exception e)
        {
            // Any exception from the loads, the alert or the switch ends here, clearing IsLoading
            // so the map does not stay in its loading state.
            _mapViewModel.IsLoading = false;
            Console.WriteLine(e.Message);
        }
    }

    /// <summary>
    /// Prefers the user's coordinates, choosing the closest system. It falls back to the stored id
    /// when there is no location or either coordinate is exactly 0.
    /// </summary>
    private async Task CheckAndSelectLocationBasedSystem(string locationSystemId, Location userLocation)
    {
        if (userLocation is null || userLocation.Longitude == 0 || userLocation.Latitude == 0)
        {
            await _selectedSystemManager.SelectSystem(locationSystemId, true);
        }
        else
        {
            await _selectedSystemManager.SelectSystem(userLocation.Latitude, userLocation.Longitude, true);
        }
    }

    private async Task<bool> ShowLocationCheckAlert(string systemAName, string systemBName)
    {
        _isLocationPromptVisible = true;
        var response = await _alertService.ShowAlertAsync(AppResources.LocationCheck,
            AppResources.LocationCheckPromptMessage + " \n\n " + AppResources.LocationCheckPromptMessageLine2, systemAName, systemBName);
        _isLocationPromptVisible = false;
        return response;
    }
    /// <summary>
    /// Loads the user data first, then treats a non-null user name as logged in; any exception is
    /// written to the console and counts as logged out.
    /// </summary>
    private async Task<bool> IsUserLoggedIn()
    {
        try { 
            bool isUserLoggedIn = false;
            await _userManager.GetUserDataForLoggedInUser();
            if (_userManager?.LoggedInUser?.UserName is not null)
                isUserLoggedIn = true;
            return isUserLoggedIn;
        }
        catch (Exception e)
        {
            Console.WriteLine($"Error in ConfirmSystemLocationHelper, method: {nameof(IsUserLoggedIn)}, message: {e.Message}, tenant: {_selectedSystemManager.SystemSummary.Tenant}");
            return false;
        }
    }
    /// <summary>
    /// Fills the id and model fields that SwapProgramsPrompt compares. Each id's tenant comes from
    /// the summary list and falls back to "den" when the id, even an empty one, is not listed. The
    /// on-screen system is read from the manager, not fetched.
    /// </summary>
    private async Task GetAllSystemsInfoForUser()
    {
        var systemSummaryList = await _portalRepository.GetSystemSummaries(_cancelTokenSource.Token);
        _loggedInSystemId = Preferences.Default.Get(AppPreferences.LoggedInSystemId, string.Empty);
        var tenant = systemSummaryList.FirstOrDefault(x => x.SystemId == _loggedInSystemId)?.Tenant ?? "den";

        _loggedInSystem = await _portalRepository.GetSystem(_loggedInSystemId, tenant, true, _cancelTokenSource.Token);
        _selectedSystem = _selectedSystemManager.SelectedSystem;

        _locationSystemId = Preferences.Default.Get(AppPreferences.UserLocationSystemSelectKey, string.Empty);
        tenant = systemSummaryList.FirstOrDefault(x => x.SystemId == _locationSystemId)?.Tenant ?? "den";
        _locationSystem = await _portalRepository.GetSystem(_locationSystemId, tenant, true, _cancelTokenSource.Token);
    }
}
