namespace VelraTra.UserInterface.Views;

/// <summary>
/// A sheet over the lower part of the page that holds DrawerContent. It fills its parent: the
/// first row is the background above the sheet, the second the sheet itself, sized by the stop
/// given to ShowAt. Hidden until ShowAt and again after Dismiss.
/// </summary>
public class Drawer : Grid
{
    /// <summary>
    /// When true the background above the sheet takes the taps, so the page behind cannot be used.
    /// </summary>
    public static readonly BindableProperty DrawerBackgroundInteractableProperty = BindableProperty.Create(nameof(DrawerBackgroundInteractable), typeof(bool), typeof(Drawer), false,
        propertyChanged: (bindable, oldValue, newValue) => ((Drawer)bindable)._background.InputTransparent = !(bool)newValue);

    /// <summary>
    /// When true Dismiss leaves the drawer where it is.
    /// </summary>
    public static readonly BindableProperty LockPositionProperty = BindableProperty.Create(nameof(LockPosition), typeof(bool), typeof(Drawer), false);

    private readonly BoxView _background = new BoxView { Color = Colors.Transparent, InputTransparent = true };
    private readonly ContentView _sheet = new ContentView { BackgroundColor = Colors.White };

    public Drawer()
    {
        IsVisible = false;
        // Taps on the grid itself reach the page behind; its children still take their own.
        InputTransparent = true;
        CascadeInputTransparent = false;
        RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Star), new RowDefinition(GridLength.Star));

        this.Add(_background, 0, 0);
        this.Add(_sheet, 0, 1);
    }

    public bool DrawerBackgroundInteractable
    {
        get => (bool)GetValue(DrawerBackgroundInteractableProperty);
        set => SetValue(DrawerBackgroundInteractableProperty, value);
    }

    public bool LockPosition
    {
        get => (bool)GetValue(LockPositionProperty);
        set => SetValue(LockPositionProperty, value);
    }

    public View DrawerContent
    {
        get => _sheet.Content;
        set => _sheet.Content = value;
    }

    /// <summary>
    /// A percentage stop gives the sheet that share of the drawer's height (0.33 is a third); a
    /// fixed stop gives it that height.
    /// </summary>
    public void ShowAt(DrawerStop stop)
    {
        var isPercentage = stop.Measurement == DrawerStopMeasurement.Percentage;
        RowDefinitions[0].Height = isPercentage ? new GridLength(1 - stop.Value, GridUnitType.Star) : GridLength.Star;
        RowDefinitions[1].Height = isPercentage ? new GridLength(stop.Value, GridUnitType.Star) : new GridLength(stop.Value);
        IsVisible = true;
    }

    public void Dismiss()
    {
        if (!LockPosition)
            IsVisible = false;
    }
}
