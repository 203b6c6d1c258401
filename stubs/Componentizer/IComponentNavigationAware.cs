// Stands in for Componentizer (IComponentNavigationAware).
namespace Componentizer;

/// <summary>
/// Told by a component navigator when it is shown, covered, popped or shown again. A view or its
/// BindingContext may implement it.
/// </summary>
public interface IComponentNavigationAware
{
    Task NavigatedToAsync();

    Task NavigatedFromAsync();

    Task PoppedBackToAsync();

    Task PoppedAsync();
}
