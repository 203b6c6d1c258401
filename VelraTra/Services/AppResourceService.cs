using VelraTra.Core.Services;
using VelraTra.Resources.Translations;

namespace VelraTra.Services;

/// <summary>
/// Looks strings up in the app's translations for AppResources.Culture; when that is not set, the
/// current UI culture decides. An unknown key gives null.
/// </summary>
public class AppResourceService : IAppResourceService
{
    public AppResourceService()
    {
        // Names in a .resx differ by more than case, so callers asking for "OK" get the "Ok" string.
        AppResources.ResourceManager.IgnoreCase = true;
    }

    public string GetAppResourceValue(string key)
    {
        return AppResources.ResourceManager.GetString(key, AppResources.Culture);
    }
}
