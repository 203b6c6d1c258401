/*
 * Shows a full-screen image behind a message and a Continue button that asks for location
 * permission. The layout is built once in the constructor, and the button handler drives the rest:
 * a granted status navigates to the LoadingPage route, while any other status hands off to the
 * location helper with forced permission requests.
 */
using VelraTra.Helpers;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Storage;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;

namespace VelraTra.UserInterface.Pages;

public class LocationPromptPage : ContentPage
{
    public LocationPromptPage()
    {

        // The top inset feeds both the grid padding and the image's negative margin, so the text
        // clears the top edge while the image still reaches it.
        var safeInsets = On<iOS>().SafeAreaInsets();

        Shell.SetTabBarIsVisible(this, false);
        Shell.SetNavBarIsVisible(this, false);
        Grid grid = new()
        {
            RowSpacing = 8,
            RowDefinitions = Rows.Define(Star, Auto, Auto),
            ColumnDefinitions = Columns.Define(Star),
            IgnoreSafeArea = true,
            Padding = new Thickness(8, safeInsets.Top, 8, 44)
        };

        // These margins are the exact negatives of the grid padding (8, top inset, 8, 44), so the
        // image fills the padded area too; change them together.
        Image image = new()
        {
            Source = "location_prompt_img",
            Aspect = Aspect.AspectFill,
            Margin = new Thickness(-8, -safeInsets.Top, -8, -44)
        };

        Button continueButton = new()
        {
            Text = "Continue",
            BackgroundColor = Color.FromArgb("007AFF"),
        };

        Label label = new()
        {
            Text = "The app is designed to help you find nearby stations and unlock bikes. It works best when you allow Location Services.",
            TextColor = Color.FromArgb("FFFFFF"),
            FontSize = 18,
            FontAttributes = FontAttributes.Bold,
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.End,

            Margin = new Thickness(20, 10),
        };

        grid.Add(image);
        grid.Add(label, 0, 0);
        grid.Add(continueButton, 0, 1);
        // Spanning all three rows puts the image behind the label and button, and adding it first
        // draws it beneath them.
        Grid.SetRowSpan(image, 3);

        continueButton.Clicked += async (object sender, EventArgs args) =>
        {
            await CheckPermissionsAndContinue();
        };
        Content = grid;
    }

    public async Task CheckPermissionsAndContinue()
    {
        var locationHelper = new LocationHelper();

        // Location Prompt is the first Permission user will see if permission is not yet granted
        var permissionStatus = await locationHelper.CheckAndRequestLocationPermission();
        if (permissionStatus == PermissionStatus.Granted)
        {
            await Shell.Current.GoToAsync("LoadingPage");
        } else {
            // This runs for any status other than Granted, and this method does no navigation in
            // that case.
            await locationHelper.GetUserCurrentLocationAsync(forceRequestPermissions: true);
        }
    }
}
