// Stands in for Shiny.Push (IPushDelegate).
namespace Shiny.Push;

/// <summary>
/// The app's callbacks for push events.
/// </summary>
public interface IPushDelegate
{
    Task OnEntry(PushNotification notification);

    Task OnReceived(PushNotification notification);

    Task OnNewToken(string token);

    Task OnUnRegistered(string token);
}
