/*
 * Point-of-interest kinds; an unset value defaults to Poi, which is zero.
 */
namespace VelraTra.Classes
{
    public enum PoiType
    {
        Poi,
        Gps,
        Kiosk
    }
}
