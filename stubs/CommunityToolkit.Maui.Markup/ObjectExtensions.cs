// Stands in for CommunityToolkit.Maui.Markup (ObjectExtensions).
namespace CommunityToolkit.Maui.Markup;

/// <summary>Shorthands that keep a fluent chain going.</summary>
public static class ObjectExtensions
{
	/// <summary>Hands the object to a variable and returns it.</summary>
	public static TAssignable Assign<TAssignable>(this TAssignable assignable, out TAssignable variable)
	{
		variable = assignable;
		return assignable;
	}

	/// <summary>Runs the action on the object and returns it.</summary>
	public static TAssignable Invoke<TAssignable>(this TAssignable assignable, Action<TAssignable> action)
	{
		action(assignable);
		return assignable;
	}
}
