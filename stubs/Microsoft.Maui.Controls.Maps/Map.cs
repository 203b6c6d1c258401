// Stands in for Microsoft.Maui.Controls.Maps (Map).
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Maps;

namespace Microsoft.Maui.Controls.Maps;

/// <summary>
/// A map view: its pins come from Pins, or one per item of ItemsSource made with ItemTemplate
/// (the item becomes the pin's BindingContext) and kept in step with the source.
/// </summary>
public class Map : View
{
    public static readonly BindableProperty IsShowingUserProperty =
        BindableProperty.Create(nameof(IsShowingUser), typeof(bool), typeof(Map), false);

    public static readonly BindableProperty ItemsSourceProperty =
        BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(Map), default(IEnumerable),
            propertyChanged: (bindable, oldValue, newValue) => ((Map)bindable).OnItemsSourceChanged((IEnumerable)oldValue, (IEnumerable)newValue));

    public static readonly BindableProperty ItemTemplateProperty =
        BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(Map), default(DataTemplate),
            propertyChanged: (bindable, _, _) => ((Map)bindable).ResetPins());

    private readonly ObservableCollection<Pin> _pins = new ObservableCollection<Pin>();

    public bool IsShowingUser
    {
        get => (bool)GetValue(IsShowingUserProperty);
        set => SetValue(IsShowingUserProperty, value);
    }

    public IEnumerable ItemsSource
    {
        get => (IEnumerable)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public DataTemplate ItemTemplate
    {
        get => (DataTemplate)GetValue(ItemTemplateProperty);
        set => SetValue(ItemTemplateProperty, value);
    }

    public IList<Pin> Pins => _pins;

    /// <summary>
    /// The region last moved to; null until the first MoveToRegion.
    /// </summary>
    public MapSpan VisibleRegion { get; private set; }

    public event EventHandler<MapClickedEventArgs> MapClicked;

    public void MoveToRegion(MapSpan mapSpan)
    {
        ArgumentNullException.ThrowIfNull(mapSpan);

        VisibleRegion = mapSpan;
        OnPropertyChanged(nameof(VisibleRegion));
    }

    /// <summary>
    /// Taps the map at the given location, as a finger on the screen would.
    /// </summary>
    public void SendMapClick(Location location)
    {
        MapClicked?.Invoke(this, new MapClickedEventArgs(location));
    }

    private void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
    {
        if (oldValue is INotifyCollectionChanged oldCollection)
            oldCollection.CollectionChanged -= OnItemsSourceCollectionChanged;

        if (newValue is INotifyCollectionChanged newCollection)
            newCollection.CollectionChanged += OnItemsSourceCollectionChanged;

        ResetPins();
    }

    private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (ItemTemplate == null)
            return;

        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add when e.NewStartingIndex >= 0:
                for (var i = 0; i < e.NewItems.Count; i++)
                    _pins.Insert(e.NewStartingIndex + i, CreatePin(e.NewItems[i]));
                break;
            case NotifyCollectionChangedAction.Remove when e.OldStartingIndex >= 0:
                for (var i = 0; i < e.OldItems.Count; i++)
                    _pins.RemoveAt(e.OldStartingIndex);
                break;
            default:
                ResetPins();
                break;
        }
    }

    private void ResetPins()
    {
        // Only pins made from items are replaced; without an ItemTemplate, Pins is left to its owner.
        if (ItemTemplate == null)
            return;

        _pins.Clear();

        if (ItemsSource == null)
            return;

        foreach (var item in ItemsSource)
            _pins.Add(CreatePin(item));
    }

    private Pin CreatePin(object item)
    {
        var template = ItemTemplate is DataTemplateSelector selector
            ? selector.SelectTemplate(item, this)
            : ItemTemplate;

        var pin = (Pin)template.CreateContent();
        pin.BindingContext = item;
        return pin;
    }
}
