// Stands in for Componentizer (ComponentNavigation).
using Microsoft.Maui.Controls;

namespace Componentizer;

/// <summary>
/// Keeps the view-model-to-view map and the registered navigators. Views come from the app's
/// services. One navigation runs at a time; an unknown component or view model is ignored.
/// </summary>
public class ComponentNavigation : IComponentNavigation
{
    private readonly IServiceProvider _serviceProvider;
    private readonly Dictionary<Type, Type> _registeredViews = new();
    private readonly Dictionary<string, IComponentNavigator> _componentNavigators = new();
    private readonly SemaphoreSlim _navigationLock = new(1, 1);

    public ComponentNavigation(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public void RegisterView<TViewModel, TView>()
    {
        _registeredViews.TryAdd(typeof(TViewModel), typeof(TView));
    }

    public void RegisterNavigationComponent(IComponentNavigator componentNavigator)
    {
        _componentNavigators[componentNavigator.ComponentName] = componentNavigator;
    }

    public async Task NavigateToAsync<TViewModel>(string componentName, IDictionary<string, object> navigationParameters = null, bool animated = true)
    {
        await _navigationLock.WaitAsync();
        try
        {
            if (!_componentNavigators.TryGetValue(componentName, out var navigator)
                || !_registeredViews.TryGetValue(typeof(TViewModel), out var viewType))
                return;

            var view = _serviceProvider.GetService(viewType);
            if (view == null)
                return;

            if (navigationParameters != null)
            {
                (view as IComponentQueryAttributable)?.ApplyQueryAttributes(navigationParameters);

                if (view is BindableObject bindable && bindable.BindingContext is IComponentQueryAttributable context && !ReferenceEquals(context, view))
                    context.ApplyQueryAttributes(navigationParameters);
            }

            await navigator.NavigateToAsync(view, typeof(TViewModel), animated);
        }
        finally
        {
            _navigationLock.Release();
        }
    }

    public Task NavigatePopAsync(string componentName, bool animated = true) =>
        OnNavigator(componentName, navigator => navigator.NavigatePopAsync(animated));

    public Task NavigatePopToRootAsync(string componentName, bool animated = true) =>
        OnNavigator(componentName, navigator => navigator.NavigatePopToRootAsync(animated));

    private async Task OnNavigator(string componentName, Func<IComponentNavigator, Task> navigate)
    {
        await _navigationLock.WaitAsync();
        try
        {
            if (_componentNavigators.TryGetValue(componentName, out var navigator))
                await navigate(navigator);
        }
        finally
        {
            _navigationLock.Release();
        }
    }
}
