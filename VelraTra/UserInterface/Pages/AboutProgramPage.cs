/*
 * Builds an About screen with two left-aligned buttons. One opens the view model's AboutProgramUrl
 * in the system browser, and the other goes to the terms page through Shell. The title and the
 * website button text both format the selected system's name, and the view model is rebuilt each
 * time the page appears.
 */
using VelraTra.Resources.Translations;
using VelraTra.ViewModels;
using VelraTra.UserInterface.Views;

namespace VelraTra.UserInterface.Pages;

public class AboutProgramPage : ContentPageBase<AboutProgramViewModel>
{
    private AboutProgramViewModel _aboutProgramViewModel;

    public AboutProgramPage(AboutProgramViewModel aboutProgramViewModel)
    {
        InitializePage(aboutProgramViewModel);
    }

    protected override View SetupUI()
    {
        // The format string wraps the bound name, so a name of "Metro" gives the title "About
        // Metro"; the website button below does the same and shows "Metro Website".
        SetBinding(TitleProperty, new Binding("SelectedSystemManager.SystemSummary.Name",
            BindingMode.Default, null, null, "About {0}", _aboutProgramViewModel));
        
        var programWebsiteButton = new LeftAlignedButton
        {
            ImageSource = new FileImageSource { File = "website_icon.png" }
        };
        programWebsiteButton.Clicked += async (object sender, EventArgs args) =>
        {
            await OpenProgramWebsite();
        };
        programWebsiteButton.SetBinding(Button.TextProperty, new Binding("SelectedSystemManager.SystemSummary.Name",
            BindingMode.Default, null, null, "{0} Website", _aboutProgramViewModel));
		 
        var termsAndConditionsButton = new LeftAlignedButton
        {
            Text = AppResources.TermsAndConditions,
            ImageSource = new FileImageSource { File = "terms_conditions_icon.png" }
		};
        termsAndConditionsButton.Clicked += async (s, e) =>
        {
            await Shell.Current.GoToAsync("/TermsAndConditionsPage");
        };

        var layout = new VerticalStackLayout
        {
            Margin = new Thickness(15, 10),
            Spacing = 10,
            Children =
            {
                programWebsiteButton,
                termsAndConditionsButton
            }
        };

        return layout;
    }

    /// <summary>
    /// This runs on every appearance, not only the first, so BuildViewModel is awaited each time
    /// the page is shown.
    /// </summary>
    protected override async void OnAppearing()
    {
        await ViewModel.BuildViewModel();
    }

	/// <summary>
	/// If AboutProgramUrl is null or not an absolute URI, the Uri constructor throws. That error
	/// and any browser failure are caught and dropped, so the tap then does nothing.
	/// </summary>
	private async Task OpenProgramWebsite()
	{
		try
		{
			Uri uri = new(ViewModel.AboutProgramUrl);
			await Browser.Default.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
		}
		catch (Exception)
		{
		}
	}
}
