// Stands in for Microsoft.Maui.Controls.Maps (MapClickedEventArgs).
using Microsoft.Maui.Devices.Sensors;

namespace Microsoft.Maui.Controls.Maps;

/// <summary>
/// Passed with a tap on the map, at the tapped location.
/// </summary>
public class MapClickedEventArgs : EventArgs
{
    public MapClickedEventArgs(Location location)
    {
        Location = location;
    }

    public Location Location { get; }
}
