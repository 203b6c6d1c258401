// Stands in for Componentizer (IComponentNavigation).
namespace Componentizer;

/// <summary>
/// Navigates the app's component navigators by name, showing the view registered for a view model.
/// </summary>
public interface IComponentNavigation
{
    void RegisterView<TViewModel, TView>();

    void RegisterNavigationComponent(IComponentNavigator componentNavigator);

    Task NavigateToAsync<TViewModel>(string componentName, IDictionary<string, object> navigationParameters = null, bool animated = true);

    Task NavigatePopAsync(string componentName, bool animated = true);

    Task NavigatePopToRootAsync(string componentName, bool animated = true);
}
