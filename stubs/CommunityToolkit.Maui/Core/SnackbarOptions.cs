// Stands in for CommunityToolkit.Maui.Core (SnackbarOptions).
using Microsoft.Maui;
using Microsoft.Maui.Graphics;

namespace CommunityToolkit.Maui.Core;

/// <summary>How a snackbar looks.</summary>
public class SnackbarOptions
{
	public Color BackgroundColor { get; set; }

	public Color TextColor { get; set; }

	public Color ActionButtonTextColor { get; set; }

	public CornerRadius CornerRadius { get; set; }

	public Microsoft.Maui.Font ActionButtonFont { get; set; }
}
