/*
 * Shows a support menu of four buttons: call, email, the program website, and navigation to the
 * repair-request page. Three button captions insert the selected system's name into translated
 * format strings through bindings to ViewModel. OnAppearing asks the view model to build itself,
 * and each handler reads the phone number, email or FAQ URL from
 * ViewModel.SelectedSystemManager.SelectedSystem at click time. Platform failures in the contact
 * handlers are caught, so a failed dial, compose or browser launch leaves the page as it was.
 */
using VelraTra.Resources.Translations;
using VelraTra.UserInterface.Views;
using VelraTra.ViewModels;
using EmailMessage = Microsoft.Maui.ApplicationModel.Communication.EmailMessage;

namespace VelraTra.UserInterface.Pages;

public class SupportPage: ContentPageBase<SupportViewModel>
{
	public SupportPage(SupportViewModel supportViewModel) 
	{
        InitializePage(supportViewModel);
	}
	
	protected override View SetupUI()
	{
        Title = AppResources.SupportPageTitle;

        LeftAlignedButton phoneButton = new LeftAlignedButton
        {
            ImageSource = "phone_icon.png"
        };

        LeftAlignedButton emailButton = new LeftAlignedButton
        {
            ImageSource = "email_icon.png"
        };

        LeftAlignedButton websiteButton = new LeftAlignedButton
        {
            ImageSource = "website_icon.png"
        };

        LeftAlignedButton repairRequestButton = new LeftAlignedButton
        {
            ImageSource = "icon_repair.png",
            Text = "Make a Repair Request"
        };

        // The bound Name fills the format string, so a format of "Call {0}" with the name "Metro"
        // would read "Call Metro". A null resource falls back to an empty string.
        phoneButton.SetBinding(Button.TextProperty, new Binding("SelectedSystemManager.SystemSummary.Name", BindingMode.OneWay, stringFormat: AppResources.SupportPageCallButton ?? "", source: ViewModel));
        emailButton.SetBinding(Button.TextProperty, new Binding("SelectedSystemManager.SystemSummary.Name", BindingMode.OneWay, stringFormat: AppResources.SupportPageEmailButton ?? "", source: ViewModel));
        websiteButton.SetBinding(Button.TextProperty, new Binding("SelectedSystemManager.SystemSummary.Name", BindingMode.OneWay, stringFormat: AppResources.SupportPageWebsiteButton ?? "", source: ViewModel));

        phoneButton.Clicked += async (object sender, EventArgs args) => {
            await CallSupport();
        };

        emailButton.Clicked += async (object sender, EventArgs args) =>
        {
            await EmailSupport();
        };

        websiteButton.Clicked += async (object sender, EventArgs args) =>
        {
            await OpenProgramWebsite();
        };

        repairRequestButton.Clicked += async (object sender, EventArgs args) =>
        {
            // Shell navigation by route name pushes the repair-request page. The route must be
            // known to Shell for this to resolve.
            await Shell.Current.GoToAsync("RepairRequestPage");
        };

        VerticalStackLayout buttonContainer = new VerticalStackLayout
        {
            Margin = new Thickness(15, 10),
            Spacing = 10
        };

        // The on-screen order is phone, email, repair request, then website, which differs from
        // the order the buttons are created in.
        buttonContainer.Children.Add(phoneButton);
        buttonContainer.Children.Add(emailButton);
        buttonContainer.Children.Add(repairRequestButton);
        buttonContainer.Children.Add(websiteButton);

		return buttonContainer;
	}

	protected override async void OnAppearing()
	{
		base.OnAppearing();
		await ViewModel.BuildViewModel();
    }

	private async Task CallSupport()
	{
		// When the device cannot dial, the call button does nothing. Dialer errors are written to
		// the console together with the number tried.
		if (Microsoft.Maui.ApplicationModel.Communication.PhoneDialer.Default.IsSupported)
		{
			try
			{
				Microsoft.Maui.ApplicationModel.Communication.PhoneDialer.Default.Open(ViewModel.SelectedSystemManager.SelectedSystem.PhoneNumber);
			}
			catch (Exception exc)
			{
				Console.WriteLine("Error opening phone dialer: " + exc.Message + ", Phone Number: " + ViewModel.SelectedSystemManager.SelectedSystem.PhoneNumber);
			}
		}
	}

	private async Task EmailSupport()
	{
        if (Microsoft.Maui.ApplicationModel.Communication.Email.Default.IsComposeSupported)
        {
            try
            {
                string body = string.Empty;
                // The message has one recipient, the selected system's email, and an empty
                // plain-text body for the user to fill in.
                string[] recipients = new string[] { ViewModel.SelectedSystemManager.SelectedSystem.Email };

                EmailMessage message = new EmailMessage
                {
                    Body = body,
                    BodyFormat = Microsoft.Maui.ApplicationModel.Communication.EmailBodyFormat.PlainText,
                    To = new List<string>(recipients),
                };

                await Microsoft.Maui.ApplicationModel.Communication.Email.Default.ComposeAsync(message);
            }
            catch (Exception exc)
            {
                Console.WriteLine("Error opening email dialog: " + exc.Message);
            }
        }
    }

    private async Task OpenProgramWebsite()
    {
		try
		{
			// The Uri constructor throws on a null or malformed FaqUrl. The catch below silently
			// swallows that, along with any browser launch failure.
			var url = new Uri(ViewModel.SelectedSystemManager.SelectedSystem.FaqUrl);
            await Microsoft.Maui.ApplicationModel.Browser.Default.OpenAsync(url);
        }
        catch(Exception)
		{
			return;
		}
    }
}
