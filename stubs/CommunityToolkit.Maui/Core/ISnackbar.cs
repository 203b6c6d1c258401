// Stands in for CommunityToolkit.Maui.Core (ISnackbar).
namespace CommunityToolkit.Maui.Core;

/// <summary>A short message shown at the foot of the screen.</summary>
public interface ISnackbar
{
	/// <summary>Shows the snackbar.</summary>
	Task Show(CancellationToken token = default);
}
