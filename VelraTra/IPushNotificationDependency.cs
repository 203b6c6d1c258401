/*
 * Contract for registering and unregistering the device for push notifications.
 */
namespace VelraTra
{
    public interface IPushNotificationDependency
    {
        void Register();

        void Unregister();
    }
}
