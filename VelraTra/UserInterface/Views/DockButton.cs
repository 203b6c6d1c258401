/*
 * Draws a square, tappable dock tile: a bike-status image with a zero-padded dock number drawn
 * over it in the same grid cell. Four bindable properties feed the tile. Their change callbacks
 * push new values straight into the image, the label or a stored tap recognizer, so the view needs
 * no separate refresh call. GetDockImage maps each enum value to a bundled file name, and
 * GetDockNumber formats the number text. Taps go to OnTapped, which reads Command and
 * CommandParameter at the moment of the tap.
 */
using VelraTra.Core.Models;
using CommunityToolkit.Maui.Markup;
using System;
using System.IO;
using System.Windows.Input;

namespace VelraTra.UserInterface.Views
{
    public class DockButton : Grid
    {
        Image _dockImage;
        Label _dockNumberLabel;

        /// <summary>
        /// The default of Acoustic means a new tile shows the acoustic image before anything is
        /// bound. A value with no mapping makes GetDockImage throw inside this callback, so the
        /// setter throws too.
        /// </summary>
        public static BindableProperty BikeTypeAndBatteryLevelProperty = BindableProperty.Create(nameof(BikeTypeAndBatteryLevel), typeof(BikeTypeAndBatteryLevel), typeof(DockButton), BikeTypeAndBatteryLevel.Acoustic, propertyChanged: (bindable, oldValue, newValue) =>
        {
            if (bindable is DockButton self && newValue is BikeTypeAndBatteryLevel bikeTypeAndBatteryLevel)
            {
                self._dockImage.Source = ImageSource.FromFile(self.GetDockImage(bikeTypeAndBatteryLevel));
            }
        });

        /// <summary>
        /// The pattern match skips a null new value, so setting DockNumber to null leaves the
        /// previous text on the label.
        /// </summary>
        public static BindableProperty DockNumberProperty = BindableProperty.Create(nameof(DockNumber), typeof(string), typeof(DockButton), null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            if (bindable is DockButton self && newValue is string dockNumber)
            {
                self._dockNumberLabel.Text = self.GetDockNumber(dockNumber);
                // Auto-scaling is turned off each time the number changes, which keeps the digits
                // at the fixed font size chosen in the constructor.
                self._dockNumberLabel.FontAutoScalingEnabled = false;
            }
        });

        public static BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(DockButton), null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            if (bindable is DockButton self && newValue is ICommand command)
            {
                self._tapped.Command = command;
            }
        });

        public static BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(DockButton), null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // The `is object` test filters out null, so a null parameter never reaches _tapped.
            if (bindable is DockButton self && newValue is object commandParameter)
            {
                self._tapped.CommandParameter = commandParameter;
            }
        });

        public BikeTypeAndBatteryLevel BikeTypeAndBatteryLevel
        {
            get => (BikeTypeAndBatteryLevel)GetValue(BikeTypeAndBatteryLevelProperty);
            set => SetValue(BikeTypeAndBatteryLevelProperty, value);
        }

        public string DockNumber
        {
            get => (string)GetValue(DockNumberProperty);
            set => SetValue(DockNumberProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// This is the recognizer whose Command and CommandParameter the two callbacks above keep
        /// updated.
        /// </summary>
        TapGestureRecognizer _tapped = new TapGestureRecognizer();

        public DockButton(bool isCheckoutView = false)
        {
            HeightRequest = 80;
            WidthRequest = 80;
            Margin = 2;
            RowSpacing = 8;
            Padding = 8;

            // Built from the property's current value, which inside the constructor is still the
            // Acoustic default.
            var dockImageSource = ImageSource.FromFile(GetDockImage(BikeTypeAndBatteryLevel));

            ColumnDefinitions = CommunityToolkit.Maui.Markup.GridRowsColumns.Columns.Define(CommunityToolkit.Maui.Markup.GridRowsColumns.Star);
            RowDefinitions = CommunityToolkit.Maui.Markup.GridRowsColumns.Rows.Define(new GridLength(1, GridUnitType.Star));

            // A margin of -8 cancels the grid's Padding of 8, so the image fills the whole 80 by
            // 80 tile.
            Children.Add(new Image
            {
                Aspect = Aspect.AspectFit,
                Source = dockImageSource,
                Margin = -8
            }.Column(0).Row(0).Assign(out _dockImage));

            // Shares row 0, column 0 with the image and is added after it, so the number sits over
            // the picture. DockNumber is still null here, so Text starts out null.
            Children.Add(new Label
            {
                Text = GetDockNumber(DockNumber),
                FontFamily = "AvalonBold",
                FontAttributes = FontAttributes.Bold,
                FontSize = isCheckoutView ? 22 : 36,
                HorizontalTextAlignment = Microsoft.Maui.TextAlignment.Center,
                VerticalTextAlignment = Microsoft.Maui.TextAlignment.Center,
            }.Column(0).Row(0).Assign(out _dockNumberLabel));

            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer
            {
                Command = this?.Command,
                CommandParameter = this?.CommandParameter
            };

            tapGestureRecognizer.Tapped += OnTapped;
            GestureRecognizers.Add(tapGestureRecognizer);
        }

        /// <summary>
        /// Reads the bindable Command on every tap, so a command bound after construction still
        /// runs. Nothing runs when Command is null or when CanExecute returns false.
        /// </summary>
        private void OnTapped(object sender, EventArgs e)
        {
            if (Command?.CanExecute(null) ?? false)
            {
                Command.Execute(CommandParameter);
            }
        }

        string GetDockImage(BikeTypeAndBatteryLevel bikeTypeAndBatteryLevel)
        {
            switch (bikeTypeAndBatteryLevel)
            {
                case BikeTypeAndBatteryLevel.Acoustic:
                    return "acoustic_dock.png";
                case BikeTypeAndBatteryLevel.Electric_NoBattery:
                    return "electric_nobattery.png";
                case BikeTypeAndBatteryLevel.Electric_LowBattery:
                    return "electric_lowbattery.png";
                case BikeTypeAndBatteryLevel.Electric_MidBattery:
                    return "electric_midbattery.png";
                case BikeTypeAndBatteryLevel.Electric_FullBattery:
                    return "electric_fullbattery.png";
                // Any value outside the five listed cases ends here, for example an integer cast
                // to the enum that matches no member.
                default: throw new InvalidDataException();
            }
        }

        /// <summary>
        /// PadLeft only adds characters and never cuts them: "5" becomes "05", while "12" and "123"
        /// stay as they are. Null stays null.
        /// </summary>
        string GetDockNumber(string dockNumber)
        {
            return dockNumber?.PadLeft(2, '0')??null;
        }
    }
}
