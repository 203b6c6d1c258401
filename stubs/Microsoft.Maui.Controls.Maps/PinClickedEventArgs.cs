// Stands in for Microsoft.Maui.Controls.Maps (PinClickedEventArgs).
namespace Microsoft.Maui.Controls.Maps;

/// <summary>
/// Passed with a pin tap; a handler sets HideInfoWindow to keep the pin's own info window closed.
/// </summary>
public class PinClickedEventArgs : EventArgs
{
    public bool HideInfoWindow { get; set; }
}
