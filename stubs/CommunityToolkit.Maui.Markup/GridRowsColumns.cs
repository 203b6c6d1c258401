// Stands in for CommunityToolkit.Maui.Markup (GridRowsColumns).
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Markup;

/// <summary>Shorthands for building a Grid's row and column definitions.</summary>
public static class GridRowsColumns
{
	/// <summary>A size that fits the content.</summary>
	public static GridLength Auto => GridLength.Auto;

	/// <summary>A size that takes one share of the space left.</summary>
	public static GridLength Star => GridLength.Star;

	/// <summary>Builds row definitions.</summary>
	public static class Rows
	{
		/// <summary>One row per height, in order.</summary>
		public static RowDefinitionCollection Define(params GridLength[] heights)
		{
			var rowDefinitions = new RowDefinitionCollection();
			foreach (var height in heights)
			{
				rowDefinitions.Add(new RowDefinition { Height = height });
			}

			return rowDefinitions;
		}
	}

	/// <summary>Builds column definitions.</summary>
	public static class Columns
	{
		/// <summary>One column per width, in order.</summary>
		public static ColumnDefinitionCollection Define(params GridLength[] widths)
		{
			var columnDefinitions = new ColumnDefinitionCollection();
			foreach (var width in widths)
			{
				columnDefinitions.Add(new ColumnDefinition { Width = width });
			}

			return columnDefinitions;
		}
	}
}
