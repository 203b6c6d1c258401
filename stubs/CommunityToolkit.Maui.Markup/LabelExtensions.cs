// Stands in for CommunityToolkit.Maui.Markup (LabelExtensions).
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Markup;

/// <summary>Shorthands for labels.</summary>
public static class LabelExtensions
{
	/// <summary>Sets the label's formatted text to these spans.</summary>
	public static TLabel FormattedText<TLabel>(this TLabel label, params Span[] spans) where TLabel : Label
	{
		var formattedString = new FormattedString();
		foreach (var span in spans)
		{
			formattedString.Spans.Add(span);
		}

		label.FormattedText = formattedString;
		return label;
	}
}
