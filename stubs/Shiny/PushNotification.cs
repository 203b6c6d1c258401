// Stands in for Shiny.Push (PushNotification).
namespace Shiny.Push;

/// <summary>
/// A push message as it reached the device.
/// </summary>
public record PushNotification(IDictionary<string, string> Data);
