/*
 * Exposes the name "MapDrawerComponent" under CheckoutDrawerComponent.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace VelraTra.ViewModels;

public class NavigationConstants
{
    public static string CheckoutDrawerComponent => nameof(MapDrawerComponent);
}
