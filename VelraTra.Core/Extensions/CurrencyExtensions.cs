using System.Globalization;

namespace VelraTra.Core.Extensions
{
	/// <summary>
	/// Prices shown in US dollars, e.g. 8 gives "$8.00".
	/// </summary>
	public static class CurrencyExtensions
	{
		private static readonly CultureInfo UsCulture = CultureInfo.GetCultureInfo("en-US");

		public static string ToFormattedUsd(this decimal value) => value.ToString("C2", UsCulture);

		public static string ToFormattedUsd(this double value) => value.ToString("C2", UsCulture);
	}
}
