// Stands in for CommunityToolkit.Maui.Markup (GridExtensions).
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Markup;

/// <summary>Sets the Grid attached properties of a child.</summary>
public static class GridExtensions
{
	/// <summary>Sets Grid.Row.</summary>
	public static TBindable Row<TBindable>(this TBindable bindable, int row) where TBindable : BindableObject
	{
		bindable.SetValue(Grid.RowProperty, row);
		return bindable;
	}

	/// <summary>Sets Grid.RowSpan.</summary>
	public static TBindable RowSpan<TBindable>(this TBindable bindable, int span) where TBindable : BindableObject
	{
		bindable.SetValue(Grid.RowSpanProperty, span);
		return bindable;
	}

	/// <summary>Sets Grid.Column.</summary>
	public static TBindable Column<TBindable>(this TBindable bindable, int column) where TBindable : BindableObject
	{
		bindable.SetValue(Grid.ColumnProperty, column);
		return bindable;
	}

	/// <summary>Sets Grid.Column and Grid.ColumnSpan.</summary>
	public static TBindable Column<TBindable>(this TBindable bindable, int column, int span) where TBindable : BindableObject
	{
		bindable.SetValue(Grid.ColumnProperty, column);
		bindable.SetValue(Grid.ColumnSpanProperty, span);
		return bindable;
	}

	/// <summary>Sets Grid.ColumnSpan.</summary>
	public static TBindable ColumnSpan<TBindable>(this TBindable bindable, int span) where TBindable : BindableObject
	{
		bindable.SetValue(Grid.ColumnSpanProperty, span);
		return bindable;
	}
}
