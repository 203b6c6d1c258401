/*
 * A list cell that shows a program's name and location in a grid with a chevron. Its bindable
 * properties copy bound values into two labels and an id field. Tapping the cell saves the id and
 * a manual-selection flag to Preferences, runs SelectSystemCommand and navigates to the MapTab
 * route.
 */
using VelraTra.Core.Models.User;
using System;
using System.Reactive;
using System.Windows.Input;
using CommunityToolkit.Maui.Markup;
using Microsoft.Maui.Storage;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;

namespace VelraTra.UserInterface.Views
{
    /// <summary>
    /// Cell showing a program's name and location. Tapping it selects that system
    /// and navigates back to the map.
    /// </summary>
    public class AllLocationsViewCell : ViewCell
    {
        /// <summary>
        /// The change callback copies only string values into the left label. A null new value
        /// leaves the previous text in place.
        /// </summary>
        public static readonly BindableProperty ProgramNameProperty =
        BindableProperty.Create(
            nameof(ProgramNameProperty),
            typeof(string),
            typeof(AllLocationsViewCell),
            null,
            BindingMode.OneWay,
            null,
            (bindable, oldValue, newValue) =>
        {
            if (bindable is AllLocationsViewCell view && newValue is string text)
                view._leftLabel.Text = text;
        });

        public static readonly BindableProperty ProgramLocationProperty =
        BindableProperty.Create(
            nameof(ProgramLocationProperty),
            typeof(string),
            typeof(AllLocationsViewCell),
            null,
            BindingMode.OneWay,
            null,
            (bindable, oldValue, newValue) =>
        {
            if (bindable is AllLocationsViewCell view && newValue is string text)
                view._rightLabel.Text = text;
        });

        /// <summary>
        /// The value is kept in _programId, which OnTapped reads. A null new value leaves the
        /// previous id in place.
        /// </summary>
        public static readonly BindableProperty ProgramIdProperty =
        BindableProperty.Create(
            nameof(ProgramIdProperty),
            typeof(string),
            typeof(AllLocationsViewCell),
            null,
            BindingMode.OneWay,
            null,
            (bindable, oldValue, newValue) =>
        {
            if (bindable is AllLocationsViewCell view && newValue is string text)
                view._programId = text;
        });

        /// <summary>
        /// This property has no default value and no change callback. OnTapped calls Execute on it
        /// directly, so it must be bound before the cell is tapped.
        /// </summary>
        public static readonly BindableProperty SelectSystemCommandProperty =
        BindableProperty.Create(
            nameof(SelectSystemCommand),
            typeof(ICommand),
            typeof(AllLocationsViewCell),
            null,
            BindingMode.OneWay);

        public string ProgramName
        {
            get { return (string)GetValue(ProgramNameProperty); }
            set { SetValue(ProgramNameProperty, value); }
        }

        public string ProgramLocation
        {
            get { return (string)GetValue(ProgramLocationProperty); }
            set { SetValue(ProgramLocationProperty, value); }
        }

        public string ProgramId
        {
            get { return (string)GetValue(ProgramIdProperty); }
            set { SetValue(ProgramIdProperty, value); }
        }

        public ICommand SelectSystemCommand
        {
            get { return (ICommand)GetValue(SelectSystemCommandProperty); }
            set { SetValue(SelectSystemCommandProperty, value); }
        }

        private readonly Label _leftLabel;
        private readonly Label _rightLabel;
        private string _programId;

        /// <summary>
        /// The preferences are written before the command runs and before navigation starts, so
        /// anything that reads them afterwards sees this id. Because the method is async void, a
        /// failure in navigation does not reach the caller.
        /// </summary>
        protected override async void OnTapped()
        {
            base.OnTapped();
            Preferences.Default.Set("system_id", _programId);
            Preferences.Default.Set("manual_selected_system", true);
            SelectSystemCommand.Execute(Unit.Default);
            await Shell.Current.GoToAsync("////MapTab");
        }

        public AllLocationsViewCell()
        {
            // There are two 40-unit rows, but every child goes into row 0. The name takes the
            // remaining width, the location sizes to its content and the chevron gets 20 units.
            var gridLayout = new Grid
            {
                RowDefinitions = Rows.Define(40, 40),
                ColumnDefinitions = Columns.Define(Star, Auto, 20),
                Padding = 4,
                ColumnSpacing = 4
            };

            // At construction ProgramName is normally still unset. Bound text arrives later
            // through the change callbacks.
            _leftLabel = new Label
            {
                Text = ProgramName,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontAutoScalingEnabled = true,
                LineBreakMode = LineBreakMode.TailTruncation
            };

            _rightLabel = new Label
            {
                Text = ProgramLocation,
                TextColor = Colors.Grey,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.End,
            };

            var nextImage = new Image
            {
                Source = "chevron_right_icon.png",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };

            gridLayout.Add(_leftLabel, 0);
            gridLayout.Add(_rightLabel, 1);
            gridLayout.Add(nextImage, 2);

            View = gridLayout;
        }
    }
}
