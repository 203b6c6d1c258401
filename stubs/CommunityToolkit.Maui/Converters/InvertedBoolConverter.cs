// Stands in for CommunityToolkit.Maui.Converters (InvertedBoolConverter).
using System.Globalization;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Converters;

/// <summary>Turns true into false and false into true, both ways.</summary>
public class InvertedBoolConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Invert(value);

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Invert(value);

	static object Invert(object value) => value is bool b
		? !b
		: throw new ArgumentException("Value must be a bool", nameof(value));
}
