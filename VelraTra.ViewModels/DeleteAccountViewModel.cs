/*
 * Lets the user delete their account for the selected system and shows that system's contact
 * details. BuildViewModel loads the system by the summary's id and tenant and maps its email, FAQ
 * link and phone into SelectedSystemContactInfo. DeleteUserAccount asks the portal repository to
 * delete the account. On success it clears the access tokens and then removes the user locally.
 * Every failure, including an exception, ends in an alert instead of propagating.
 */
using System;
using System.Threading.Tasks;
using VelraTra.API;
using VelraTra.API.Interfaces;
using VelraTra.Core;
using VelraTra.Core.Models;
using VelraTra.Core.Models.System;
using VelraTra.Core.Services;
using VelraTra.ViewModels.Managers;

namespace VelraTra.ViewModels;

public class DeleteAccountViewModel : ViewModelBase
{
	private readonly IAppResourceService _appResourceService;
	ISelectedSystemManager _selectedSystemManager { get; set; }
    public ISelectedSystemManager SelectedSystemManager { get => _selectedSystemManager; }


	IPortalRepository _portalRepository { get; set; }

	IAlertService _alertService { get; set; }

    MapViewModel _mapViewModel { get; set; }
    INavigationProvider _navigationProvider { get; set; }
	IUserManager _userManager { get; set; }
	IAccessTokenProvider _accessTokenProvider { get; set; }


	SystemContactInfo _selectedSystemContactInfo;

	public SystemContactInfo SelectedSystemContactInfo {

		get
		{
			return _selectedSystemContactInfo;
		}
		set
		{
			// SystemContactInfo does not override equality, so this compares references; any new
			// instance raises the change, even with identical values.
			if (this._selectedSystemContactInfo != value)
			{
				this._selectedSystemContactInfo = value;
				OnPropertyChanged(nameof(SelectedSystemContactInfo));
			}
		}
	}

	public DeleteAccountViewModel(
        ISelectedSystemManager selectedSystemManager, 
        IPortalRepository portalRepository, 
        IAlertService alertService, 
        MapViewModel mapViewModel, 
        INavigationProvider navigationProvider, 
        IUserManager userManager, 
        IAccessTokenProvider accessTokenProvider,
        IAppResourceService appResourceService)
	{
		_selectedSystemManager = selectedSystemManager;
		_portalRepository = portalRepository;
		_alertService = alertService;
        _mapViewModel = mapViewModel;
        _navigationProvider = navigationProvider;
        _userManager = userManager;
		_accessTokenProvider = accessTokenProvider;
        _appResourceService = appResourceService;
    }

	public async Task BuildViewModel()
		{
        // SystemSummary must be set before this runs, since its members are read without a check.
        var systemInfo = await this._portalRepository.GetSystem(_selectedSystemManager.SystemSummary.SystemId, _selectedSystemManager.SystemSummary.Tenant);
		// The website entry is filled from the system's FaqUrl.
		SelectedSystemContactInfo = new SystemContactInfo
		{
			SystemEmail = systemInfo.Email,
			SystemWebsite = systemInfo.FaqUrl,
			SystemPhoneNumber = systemInfo.PhoneNumber
		};
	}

	public async Task DeleteUserAccount()
	{

		try 
        { 
            var response = await _portalRepository.DeleteUserAccount(_selectedSystemManager.Tenant);

            if (response == null)
            {
                // Thrown so the catch below turns a null response into the try-later alert.
                throw new Exception("Error in DeleteUserAccount in DeleteAccountViewModel, response is null.");
            }

            // A null DeleteError means success. Access tokens are cleared before the user manager
            // deletes the local account.
            if (response.DeleteError == null)
            {
                //Success
                await _accessTokenProvider.ClearAccessTokens();

                this._userManager.DeleteUserAccount();

            }
            else if (response.DeleteError == DeleteUserAccountErrors.AccountIsRenting)
            {
				// Renting and bad-standing accounts each get their own message; any other error
				// code gets the try-later message.
				await HandleDeleteUserErrors(_appResourceService.GetAppResourceValue("ErrorTitle"), _appResourceService.GetAppResourceValue("ProblemDeletingAccountCallCSMessage"));

			}
            else if (response.DeleteError == DeleteUserAccountErrors.AccountNotInGoodStanding)
            {
				await HandleDeleteUserErrors(_appResourceService.GetAppResourceValue("ErrorTitle"), _appResourceService.GetAppResourceValue("AccountNotInGoodStandingMessage"));
			}
			else
			{
				await HandleDeleteUserErrors(_appResourceService.GetAppResourceValue("ErrorTitle"), _appResourceService.GetAppResourceValue("ProblemDeletingAccountTryLaterMessage"));
			}
		}
		catch(Exception ex)
		{
			// Only the exception message is written to the console, and the caller never sees the
			// exception.
			Console.WriteLine(ex.Message);

			await HandleDeleteUserErrors(_appResourceService.GetAppResourceValue("ErrorTitle"), _appResourceService.GetAppResourceValue("ProblemDeletingAccountTryLaterMessage"));
			
			return;
		}
	}

	/// <summary>
	/// Every failure path uses this, so all of them share the localized Ok button text.
	/// </summary>
	private async Task HandleDeleteUserErrors(string alertTitle, string alertMessage)
	{
		await _alertService.ShowAlertAsync(alertTitle, alertMessage, _appResourceService.GetAppResourceValue("Ok"));
    }

	/// <summary>
	/// Holds the three contact strings filled in by BuildViewModel.
	/// </summary>
	public class SystemContactInfo
    {
        public string SystemEmail;
        public string SystemPhoneNumber;
        public string SystemWebsite;
    }
}
