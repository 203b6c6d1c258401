// Stands in for CommunityToolkit.Maui.Markup (ViewExtensions).
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Markup;

/// <summary>Layout shorthands for views.</summary>
public static class ViewExtensions
{
	/// <summary>Centers the view both ways.</summary>
	public static TView Center<TView>(this TView view) where TView : View
	{
		view.HorizontalOptions = LayoutOptions.Center;
		view.VerticalOptions = LayoutOptions.Center;
		return view;
	}

	/// <summary>Sets the same margin left and right, and the same top and bottom.</summary>
	public static TView Margin<TView>(this TView view, double horizontalSize, double verticalSize) where TView : View
	{
		view.Margin = new Thickness(horizontalSize, verticalSize);
		return view;
	}
}
