/*
 * Draws a light-gray BoxView one unit high, for use as a horizontal divider.
 */
namespace VelraTra.UserInterface.Views
{
    public class LineSeparator : BoxView
    {
        public LineSeparator()
        {
            HeightRequest = 1;
            Color = Colors.LightGray;
        }
    }
}
