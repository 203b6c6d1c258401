/*
 * A Button subclass that adds no members and differs only by type.
 */
namespace VelraTra.UserInterface.Views.Buttons;

public class ApplePayButton : Button
{
}
