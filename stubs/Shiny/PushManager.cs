// Stands in for Shiny.Push (PushManager).
namespace Shiny.Push;

/// <summary>
/// Asks the device for push access and registers it. The device's answer is DeviceAccess, which the
/// phone host sets (it starts from the SHINY_PUSH_ACCESS environment variable, an AccessState name,
/// and is Available without it). A granted registration keeps its tokens for the rest of the run.
/// </summary>
public class PushManager : IPushManager, IPushTagSupport
{
    private readonly IEnumerable<IPushDelegate> _delegates;

    public PushManager(IEnumerable<IPushDelegate> delegates)
    {
        _delegates = delegates;
    }

    /// <summary>
    /// What the device answers to a push access request.
    /// </summary>
    public static AccessState DeviceAccess { get; set; } =
        Enum.TryParse<AccessState>(Environment.GetEnvironmentVariable("SHINY_PUSH_ACCESS"), true, out var access)
            ? access
            : AccessState.Available;

    /// <summary>
    /// The device's token, as the platform push service handed it out.
    /// </summary>
    public string NativeRegistrationToken { get; private set; }

    public string RegistrationToken { get; private set; }

    public string[] RegisteredTags { get; private set; }

    public IPushTagSupport Tags => this;

    public async Task<PushAccessState> RequestAccess(CancellationToken cancelToken = default)
    {
        var status = DeviceAccess;

        if (status != AccessState.Available)
            return new PushAccessState(status, null);

        if (RegistrationToken == null)
        {
            NativeRegistrationToken = Convert.ToHexString(Guid.NewGuid().ToByteArray()) + Convert.ToHexString(Guid.NewGuid().ToByteArray());
            RegistrationToken = Guid.NewGuid().ToString();

            foreach (var pushDelegate in _delegates)
                await pushDelegate.OnNewToken(RegistrationToken);
        }

        return new PushAccessState(status, RegistrationToken);
    }

    public async Task UnRegister()
    {
        var token = RegistrationToken;
        if (token == null)
            return;

        RegistrationToken = null;
        NativeRegistrationToken = null;
        RegisteredTags = null;

        foreach (var pushDelegate in _delegates)
            await pushDelegate.OnUnRegistered(token);
    }

    public Task SetTags(params string[] tags)
    {
        RegisteredTags = tags;
        return Task.CompletedTask;
    }
}
