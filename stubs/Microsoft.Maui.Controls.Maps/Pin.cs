// Stands in for Microsoft.Maui.Controls.Maps (Pin).
using Microsoft.Maui.Devices.Sensors;

namespace Microsoft.Maui.Controls.Maps;

/// <summary>
/// A marker on the map with a label, an address and a location.
/// </summary>
public class Pin : Element
{
    public static readonly BindableProperty LabelProperty =
        BindableProperty.Create(nameof(Label), typeof(string), typeof(Pin), default(string));

    public static readonly BindableProperty AddressProperty =
        BindableProperty.Create(nameof(Address), typeof(string), typeof(Pin), default(string));

    public static readonly BindableProperty LocationProperty =
        BindableProperty.Create(nameof(Location), typeof(Location), typeof(Pin), default(Location));

    public string Label
    {
        get => (string)GetValue(LabelProperty);
        set => SetValue(LabelProperty, value);
    }

    public string Address
    {
        get => (string)GetValue(AddressProperty);
        set => SetValue(AddressProperty, value);
    }

    public Location Location
    {
        get => (Location)GetValue(LocationProperty);
        set => SetValue(LocationProperty, value);
    }

    /// <summary>
    /// Raised when the pin is tapped, with this pin as the sender.
    /// </summary>
    public event EventHandler<PinClickedEventArgs> MarkerClicked;

    /// <summary>
    /// Taps the pin: raises MarkerClicked and answers whether a handler hid the info window.
    /// </summary>
    public bool SendMarkerClick()
    {
        var args = new PinClickedEventArgs();
        MarkerClicked?.Invoke(this, args);
        return args.HideInfoWindow;
    }
}
