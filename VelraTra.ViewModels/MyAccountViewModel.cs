namespace VelraTra.ViewModels;

/// <summary>
/// Names the signed-in flag that account views bind to; the binding path is resolved against the
/// page's own view model, which exposes a property of the same name.
/// </summary>
public class MyAccountViewModel : ViewModelBase
{
    public bool IsUserLoggedIn { get; }
}
