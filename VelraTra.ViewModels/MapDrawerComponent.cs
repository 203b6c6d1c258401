namespace VelraTra.ViewModels;

/// <summary>
/// Names the drawer on the map page; NavigationConstants.CheckoutDrawerComponent is its class name.
/// </summary>
public class MapDrawerComponent
{
}
