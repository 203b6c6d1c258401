// Stands in for Shiny.Push (IPushManager, IPushTagSupport).
namespace Shiny.Push;

public interface IPushManager
{
    /// <summary>
    /// The token of this device's registration; null while unregistered.
    /// </summary>
    string RegistrationToken { get; }

    /// <summary>
    /// The tag support of the push provider, or null when it has none.
    /// </summary>
    IPushTagSupport Tags { get; }

    Task<PushAccessState> RequestAccess(CancellationToken cancelToken = default);

    Task UnRegister();
}

public interface IPushTagSupport
{
    string[] RegisteredTags { get; }

    Task SetTags(params string[] tags);
}
