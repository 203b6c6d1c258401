// Stands in for Shiny.Core (AccessState).
namespace Shiny;

/// <summary>
/// Whether the device lets the app use a feature.
/// </summary>
public enum AccessState
{
    Unknown,
    NotSupported,
    NotSetup,
    Disabled,
    Restricted,
    Denied,
    Available
}
