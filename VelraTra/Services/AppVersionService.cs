using VelraTra.Core.Services;
using VelraTra.Resources.Translations;

namespace VelraTra.Services;

/// <summary>
/// Nudges the rider to update when the installed version is older than the lowest version the
/// app configuration still supports; "Later" leaves the app as it is.
/// </summary>
public class AppVersionService : IAppVersionService
{
    private readonly IAppConfigurationService _appConfigurationService;
    private readonly IAlertService _alertService;

    public AppVersionService(IAppConfigurationService appConfigurationService, IAlertService alertService)
    {
        _appConfigurationService = appConfigurationService;
        _alertService = alertService;
    }

    /// <summary>
    /// Without a readable MinimumAppVersion setting nothing is shown.
    /// </summary>
    public async Task PromptIfUpdateNeeded()
    {
        if (!Version.TryParse(_appConfigurationService.GetAppConfigValue("MinimumAppVersion", false), out var minimumVersion)
            || AppInfo.Current.Version >= minimumVersion)
            return;

        if (await _alertService.ShowAlertAsync(AppResources.AppUpdateNudgeTitle, AppResources.AppUpdateNudgeMessage, AppResources.Update, AppResources.Later))
            await Launcher.Default.OpenAsync(_appConfigurationService.GetAppConfigValue("AppStoreUrl", false));
    }
}
