// The app's files import these namespaces; no type of them is used yet.

namespace VelraTra.Interfaces
{
    /// <summary>
    /// C# has a namespace only once some type is declared in it; this empty static class is that
    /// type, so using directives naming VelraTra.Interfaces compile.
    /// </summary>
    public static class AppInterfaces
    {
    }
}

namespace VelraTra.Messaging.Services
{
    /// <summary>
    /// The same holds for each class below; being static with no members, none of them can be
    /// created or called, so they add nothing at run time.
    /// </summary>
    public static class MessagingServices
    {
    }
}

namespace VelraTra.Utilities
{
    public static class AppUtilities
    {
    }
}

namespace VelraTra.Resources.Styles
{
    public static class StyleResources
    {
    }
}

namespace VelraTra.UserInterface.Alerts
{
    public static class UserInterfaceAlerts
    {
    }
}

namespace VelraTra.UserInterface.ComponentControllers
{
    public static class UserInterfaceComponentControllers
    {
    }
}

namespace VelraTra.UserInterface.Controls
{
    public static class UserInterfaceControls
    {
    }
}

namespace VelraTra.UserInterface.Common.Helpers
{
    public static class CommonHelpers
    {
    }
}

namespace VelraTra.UserInterface.Common.Resource
{
    public static class CommonResource
    {
    }
}

namespace VelraTra.UserInterface.Helpers.Extensions
{
    public static class UserInterfaceExtensions
    {
    }
}

namespace VelraTra.UserInterface.Pages.Profile
{
    public static class ProfilePages
    {
    }
}
