// Stands in for Microsoft.Maui.Maps (MapSpan, from the Microsoft.Maui.Controls.Maps package).
using Microsoft.Maui.Devices.Sensors;

namespace Microsoft.Maui.Maps;

/// <summary>
/// A region of the map: a centre and the degrees of latitude and longitude it spans.
/// </summary>
public sealed class MapSpan
{
    private const double EarthRadiusMeters = 6371000d;

    public MapSpan(Location center, double latitudeDegrees, double longitudeDegrees)
    {
        Center = center;
        LatitudeDegrees = latitudeDegrees;
        LongitudeDegrees = longitudeDegrees;
    }

    /// <summary>
    /// The very Location instance the span was made from, so a change to it moves the span.
    /// </summary>
    public Location Center { get; }

    public double LatitudeDegrees { get; }

    public double LongitudeDegrees { get; }

    /// <summary>
    /// Half the span's height, as a distance.
    /// </summary>
    public Distance Radius => new Distance(LatitudeDegrees / 2d * Math.PI / 180d * EarthRadiusMeters);

    public static MapSpan FromCenterAndRadius(Location center, Distance radius)
    {
        var latitudeDegrees = radius.Meters / EarthRadiusMeters * 180d / Math.PI;
        var longitudeDegrees = latitudeDegrees / Math.Cos(center.Latitude * Math.PI / 180d);

        return new MapSpan(center, 2d * latitudeDegrees, 2d * longitudeDegrees);
    }
}
