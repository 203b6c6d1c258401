// Stands in for Componentizer (IComponentQueryAttributable).
namespace Componentizer;

/// <summary>
/// Receives the parameters of a navigation before the view is shown. A view or its BindingContext
/// may implement it.
/// </summary>
public interface IComponentQueryAttributable
{
    void ApplyQueryAttributes(IDictionary<string, object> query);
}
