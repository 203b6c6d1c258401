// Stands in for CommunityToolkit.Maui.Markup (TypedBindingExtensions).
using System.Linq.Expressions;
using System.Windows.Input;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Markup;

/// <summary>Binds properties to a member chain of the binding context, written as a lambda.</summary>
public static class TypedBindingExtensions
{
	/// <summary>Binds a property to the member chain of <paramref name="getter"/>; <paramref name="setter"/> allows writing back.</summary>
	public static TBindable Bind<TBindable, TBindingContext, TSource>(
		this TBindable bindable,
		BindableProperty targetProperty,
		Expression<Func<TBindingContext, TSource>> getter,
		Action<TBindingContext, TSource> setter = null,
		BindingMode mode = BindingMode.Default,
		string stringFormat = null,
		TBindingContext source = null) where TBindable : BindableObject where TBindingContext : class
	{
		bindable.SetBinding(targetProperty, new Binding(GetPath(getter), GetMode(targetProperty, mode, setter is not null), null, null, stringFormat, source));
		return bindable;
	}

	/// <summary>Binds a property to the member chain of <paramref name="getter"/>, converting the value with <paramref name="convert"/>.</summary>
	public static TBindable Bind<TBindable, TBindingContext, TSource, TDest>(
		this TBindable bindable,
		BindableProperty targetProperty,
		Expression<Func<TBindingContext, TSource>> getter,
		Action<TBindingContext, TSource> setter = null,
		BindingMode mode = BindingMode.Default,
		Func<TSource, TDest> convert = null,
		Func<TDest, TSource> convertBack = null,
		string stringFormat = null,
		TBindingContext source = null,
		TDest targetNullValue = default,
		TDest fallbackValue = default) where TBindable : BindableObject where TBindingContext : class
	{
		bindable.SetBinding(targetProperty, new Binding(GetPath(getter), GetMode(targetProperty, mode, setter is not null), new FuncConverter<TSource, TDest>(convert, convertBack), null, stringFormat, source)
		{
			TargetNullValue = targetNullValue,
			FallbackValue = fallbackValue
		});
		return bindable;
	}

	/// <summary>Binds the object's Command property to the command that <paramref name="getter"/> reads.</summary>
	public static TBindable BindCommand<TBindable, TCommandBindingContext>(
		this TBindable bindable,
		Expression<Func<TCommandBindingContext, ICommand>> getter,
		Action<TCommandBindingContext, ICommand> setter = null,
		BindingMode mode = BindingMode.Default,
		TCommandBindingContext source = null) where TBindable : BindableObject where TCommandBindingContext : class
	{
		var commandProperty = BindableObjectExtensions.GetCommandProperties(bindable).Command;
		return bindable.Bind(commandProperty, getter, setter, mode, source: source);
	}

	/// <summary>The member chain of the lambda's body as a binding path ("A.B.C"); "." for the parameter itself.</summary>
	static string GetPath(LambdaExpression getter)
	{
		var members = new Stack<string>();
		var expression = getter.Body;
		while (true)
		{
			switch (expression)
			{
				case UnaryExpression { NodeType: ExpressionType.Convert or ExpressionType.ConvertChecked } unary:
					expression = unary.Operand;
					continue;
				case MemberExpression member:
					members.Push(member.Member.Name);
					expression = member.Expression;
					continue;
				case ParameterExpression:
					return members.Count == 0 ? Binding.SelfPath : string.Join('.', members);
				default:
					throw new ArgumentException($"Binding getter must be a member chain of its parameter: {getter}");
			}
		}
	}

	/// <summary>Without a setter nothing is written back, even where the property binds two-way by default.</summary>
	static BindingMode GetMode(BindableProperty targetProperty, BindingMode mode, bool hasSetter)
	{
		if (hasSetter || mode != BindingMode.Default)
		{
			return mode;
		}

		return targetProperty.DefaultBindingMode is BindingMode.TwoWay or BindingMode.OneWayToSource ? BindingMode.OneWay : mode;
	}
}
