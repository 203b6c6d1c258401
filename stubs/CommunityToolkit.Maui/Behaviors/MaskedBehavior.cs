// Stands in for CommunityToolkit.Maui.Behaviors (MaskedBehavior).
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Behaviors;

/// <summary>Formats an input's text to a mask as it is typed: typed characters fill the slots marked by <see cref="UnmaskedCharacter"/>, the mask's other characters are put in between.</summary>
public class MaskedBehavior : Behavior<InputView>
{
	public static readonly BindableProperty MaskProperty =
		BindableProperty.Create(nameof(Mask), typeof(string), typeof(MaskedBehavior), propertyChanged: OnMaskChanged);

	public static readonly BindableProperty UnmaskedCharacterProperty =
		BindableProperty.Create(nameof(UnmaskedCharacter), typeof(char), typeof(MaskedBehavior), 'X', propertyChanged: OnMaskChanged);

	IReadOnlyDictionary<int, char> _maskPositions = new Dictionary<int, char>();
	InputView _view;

	public string Mask
	{
		get => (string)GetValue(MaskProperty);
		set => SetValue(MaskProperty, value);
	}

	public char UnmaskedCharacter
	{
		get => (char)GetValue(UnmaskedCharacterProperty);
		set => SetValue(UnmaskedCharacterProperty, value);
	}

	protected override void OnAttachedTo(InputView bindable)
	{
		base.OnAttachedTo(bindable);
		_view = bindable;
		bindable.TextChanged += OnTextChanged;
		ApplyMask(bindable.Text);
	}

	protected override void OnDetachingFrom(InputView bindable)
	{
		bindable.TextChanged -= OnTextChanged;
		_view = null;
		base.OnDetachingFrom(bindable);
	}

	static void OnMaskChanged(BindableObject bindable, object oldValue, object newValue)
	{
		var behavior = (MaskedBehavior)bindable;
		var positions = new Dictionary<int, char>();
		var mask = behavior.Mask ?? string.Empty;
		for (var i = 0; i < mask.Length; i++)
		{
			if (mask[i] != behavior.UnmaskedCharacter)
			{
				positions[i] = mask[i];
			}
		}

		behavior._maskPositions = positions;
		behavior.ApplyMask(behavior._view?.Text);
	}

	void OnTextChanged(object sender, TextChangedEventArgs e) => ApplyMask(e.NewTextValue);

	void ApplyMask(string text)
	{
		if (_view is null || string.IsNullOrEmpty(text) || string.IsNullOrEmpty(Mask))
		{
			return;
		}

		// Strip the mask's own characters, then put them back at their places.
		var literals = _maskPositions.Values.Distinct().ToArray();
		var masked = string.Concat(text.Where(c => !literals.Contains(c)));
		foreach (var (position, literal) in _maskPositions.OrderBy(p => p.Key))
		{
			if (masked.Length <= position)
			{
				break;
			}

			masked = masked.Insert(position, literal.ToString());
		}

		if (masked.Length > Mask.Length)
		{
			masked = masked[..Mask.Length];
		}

		if (masked != text)
		{
			_view.Text = masked;
		}
	}
}
