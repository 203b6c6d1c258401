// Stands in for Shiny.Push (PushAccessState).
namespace Shiny.Push;

/// <summary>
/// The answer to a push access request, with the registration token when access was granted.
/// </summary>
public record PushAccessState(AccessState Status, string RegistrationToken);
