// Stands in for CommunityToolkit.Maui.Behaviors (IconTintColorBehavior).
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CommunityToolkit.Maui.Behaviors;

/// <summary>Tints an image or image button's icon. Off-device no images are drawn, so the color is only kept.</summary>
public class IconTintColorBehavior : Behavior<View>
{
	public static readonly BindableProperty TintColorProperty =
		BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(IconTintColorBehavior));

	public Color TintColor
	{
		get => (Color)GetValue(TintColorProperty);
		set => SetValue(TintColorProperty, value);
	}
}
