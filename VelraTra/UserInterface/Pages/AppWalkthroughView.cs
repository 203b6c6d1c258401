/*
 * Holds an image, centering flag, title and description as plain settable properties.
 */
using VelraTra.ViewModels.Features;

namespace VelraTra.UserInterface.Pages;

public class AppWalkthroughView : ContentView
{
    public string Image { get; set; }
    public bool CenterImage { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
}
