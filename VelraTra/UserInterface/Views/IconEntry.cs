/*
 * Lays out a rounded, labelled text input with an icon on its left. The grid has three columns: a
 * 16-unit gap, a 32-unit icon slot and a star column for the rest. The icon sits in the middle
 * column and takes its source from IconName. Assigning Entry wraps the given AutofillEntry in a
 * StyledInputLayout that spans all three columns and adds that layout to the grid.
 */
using AuroraControls;
using CommunityToolkit.Maui.Markup;
using Microsoft.Maui;
using CommunityToolkit.Maui.Core.Extensions;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;
using static CommunityToolkit.Maui.Markup.GridExtensions;
using static VelraTra.ViewModels.Translator;
using CommunityToolkit.Maui.Alerts;

namespace VelraTra.UserInterface.Views
{
    public class IconEntry : Grid
    {
		#region Constructor
		private readonly Image _icon;
        private const double HorizontalPadding = 16d;
        private const double IconSize = 32d;

        public IconEntry()
        {

            ColumnDefinitions = Columns.Define(HorizontalPadding, IconSize, Star);
            RowDefinitions = Rows.Define(Star);

            Children.Add(_icon = new Image() { HeightRequest = IconSize, WidthRequest = IconSize }.Row(0).Column(1));
		}
		#endregion

		#region BindableProperties

        /// <summary>
        /// Relies on ImageSource's implicit conversion from string, so IconName can be a file name
        /// or an absolute URI.
        /// </summary>
        public static readonly BindableProperty IconNameProperty = BindableProperty.Create(
			nameof(IconName),
			typeof(string),
			typeof(IconEntry),
			default(string), propertyChanged: (bindable, oldValue, newValue) =>
			{
				((IconEntry)bindable)._icon.Source = (string)newValue;
			});

		public string IconName
		{
			get => (string)GetValue(IconNameProperty);
			set => SetValue(IconNameProperty, value);
		}


        private AutofillEntry _entry;

        public AutofillEntry Entry
        {
            get => _entry;
            set
            {
                this.Children.Remove(_entry);
                _entry = value;

				// The left InternalMargin of 64 is larger than the 48 units of gap plus icon,
				// which keeps typed text clear of the icon. Placeholder is copied only once, here,
				// so it must be set on the entry before assignment. Assigning a null entry throws
				// when Placeholder is read.
				var stackContainer = new StyledInputLayout()
				{
					InternalMargin = new Thickness(64, 0, HorizontalPadding, 0),
					ActiveColor = (Color)App.ResourceDictionary[nameof(Colors)]["QuaraVelBlue"],
					InactiveColor = Color.FromArgb("#9FA6AC"),
					BorderStyle = ContainerBorderStyle.RoundedRectangle,
					Placeholder = _entry.Placeholder,
					Content = _entry,
				}.Row(0).Column(0, 3);

				Children.Add(stackContainer);
			}
		}
		#endregion

		public string _contentType;
	}
}
