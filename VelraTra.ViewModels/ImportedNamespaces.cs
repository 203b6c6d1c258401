// The app's pages import these namespaces; no type of them is used yet.

namespace VelraTra.ViewModels.Events
{
    public static class ViewModelEvents
    {
    }
}

namespace VelraTra.ViewModels.Features
{
    public static class ViewModelFeatures
    {
    }
}

namespace VelraTra.ViewModels.Legacy
{
    public static class LegacyViewModels
    {
    }
}
