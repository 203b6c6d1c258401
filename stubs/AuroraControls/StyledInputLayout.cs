// Stands in for AuroraControls (StyledInputLayout).
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace AuroraControls;

/// <summary>
/// A frame with a floating placeholder around an input; the content sits inside InternalMargin.
/// ActiveColor and InactiveColor are the frame's colours with and without focus.
/// </summary>
public class StyledInputLayout : ContentView
{
    /// <summary>
    /// Placeholder, colours and border style are only stored in this stub and nothing draws them,
    /// unlike AuroraControls, where the layout paints the frame and the floating placeholder.
    /// </summary>
    public static readonly BindableProperty PlaceholderProperty =
        BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(StyledInputLayout), default(string));

    public static readonly BindableProperty ActiveColorProperty =
        BindableProperty.Create(nameof(ActiveColor), typeof(Color), typeof(StyledInputLayout), Colors.Black);

    public static readonly BindableProperty InactiveColorProperty =
        BindableProperty.Create(nameof(InactiveColor), typeof(Color), typeof(StyledInputLayout), Colors.Gray);

    public static readonly BindableProperty BorderStyleProperty =
        BindableProperty.Create(nameof(BorderStyle), typeof(ContainerBorderStyle), typeof(StyledInputLayout), ContainerBorderStyle.Underline);

    public static readonly BindableProperty InternalMarginProperty =
        BindableProperty.Create(nameof(InternalMargin), typeof(Thickness), typeof(StyledInputLayout), default(Thickness),
            propertyChanged: (bindable, _, newValue) => ((StyledInputLayout)bindable).Padding = (Thickness)newValue);

    public string Placeholder
    {
        get => (string)GetValue(PlaceholderProperty);
        set => SetValue(PlaceholderProperty, value);
    }

    public Color ActiveColor
    {
        get => (Color)GetValue(ActiveColorProperty);
        set => SetValue(ActiveColorProperty, value);
    }

    public Color InactiveColor
    {
        get => (Color)GetValue(InactiveColorProperty);
        set => SetValue(InactiveColorProperty, value);
    }

    public ContainerBorderStyle BorderStyle
    {
        get => (ContainerBorderStyle)GetValue(BorderStyleProperty);
        set => SetValue(BorderStyleProperty, value);
    }

    public Thickness InternalMargin
    {
        get => (Thickness)GetValue(InternalMarginProperty);
        set => SetValue(InternalMarginProperty, value);
    }
}
