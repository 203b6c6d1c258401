using Microsoft.Maui.Controls.Maps;

namespace VelraTra.UserInterface.Views
{
    /// <summary>
    /// The type of pin that is shown on the map when stations are loaded on the map.
    /// This is an overload of the Maps.Pin and how MAUI works. We dynamically create
    /// the map pins when we return a response of stations. Due to maps resetting I need to run events
    /// every time the app is opened.
    /// </summary>
    public class QuaraVelMapPin : Pin
    {
        /// <summary>
        /// Text that the iOS handler draws on the pin icon when StationAvailable is false.
        /// </summary>
        public static readonly BindableProperty StationCountProperty =
        BindableProperty.Create(
            nameof(StationCountProperty),
            typeof(string),
            typeof(QuaraVelMapPin),
            null,
            BindingMode.OneWay);

        /// <summary>
        /// An unset value reads as false, so the handler draws StationCount on the icon.
        /// </summary>
        public static readonly BindableProperty StationAvailableProperty =
        BindableProperty.Create(
            nameof(StationAvailableProperty),
            typeof(bool),
            typeof(QuaraVelMapPin),
            null,
            BindingMode.OneWay);

        /// <summary>
        /// Must be set: the iOS handler loads this icon for every pin, and its source text is part
        /// of the image cache key.
        /// </summary>
        public static readonly BindableProperty StationPinIconProperty =
        BindableProperty.Create(
            nameof(StationPinIconProperty),
            typeof(PinIcon),
            typeof(QuaraVelMapPin),
            null,
            BindingMode.OneWay);

        public static readonly BindableProperty StationIdProperty =
        BindableProperty.Create(
            nameof(StationIdProperty),
            typeof(string),
            typeof(QuaraVelMapPin),
            null,
            BindingMode.OneWay);

        public static readonly BindableProperty StationNameProperty =
        BindableProperty.Create(
            nameof(StationNameProperty),
            typeof(string),
            typeof(QuaraVelMapPin),
            null,
            BindingMode.OneWay);

        public string? StationCount
        {
            get { return (string)GetValue(StationCountProperty); }
            set { SetValue(StationCountProperty, value); }
        }

        public bool StationAvailable
        {
            get { return (bool)GetValue(StationAvailableProperty); }
            set { SetValue(StationAvailableProperty, value); }
        }

        public PinIcon? StationPinIcon
        {
            get { return (PinIcon)GetValue(StationPinIconProperty); }
            set { SetValue(StationPinIconProperty, value); }
        }

        public string? StationId
        {
            get { return (string)GetValue(StationIdProperty); }
            set { SetValue(StationIdProperty, value); }
        }

        public string? StationName
        {
            get { return (string)GetValue(StationNameProperty); }
            set { SetValue(StationNameProperty, value); }
        }
    }
}
