/*
 * Forwards navigation to the current MAUI Shell, picking the overload by whether parameters were
 * supplied.
 */
using VelraTra.Core.Services;

namespace VelraTra.Services;

public class ShellNavigationProvider : INavigationProvider
{
    /// <summary>
    /// Only stored here; GoToAsync neither reads nor sets it.
    /// </summary>
    public bool IsNavigating { get; set; } = false;

    public Task GoToAsync(string route, bool animated = true, Dictionary<string, object> parameters = null)
    {
        if (parameters != null)
        {
            return Shell.Current.GoToAsync(route, animated, parameters);
        }
        else
        {
            return Shell.Current.GoToAsync(route, animated);
        }
    }
}
