// Stands in for CommunityToolkit.Maui.Alerts (Snackbar).
using CommunityToolkit.Maui.Core;
using Microsoft.Maui;

namespace CommunityToolkit.Maui.Alerts;

/// <summary>A snackbar. Off-device there is no screen to draw it on: Show writes it as one line to standard output, where the phone stand-in shows it.</summary>
public class Snackbar : ISnackbar
{
	public string Text { get; init; }

	public Action Action { get; init; }

	public string ActionButtonText { get; init; }

	public TimeSpan Duration { get; init; }

	public SnackbarOptions VisualOptions { get; init; }

	public IView Anchor { get; init; }

	/// <summary>Makes a snackbar; nothing shows until <see cref="Show"/>.</summary>
	public static ISnackbar Make(string message, Action action = null, string actionButtonText = "OK", TimeSpan? duration = null, SnackbarOptions visualOptions = null, IView anchor = null)
		=> new Snackbar
		{
			Text = message,
			Action = action,
			ActionButtonText = actionButtonText,
			Duration = duration ?? TimeSpan.FromSeconds(3),
			VisualOptions = visualOptions ?? new SnackbarOptions(),
			Anchor = anchor
		};

	/// <inheritdoc/>
	public Task Show(CancellationToken token = default)
	{
		token.ThrowIfCancellationRequested();
		Console.Out.WriteLine($"[Snackbar] {Text}");
		return Task.CompletedTask;
	}
}
