// Stands in for CommunityToolkit.Maui.Markup (FuncConverter).
using System.Globalization;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Markup;

/// <summary>A value converter made of two functions.</summary>
public class FuncConverter<TSource, TDest> : IValueConverter
{
	readonly Func<TSource, TDest> _convert;
	readonly Func<TDest, TSource> _convertBack;

	public FuncConverter(Func<TSource, TDest> convert = null, Func<TDest, TSource> convertBack = null)
	{
		_convert = convert;
		_convertBack = convertBack;
	}

	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		=> _convert is null ? default(TDest) : _convert(value is TSource source ? source : default);

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		=> _convertBack is null ? default(TSource) : _convertBack(value is TDest dest ? dest : default);
}
