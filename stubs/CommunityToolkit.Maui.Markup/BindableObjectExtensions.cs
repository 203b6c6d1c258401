// Stands in for CommunityToolkit.Maui.Markup (BindableObjectExtensions, BindableObjectMultiBindExtensions).
using System.Reflection;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Markup;

/// <summary>Binds properties by path and returns the object for chaining.</summary>
public static class BindableObjectExtensions
{
	const string bindingContextPath = Binding.SelfPath;

	/// <summary>Binds a property to a path of the binding context or of <paramref name="source"/>.</summary>
	public static TBindable Bind<TBindable>(
		this TBindable bindable,
		BindableProperty targetProperty,
		string path = bindingContextPath,
		BindingMode mode = BindingMode.Default,
		IValueConverter converter = null,
		object converterParameter = null,
		string stringFormat = null,
		object source = null,
		object targetNullValue = null,
		object fallbackValue = null) where TBindable : BindableObject
	{
		bindable.SetBinding(targetProperty, new Binding(path, mode, converter, converterParameter, stringFormat, source)
		{
			TargetNullValue = targetNullValue,
			FallbackValue = fallbackValue
		});
		return bindable;
	}

	/// <summary>Binds a property to a path, converting the value with <paramref name="convert"/>.</summary>
	public static TBindable Bind<TBindable, TSource, TDest>(
		this TBindable bindable,
		BindableProperty targetProperty,
		string path = bindingContextPath,
		BindingMode mode = BindingMode.Default,
		Func<TSource, TDest> convert = null,
		Func<TDest, TSource> convertBack = null,
		string stringFormat = null,
		object source = null,
		TDest targetNullValue = default,
		TDest fallbackValue = default) where TBindable : BindableObject
		=> bindable.Bind(targetProperty, path, mode, new FuncConverter<TSource, TDest>(convert, convertBack), null, stringFormat, source, targetNullValue, fallbackValue);

	/// <summary>Sets a binding made by the caller.</summary>
	public static TBindable Bind<TBindable>(this TBindable bindable, BindableProperty targetProperty, BindingBase binding) where TBindable : BindableObject
	{
		bindable.SetBinding(targetProperty, binding);
		return bindable;
	}

	/// <summary>Binds a property to several bindings combined by <paramref name="converter"/>.</summary>
	public static TBindable Bind<TBindable>(
		this TBindable bindable,
		BindableProperty targetProperty,
		IList<BindingBase> bindings,
		IMultiValueConverter converter,
		object converterParameter = null,
		BindingMode mode = BindingMode.Default,
		string stringFormat = null,
		object targetNullValue = null,
		object fallbackValue = null) where TBindable : BindableObject
	{
		bindable.SetBinding(targetProperty, new MultiBinding
		{
			Bindings = bindings,
			Converter = converter,
			ConverterParameter = converterParameter,
			Mode = mode,
			StringFormat = stringFormat,
			TargetNullValue = targetNullValue,
			FallbackValue = fallbackValue
		});
		return bindable;
	}

	/// <summary>Binds the object's Command property to <paramref name="path"/> and its CommandParameter property to <paramref name="parameterPath"/>.</summary>
	public static TBindable BindCommand<TBindable>(
		this TBindable bindable,
		string path = bindingContextPath,
		object source = null,
		string parameterPath = bindingContextPath,
		object parameterSource = null) where TBindable : BindableObject
	{
		var (commandProperty, commandParameterProperty) = GetCommandProperties(bindable);
		bindable.SetBinding(commandProperty, new Binding(path, source: source));
		if (parameterPath is not null)
		{
			bindable.SetBinding(commandParameterProperty, new Binding(parameterPath, source: parameterSource));
		}

		return bindable;
	}

	/// <summary>The type's CommandProperty and CommandParameterProperty (Button, ImageButton, TapGestureRecognizer, ...).</summary>
	internal static (BindableProperty Command, BindableProperty CommandParameter) GetCommandProperties(BindableObject bindable)
	{
		const BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
		var type = bindable.GetType();
		var command = type.GetField("CommandProperty", flags)?.GetValue(null) as BindableProperty
			?? throw new ArgumentException($"{type.Name} has no CommandProperty");
		var commandParameter = type.GetField("CommandParameterProperty", flags)?.GetValue(null) as BindableProperty;
		return (command, commandParameter);
	}
}
