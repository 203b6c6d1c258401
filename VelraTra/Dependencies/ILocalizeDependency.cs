/*
 * Contract for getting the current culture and looking up strings by key.
 */
using System.Globalization;

namespace VelraTra.Dependencies
{
    public interface ILocalizeDependency
    {
        CultureInfo GetCurrentCultureInfo();

        string GetLocalizedString(string key);
    }
}
