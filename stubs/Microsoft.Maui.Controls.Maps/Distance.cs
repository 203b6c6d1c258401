// Stands in for Microsoft.Maui.Maps (Distance, from the Microsoft.Maui.Controls.Maps package).
namespace Microsoft.Maui.Maps;

/// <summary>
/// A distance on the map, kept in meters.
/// </summary>
public readonly struct Distance
{
    private const double MetersPerMile = 1609.344;

    public Distance(double meters)
    {
        Meters = meters;
    }

    public double Meters { get; }

    public double Miles => Meters / MetersPerMile;

    public double Kilometers => Meters / 1000d;

    public static Distance FromMiles(double miles) => new Distance(miles * MetersPerMile);

    public static Distance FromMeters(double meters) => new Distance(meters);
}
