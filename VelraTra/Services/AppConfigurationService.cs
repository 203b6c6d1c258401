using System.Text.Json;
using VelraTra.Core.Services;

namespace VelraTra.Services;

/// <summary>
/// Reads the app's settings from the appsettings.json that ships inside the app. An environment
/// variable VELRATRA_&lt;key&gt; overrides a value for one run, e.g. VELRATRA_IdentityUrl.
/// </summary>
public class AppConfigurationService : IAppConfigurationService
{
    private readonly Dictionary<string, string> _settings;

    public AppConfigurationService()
    {
        using var stream = typeof(AppConfigurationService).Assembly.GetManifestResourceStream("VelraTra.appsettings.json");
        _settings = JsonSerializer.Deserialize<Dictionary<string, string>>(stream);
    }

    /// <summary>
    /// Every value comes from the same settings, so the flag changes nothing. An unknown key gives
    /// null.
    /// </summary>
    public string GetAppConfigValue(string key, bool flag = false)
    {
        return Environment.GetEnvironmentVariable($"VELRATRA_{key}") ?? _settings.GetValueOrDefault(key);
    }
}
