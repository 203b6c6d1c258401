/*
 * Enum with two members, Fixed and Percentage, valued 0 and 1.
 */
namespace VelraTra.UserInterface.Views;

public enum DrawerStopMeasurement
{
    Fixed,
    Percentage
}
