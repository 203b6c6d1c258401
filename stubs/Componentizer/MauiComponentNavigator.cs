// Stands in for Componentizer.MAUI (MauiComponentNavigator).
using Microsoft.Maui.Controls;

namespace Componentizer;

/// <summary>
/// A Grid that shows the top view of its stack. Pushing replaces the shown view with the new one;
/// popping removes views from the top and shows the one beneath again.
/// </summary>
public class MauiComponentNavigator : Grid, IComponentNavigator
{
    public static readonly BindableProperty CurrentContentProperty =
        BindableProperty.Create(nameof(CurrentContent), typeof(View), typeof(MauiComponentNavigator), default(View));

    private readonly List<View> _viewStack = new();

    public string ComponentName { get; set; } = string.Empty;

    public View CurrentContent
    {
        get => (View)GetValue(CurrentContentProperty);
        private set => SetValue(CurrentContentProperty, value);
    }

    public List<Type> ViewModelTypes { get; } = new();

    /// <summary>
    /// Shows the view on top of the stack, recorded under the given view model type.
    /// </summary>
    public async Task NavigateToAsync<TView>(TView view, Type viewModelType, bool animated = true) where TView : class
    {
        if (view is not View newView)
            return;

        var oldView = CurrentContent;

        _viewStack.Add(newView);
        ViewModelTypes.Add(viewModelType);

        Add(newView);
        if (oldView != null)
            Remove(oldView);

        CurrentContent = newView;

        if (oldView != null)
            await NotifyAsync(oldView, aware => aware.NavigatedFromAsync());

        await NotifyAsync(newView, aware => aware.NavigatedToAsync());
    }

    public Task NavigatePopAsync(bool animated = true) => PopToIndexAsync(_viewStack.Count - 2);

    public Task NavigatePopToRootAsync(bool animated = true) => PopToIndexAsync(0);

    private async Task PopToIndexAsync(int index)
    {
        if (index < 0 || index >= _viewStack.Count - 1)
            return;

        var oldView = CurrentContent;
        var revealedView = _viewStack[index];
        var removedViews = _viewStack.GetRange(index + 1, _viewStack.Count - index - 1);

        _viewStack.RemoveRange(index + 1, removedViews.Count);
        ViewModelTypes.RemoveRange(index + 1, removedViews.Count);

        Add(revealedView);
        if (oldView != null)
            Remove(oldView);

        CurrentContent = revealedView;

        removedViews.Reverse();
        foreach (var removedView in removedViews)
            await NotifyAsync(removedView, aware => aware.PoppedAsync());

        await NotifyAsync(revealedView, aware => aware.PoppedBackToAsync());
    }

    /// <summary>
    /// Tells the view, and its BindingContext when that is another object, of a navigation.
    /// </summary>
    private static async Task NotifyAsync(View view, Func<IComponentNavigationAware, Task> notify)
    {
        if (view is IComponentNavigationAware viewAware)
            await notify(viewAware);

        if (view.BindingContext is IComponentNavigationAware contextAware && !ReferenceEquals(contextAware, view))
            await notify(contextAware);
    }
}
