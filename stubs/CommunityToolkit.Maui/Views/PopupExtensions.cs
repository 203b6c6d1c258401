// Stands in for CommunityToolkit.Maui.Views; the app imports this namespace but uses nothing in it.
namespace CommunityToolkit.Maui.Views;

/// <summary>Popups (none are used).</summary>
public static class PopupExtensions
{
}
