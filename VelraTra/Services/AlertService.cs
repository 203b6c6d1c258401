using VelraTra.Core.Services;

namespace VelraTra.Services;

/// <summary>
/// Shows alerts on the page the rider is looking at: the Shell's current page, or the window's
/// page while no Shell is shown yet.
/// </summary>
public class AlertService : IAlertService
{
    private static Page CurrentPage => Shell.Current?.CurrentPage ?? Application.Current.Windows[0].Page;

    /// <summary>
    /// Returns true for the accept button and false for the cancel button.
    /// </summary>
    public Task<bool> ShowAlertAsync(string title, string message, string accept, string cancel)
    {
        return CurrentPage.DisplayAlertAsync(title, message, accept, cancel);
    }

    public Task ShowAlertAsync(string title, string message, string cancel)
    {
        return CurrentPage.DisplayAlertAsync(title, message, cancel);
    }

    /// <summary>
    /// Does not wait for the alert to close.
    /// </summary>
    public void ShowAlert(string title, string message, string cancel)
    {
        _ = ShowAlertAsync(title, message, cancel);
    }
}
