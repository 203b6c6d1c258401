/*
 * Contract for handing URLs, email addresses and phone numbers to the device, and for clearing
 * cookies.
 */
namespace VelraTra.Dependencies
{
    public interface IDeviceInteractionDependency
    {
        void OpenUrl(string url);

        void OpenEmail(string toEmailAddress);

        void OpenPhone(string phoneNumber);

        void ClearCookies();
    }
}
