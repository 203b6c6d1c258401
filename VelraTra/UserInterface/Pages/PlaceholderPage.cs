/*
 * Minimal page that only shows a fixed text label.
 */
namespace VelraTra.UserInterface.Pages;

public class PlaceholderPage : ContentPage {
    public PlaceholderPage() {
        Content = new Label { Text = "Hello world" };
    }
}
