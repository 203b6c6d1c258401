/*
 * Builds the app's Shell: it registers every pushable page route and then loads the XAML. It also
 * gates navigation on a lock flag that is set from MapInteractionLockMessage. When the shell
 * appears, it sends the user to the location prompt if location permission is not granted. When
 * the user switches shell sections, it cuts the navigation stack back to its root page.
 */
using AuroraControls;
using VelraTra.Helpers;
using VelraTra.Resources.Translations;
using VelraTra.UserInterface.Pages;
using VelraTra.UserInterface.Pages.Purchase;
using VelraTra.UserInterface.Pages.Profile.ActivityDetails;
using VelraTra.UserInterface.Pages.Registration;
using VelraTra.ViewModels;
using VelraTra.ViewModels.Managers;
using CommunityToolkit.Mvvm.Messaging;

namespace VelraTra;

public partial class AppShell : Shell
{
    private readonly IUserManager _userManager;
    private readonly ISelectedSystemManager _selectedSystemManager;

    Microsoft.Maui.Maps.MapSpan _userLocation;

    /// <summary>
    /// Written only by the messenger callback and read in OnNavigating; while true, every
    /// navigation is cancelled.
    /// </summary>
    bool _userInteractionLockEnabled;

    public AppShell(IUserManager userManager, ISelectedSystemManager selectedSystemManager)
    {
        Routing.RegisterRoute(nameof(LocationPromptPage), typeof(LocationPromptPage));
        Routing.RegisterRoute(nameof(LoadingPage), typeof(LoadingPage));
        Routing.RegisterRoute(nameof(AboutProgramPage), typeof(AboutProgramPage));
        Routing.RegisterRoute(nameof(AboutQuaraVelPage), typeof(AboutQuaraVelPage));
        Routing.RegisterRoute(nameof(SupportPage), typeof(SupportPage));
        Routing.RegisterRoute(nameof(PassOptionsPage), typeof(PassOptionsPage));
        Routing.RegisterRoute(nameof(AllLocationsPage), typeof(AllLocationsPage));
        Routing.RegisterRoute(nameof(TermsAndConditionsPage), typeof(TermsAndConditionsPage));
        Routing.RegisterRoute(nameof(PaymentInfoPage), typeof(PaymentInfoPage));
        Routing.RegisterRoute(nameof(PassDetailsPage), typeof(PassDetailsPage));
        Routing.RegisterRoute(nameof(CreateProfilePage), typeof(CreateProfilePage));
        Routing.RegisterRoute(nameof(EnterPhoneNumberPage), typeof(EnterPhoneNumberPage));
        Routing.RegisterRoute(nameof(RiderAgreementPage), typeof(RiderAgreementPage));
        Routing.RegisterRoute(nameof(ReviewPurchasePage), typeof(ReviewPurchasePage));
        Routing.RegisterRoute(nameof(AccountInfoEditPage), typeof(AccountInfoEditPage));
        Routing.RegisterRoute(nameof(ManagePassesPage), typeof(ManagePassesPage));
        Routing.RegisterRoute(nameof(AccountActivityPage), typeof(AccountActivityPage));
        Routing.RegisterRoute(nameof(AccountSettingsPage), typeof(AccountSettingsPage));
        Routing.RegisterRoute(nameof(ResetPasswordPage), typeof(ResetPasswordPage));
        Routing.RegisterRoute(nameof(PhoneNumberVerificationPage), typeof(PhoneNumberVerificationPage));
        Routing.RegisterRoute(nameof(DeleteAccountPage), typeof(DeleteAccountPage));
        Routing.RegisterRoute(nameof(AppWalkthroughPage), typeof(AppWalkthroughPage));
        Routing.RegisterRoute(nameof(VerifyCredentialsPage), typeof(VerifyCredentialsPage));
        Routing.RegisterRoute(nameof(PaymentInfoEditPage), typeof(PaymentInfoEditPage));        
        Routing.RegisterRoute(nameof(SigninPage), typeof(SigninPage));
        Routing.RegisterRoute(nameof(InAppPurchasesNotSupportedPage), typeof(InAppPurchasesNotSupportedPage));
        Routing.RegisterRoute(nameof(RepairRequestPage), typeof(RepairRequestPage));
        Routing.RegisterRoute(nameof(TripActivityDetailsPage), typeof(TripActivityDetailsPage));

		// The weak-reference messenger does not keep the shell alive; each message overwrites the
		// flag with its latest value.
		WeakReferenceMessenger.Default.Register<MapInteractionLockMessage>(this, (x, msg) =>
        {
            _userInteractionLockEnabled = msg.InteractionLockEnabled;
        });

        _userManager = userManager;
        _selectedSystemManager = selectedSystemManager;

        // Routes are registered before the XAML loads so that any page it reaches can be resolved
        // by name.
        InitializeComponent();
    }

    protected async override void OnAppearing()
    {
        base.OnAppearing();

        var locationHelper = new LocationHelper();

        // Checked on each appearance, so the prompt comes back whenever permission is still
        // missing.
        if(!await locationHelper.GetUserLocationPermissionStatus())
        {
            await Shell.Current.GoToAsync($"/{nameof(LocationPromptPage)}");
        }
    }

    protected override void OnNavigating(ShellNavigatingEventArgs args)
    {
        base.OnNavigating(args);

        // Cancelling does not return early, so the stack trimming below still runs for section
        // changes.
        if(_userInteractionLockEnabled)
        {
            args.Cancel();
        }

        if (args.Source == ShellNavigationSource.ShellSectionChanged)
        {
            var nav = Current.Navigation;
            var stack = nav.NavigationStack;
            // Walks down from the top so the indices still to visit stay valid; e.g. [root, A, B]
            // removes B and then A, leaving root.
            for (int i = stack.Count - 1; i >= 1; i--) // Don't remove the first page
                nav.RemovePage(stack[i]);
        }
    }
}
