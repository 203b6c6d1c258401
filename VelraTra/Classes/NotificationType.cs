/*
 * Notification kinds; Default is zero, so unset values read as Default.
 */
namespace VelraTra.Classes
{
    public enum NotificationType
    {
        Default,
        BikeReturn
    }
}
