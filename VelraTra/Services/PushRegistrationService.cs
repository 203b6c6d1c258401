/*
 * Registers and unregisters this device for push notifications with the portal. RegisterPushUser
 * takes the tenant and selected system, strips plus addressing from the user name, and requests
 * push access tagged with tenant, username and program. It then sends the installation and native
 * tokens to the portal. DeletePushUser removes the registration by token, but only while a user is
 * logged in. The catch blocks turn exceptions into a localized alert rather than letting them
 * propagate.
 */
using VelraTra.API.Interfaces;
using VelraTra.Core;
using VelraTra.Core.Services;
using VelraTra.Resources.Translations;
using VelraTra.ViewModels.Managers;
using Shiny;
using Shiny.Push;
using System.Text.RegularExpressions;
using Microsoft.Maui.Devices;

namespace VelraTra.Services;

public class PushRegistrationService : IPushRegistrationService
{
    readonly IUserManager _userManager;
	readonly ISelectedSystemManager _selectedSystemManager;
    readonly IAlertService _alertService;
    readonly IPortalRepository _portalRepository;
    readonly IPushManager _pushManager;

    public PushRegistrationService(IUserManager userManager, ISelectedSystemManager selectedSystemManager, IAlertService alertService, IPortalRepository portalRepository, IPushManager pushManager)
    {
        _userManager = userManager;
        _selectedSystemManager = selectedSystemManager;
        _alertService = alertService;
        _portalRepository = portalRepository;
        _pushManager = pushManager;
    }

    /// <summary>
    /// Returns true only for AccessState.Available; every other state, denied included, gives
    /// false.
    /// </summary>
    public async Task<bool> CheckPushPermission()
    {
        var push = await _pushManager.RequestAccess();

        return push.Status == AccessState.Available;
    }

    public async Task RegisterPushUser(string userName)
    {
        try
        {
            var tenant = _selectedSystemManager.Tenant;
            var programId = _selectedSystemManager.SelectedSystem.SystemId;
            // Matches lazily from a plus sign up to, but not including, the @, so a+b@c becomes
            // a@c; names without a plus pass unchanged.
            Regex rxUsername = new Regex("\\+(.*?)(?=\\@)");

            //remove plus addressing from email
            userName = rxUsername.Replace(userName, string.Empty);

            // The same tags go to the push manager and, as a list, into the portal model, so both
            // sides hold identical tags.
            string[] tags = [$"tenant:{tenant}", $"username:{userName}", $"program:{programId}"];

            var accessResult = await _pushManager.TryRequestAccessWithTags(tags);

            switch (accessResult.Status)
            {
                case AccessState.Available:
                    var regId = accessResult.RegistrationToken;
                    // The installation id comes from the access result, while the native token is
                    // read from the concrete PushManager; if another IPushManager is injected the
                    // cast throws and lands in the catch.
                    var deviceToken = ((PushManager) _pushManager).NativeRegistrationToken;

                    var mobileUser = new MobilePushUserModel()
                    {
                        DevicePlatform = Microsoft.Maui.Devices.DeviceInfo.Current.Platform.ToString(),
                        InstallationId = regId,
                        RegistrationToken = deviceToken,
                        Tags = tags.ToList()
                    };

                    var response = await _portalRepository.RegisterPushUser(mobileUser, tenant);

                    if (!response.IsSuccess)
                    {
                        await _alertService.ShowAlertAsync(AppResources.ErrorTitlePushNotification, AppResources.PushNotificationRegistrationError, "OK");
                    }

                    break;

                // Disabled and Denied share one alert; any other status leaves without registering
                // or alerting.
                case AccessState.Disabled:
                case AccessState.Denied:

                    await _alertService.ShowAlertAsync(AppResources.ErrorTitlePushNotification, AppResources.PushNotificationDisabledError, "OK");

                    break;
            }
        }
        catch (Exception ex)
        {
            await _alertService.ShowAlertAsync(AppResources.ErrorTitlePushNotification, AppResources.PushNotificationGeneralException, "OK");
        }
    }

    public async Task DeletePushUser()
    {
        try
        {
            // With no logged-in user nothing is sent; the current registration token and the
            // tenant identify the record to remove.
            if (_userManager.LoggedInUser != null)
            {
                var success = await _portalRepository.DeletePushUser(_pushManager.RegistrationToken, _selectedSystemManager.Tenant);
            }
        }
        catch (Exception ex)
        {
            await _alertService.ShowAlertAsync(AppResources.ErrorTitlePushNotification, AppResources.PushNotificationGeneralException, "OK");
        }
    }
}
