// Stands in for CommunityToolkit.Maui.Converters (VariableMultiValueConverter).
using System.Globalization;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Converters;

/// <summary>Combines several bool values into one, by <see cref="ConditionType"/>.</summary>
public class VariableMultiValueConverter : IMultiValueConverter
{
	public MultiBindingCondition ConditionType { get; set; }

	/// <summary>False when there are no values or any is not a bool; else whether the values meet <see cref="ConditionType"/>.</summary>
	public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
	{
		if (values is null || values.Length == 0 || values.Any(value => value is not bool))
		{
			return false;
		}

		var trueCount = values.Count(value => (bool)value);
		return ConditionType switch
		{
			MultiBindingCondition.All => trueCount == values.Length,
			_ => trueCount == 0
		};
	}

	public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		=> throw new NotSupportedException();
}
