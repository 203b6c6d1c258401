// Stands in for Shiny.Push (PushExtensions).
namespace Shiny.Push;

public static class PushExtensions
{
    /// <summary>
    /// Requests push access and, when the provider supports tags, sets them on the registration.
    /// </summary>
    public static async Task<PushAccessState> TryRequestAccessWithTags(this IPushManager pushManager, params string[] tags)
    {
        var access = await pushManager.RequestAccess().ConfigureAwait(false);

        if (access.Status == AccessState.Available && pushManager.Tags != null)
            await pushManager.Tags.SetTags(tags).ConfigureAwait(false);

        return access;
    }
}
