// Stands in for CommunityToolkit.Maui.Converters (MultiBindingCondition).
namespace CommunityToolkit.Maui.Converters;

/// <summary>How <see cref="VariableMultiValueConverter"/> combines its bool values.</summary>
public enum MultiBindingCondition
{
	/// <summary>No value is true.</summary>
	None,

	/// <summary>Every value is true.</summary>
	All
}
