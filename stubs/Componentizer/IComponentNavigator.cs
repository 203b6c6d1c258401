// Stands in for Componentizer (IComponentNavigator).
namespace Componentizer;

/// <summary>
/// A named place on screen that holds a stack of views.
/// </summary>
public interface IComponentNavigator
{
    string ComponentName { get; }

    /// <summary>
    /// The view model type each view on the stack was shown for, bottom first.
    /// </summary>
    List<Type> ViewModelTypes { get; }

    Task NavigateToAsync<TView>(TView view, Type viewModelType, bool animated = true) where TView : class;

    Task NavigatePopAsync(bool animated = true);

    Task NavigatePopToRootAsync(bool animated = true);
}
