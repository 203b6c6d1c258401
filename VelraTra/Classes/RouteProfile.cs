/*
 * Routing profiles; Walk is zero, so it is the default value.
 */
namespace VelraTra.Classes
{
    public enum RouteProfile
    {
        Walk,
        QuaraVel
    }
}
