/*
 * Saves each string under its key in the device's default MAUI preferences.
 */
using VelraTra.Core.Services;

namespace VelraTra.Services;

public class AppPreferencesService : IAppPreferencesService
{
    public void SetAppPreferencesValue(string key, string value)
    {
        Preferences.Default.Set(key, value);
    }
}
