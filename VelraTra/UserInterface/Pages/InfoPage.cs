/*
 * Builds the Info tab as a vertical list of four left-aligned buttons, leaving the tab bar
 * visible. The pass options button runs the view model's NavigateCommand, while the other three
 * navigate to fixed Shell routes from their Clicked handlers. The about button's text is bound
 * one-way to the selected system's name.
 */
using VelraTra.Resources.Translations;
using VelraTra.ViewModels;
using VelraTra.UserInterface.Views;

namespace VelraTra.UserInterface.Pages;

/// <summary>
/// Shows options for things like passes, rules, and information/about.
/// </summary>
public class InfoPage : ContentPageBase<InfoViewModel>
{
	public InfoPage(InfoViewModel viewModel)
	{
		InitializePage(viewModel);
	}

    protected override View SetupUI()
    {
        Shell.SetTabBarIsVisible(this, true);
        Title = AppResources.Info;

        var passOptionsButton = new LeftAlignedButton
        {
            Text = AppResources.PassOptions,
            ImageSource = "passes_icon.png"
        };
        // ViewModel is already set when SetupUI runs, because InitializePage assigns it before
        // building the content. That makes it usable as the binding source here.
        passOptionsButton.SetBinding(Button.CommandProperty, new Binding("NavigateCommand", source: ViewModel));

        // The format string keeps a literal {0} after the interpolated About prefix. With a prefix
        // of About and a system name of X, the button reads "About X".
        var aboutProgramButton = new LeftAlignedButton
        {
            ImageSource = "info_icon.png"
        };
        // The text of the "About" button.
        aboutProgramButton.SetBinding(Button.TextProperty, new Binding("SelectedSystemManager.SystemSummary.Name", stringFormat: $"{AppResources.About} " + "{0}", source: ViewModel, mode: BindingMode.OneWay));

        var viewAllLocationsButton = new LeftAlignedButton
        {
            Text = AppResources.AllLocationsPageHeader,
            ImageSource = "pin_icon.png"
        };

        var aboutQuaraVelButton = new LeftAlignedButton
        {
            Text = AppResources.AboutQuaraVelPageTitle,
            ImageSource = "bdot_icon.png"
        };

        // The "About" button.
        aboutProgramButton.Clicked += async (s, e) =>
        {
            await Shell.Current.GoToAsync("/AboutProgramPage");
        };

        // The "View All Locations" button.
        viewAllLocationsButton.Clicked += async (s, e) =>
        {
            await Shell.Current.GoToAsync("/AllLocationsPage");
        };

        // The "About QuaraVel" button.
        aboutQuaraVelButton.Clicked += async (s, e) =>
        {
            await Shell.Current.GoToAsync("/AboutQuaraVelPage");
        };

        // The buttons appear top to bottom in this order, 10 units apart, inside a margin of 15
        // horizontally and 10 vertically.
        return new VerticalStackLayout
        {
            Margin = new Thickness(15, 10),
            Spacing = 10,
            Children =
            {
                passOptionsButton,
                aboutProgramButton,
                viewAllLocationsButton,
                aboutQuaraVelButton
            }
        };
    }
}
