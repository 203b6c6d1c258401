using AuroraControls;
using VelraTra.Helpers;
using VelraTra.Interfaces;
#if IOS
using Azure.Data.AppConfiguration;
using VelraTra.UserInterface.Views;
using Firebase.Core;
using Firebase.Crashlytics;
using HotCocoa;
using UIKit;
using Foundation;
#endif
using VelraTra.UserInterface;
using VelraTra.UserInterface.Pages;
using VelraTra.Platforms;
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Alerts;
using VelraTra.Messaging.Services;
using Shiny;
using VelraTra.ViewModels.Managers;
using VelraTra.ViewModels.Registration;
using VelraTra.UserInterface.Pages.Registration;
using VelraTra.ViewModels.Helpers.PurchaseOrRenewHelper;
using VelraTra.UserInterface.Pages.Purchase;
using VelraTra.UserInterface.Pages.Profile.ActivityDetails;
using VelraTra.UserInterface.Pages.Profile;
using VelraTra.ViewModels.Authentication;
using VelraTra.ViewModels.Profile;
using VelraTra.ViewModels.Profile.ActivityDetails;
using VelraTra.ViewModels.Purchase;
using Microsoft.Maui.LifecycleEvents;
using Microsoft.Maui.Controls.Maps;
using Microsoft.Maui.Platform;
using Microsoft.Maui.Handlers;
using VelraTra.Core.Services;
using VelraTra.ViewModels;
using VelraTra.ViewModels.Helpers;
using Componentizer;
using CommunityToolkit.Maui.Markup;
using VelraTra.API;
using VelraTra.API.Helpers;
using VelraTra.API.Interfaces;
using VelraTra.API.Repositories;
using VelraTra.Services;

namespace VelraTra;

public static class MauiProgram
{
    /// <summary>
    /// Builds the app: the libraries, every view model and page, and the services their
    /// constructors ask for. Called by the platform's application delegate.
    /// </summary>
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp<App>()
            .UseMauiCommunityToolkit()
            .UseMauiCommunityToolkitMarkup()
            .UseMauiMaps()
            .UseShiny()
            // The checkout drawer shows these views for their view models.
            .RegisterComponents(componentNavigation =>
            {
                componentNavigation.RegisterView<CheckoutViewModel, CheckoutView>();
                componentNavigation.RegisterView<CheckoutSuccessViewModel, CheckoutSuccessView>();
            })
#if IOS
            .ConfigureMauiHandlers(handlers =>
            {
                handlers.AddHandler<Microsoft.Maui.Controls.Maps.Map, QuaraVelMapHandler>();
                handlers.AddHandler<VelraTra.UserInterface.Views.Buttons.ApplePayButton, VelraTra.Platforms.iOS.ApplePayButtonHandler>();
            })
            .RegisterFirebase()
#endif
            .RegisterViewModels()
            .RegisterViews();

#if IOS
        EntryHandler.Mapper.AppendToMapping(nameof(AutofillEntry), AutofillEntryMapper.Map);
        QuaraVelEntryHandler.AddDone();
#endif
        FormHandler.RemoveBorders();

        builder.Services.AddPush<QuaraVelPushDelegate>();

        #region Services

        builder.Services.AddSingleton<IAppConfigurationService, AppConfigurationService>();
        builder.Services.AddSingleton<IAppResourceService, AppResourceService>();
        builder.Services.AddSingleton<IAppPreferencesService, AppPreferencesService>();
        builder.Services.AddSingleton<IAppVersionService, AppVersionService>();
        builder.Services.AddSingleton<IAlertService, AlertService>();
        builder.Services.AddSingleton<INavigationProvider, ShellNavigationProvider>();
        builder.Services.AddSingleton<IPushRegistrationService, PushRegistrationService>();
        // One instance keeps the PKCE verifier between the authorize URL and its response.
        builder.Services.AddSingleton<IAccessTokenProvider, AccessTokenProvider>();
        builder.Services.AddSingleton<IRequestProvider, RequestProvider>();
        builder.Services.AddSingleton<IUriHelper, UriHelper>();
        builder.Services.AddSingleton<IPortalRepository, PortalRepository>();
        builder.Services.AddSingleton<IAccountRepository, AccountRepository>();
        builder.Services.AddSingleton<IRegistrationRepository, RegistrationRepository>();
        builder.Services.AddSingleton<ConfirmSystemLocationHelper>();
        builder.Services.AddSingleton<IAutoUpdateTaskHelper, AutoUpdateTaskHelper>();

        #endregion

        return builder.Build();
    }

    public static MauiAppBuilder RegisterViewModels(this MauiAppBuilder mauiAppBuilder)
    {
        mauiAppBuilder.Services.AddSingleton<ISelectedSystemManager, SelectedSystemManager>();
        mauiAppBuilder.Services.AddSingleton<IRegistrationManager, RegistrationManager>();
        mauiAppBuilder.Services.AddSingleton<IBikeTypeAndBatteryHelper, BikeTypeAndBatteryHelper>();

        mauiAppBuilder.Services.AddSingleton<IUserManager, UserManager>();

        #region Helpers

        mauiAppBuilder.Services.AddSingleton<IEmailValidationHelper, EmailValidationHelper>();
        mauiAppBuilder.Services.AddSingleton<IPurchaseOrRenewHelper, PurchaseOrRenewHelper>();
        mauiAppBuilder.Services.AddSingleton<ISystemHelper, SystemHelper>();
        mauiAppBuilder.Services.AddSingleton<IRefreshHelper, RefreshHelper>();
        mauiAppBuilder.Services.AddSingleton<IShellHelper, ShellHelper>();
        mauiAppBuilder.Services.AddTransient<IPlatformPaymentAuthorizer, PlatformPaymentAuthorizer>();

        #endregion

        #region View Models

        mauiAppBuilder.Services.AddSingleton<MapViewModel>();
        mauiAppBuilder.Services.AddTransient<InfoViewModel>();
        mauiAppBuilder.Services.AddSingleton<AboutProgramViewModel>();
        mauiAppBuilder.Services.AddSingleton<SignInViewModel>();
        mauiAppBuilder.Services.AddSingleton<AboutQuaraVelViewModel>();
        mauiAppBuilder.Services.AddSingleton<AllLocationsViewModel>();
        mauiAppBuilder.Services.AddSingleton<SupportViewModel>();
        mauiAppBuilder.Services.AddSingleton<TermsAndConditionsViewModel>();
        mauiAppBuilder.Services.AddTransient<CheckoutViewModel>();
        mauiAppBuilder.Services.AddTransient<CheckoutSuccessViewModel>();
        mauiAppBuilder.Services.AddTransient<ResetPasswordViewModel>();
        mauiAppBuilder.Services.AddSingleton<AccountSettingsViewModel>();
        mauiAppBuilder.Services.AddSingleton<AppWalkthroughViewModel>();
        mauiAppBuilder.Services.AddTransient<AccountInfoEditViewModel>();
        mauiAppBuilder.Services.AddTransient<ManagePassesViewModel>();
        mauiAppBuilder.Services.AddSingleton<DeleteAccountViewModel>();
        mauiAppBuilder.Services.AddSingleton<VerifyCredentialsViewModel>();
        mauiAppBuilder.Services.AddTransient<PaymentInfoEditViewModel>();
        mauiAppBuilder.Services.AddTransient<AccountActivityViewModel>();
        mauiAppBuilder.Services.AddSingleton<LoadingPageViewModel>();
        mauiAppBuilder.Services.AddTransient<RepairRequestPageViewModel>();
        mauiAppBuilder.Services.AddTransient<TripActivityDetailsViewModel>();
        mauiAppBuilder.Services.AddTransient<ReviewPurchaseViewModel>();
        mauiAppBuilder.Services.AddTransient<PassOptionsViewModel>();
        mauiAppBuilder.Services.AddTransient<PassDetailsViewModel>();

        mauiAppBuilder.Services.AddTransient<CreateProfileViewModel>();
        mauiAppBuilder.Services.AddTransient<EnterPhoneNumberViewModel>();
        mauiAppBuilder.Services.AddTransient<RiderAgreementViewModel>();
        mauiAppBuilder.Services.AddTransient<PaymentInfoViewModel>();
        mauiAppBuilder.Services.AddTransient<PhoneNumberVerificationViewModel>();
        mauiAppBuilder.Services.AddTransient<InAppPurchasesNotSupportedViewModel>();

        #endregion

        return mauiAppBuilder;
    }

    public static MauiAppBuilder RegisterViews(this MauiAppBuilder mauiAppBuilder)
    {
        mauiAppBuilder.Services.AddSingleton<MapPage>();
        mauiAppBuilder.Services.AddTransient<SigninPage>();
        mauiAppBuilder.Services.AddSingleton<InfoPage>();
        mauiAppBuilder.Services.AddSingleton<AboutProgramPage>();
        mauiAppBuilder.Services.AddSingleton<AboutQuaraVelPage>();
        mauiAppBuilder.Services.AddSingleton<SupportPage>();
        mauiAppBuilder.Services.AddSingleton<PassOptionsPage>();
        mauiAppBuilder.Services.AddSingleton<AllLocationsPage>();
        mauiAppBuilder.Services.AddSingleton<StationDetailsView>();
        mauiAppBuilder.Services.AddSingleton<TermsAndConditionsPage>();
        mauiAppBuilder.Services.AddTransient<CheckoutView>();
        mauiAppBuilder.Services.AddTransient<CheckoutSuccessView>();
        mauiAppBuilder.Services.AddTransient<AccountInfoEditPage>();
        mauiAppBuilder.Services.AddTransient<ManagePassesPage>();
        mauiAppBuilder.Services.AddTransient<AccountActivityPage>();
        mauiAppBuilder.Services.AddTransient<AccountSettingsPage>();
        mauiAppBuilder.Services.AddSingleton<ResetPasswordPage>();
        mauiAppBuilder.Services.AddSingleton<AccountSettingsPage>();
        mauiAppBuilder.Services.AddTransient<ResetPasswordPage>();
        mauiAppBuilder.Services.AddTransient<DeleteAccountPage>();
        mauiAppBuilder.Services.AddSingleton<AppWalkthroughPage>();
        mauiAppBuilder.Services.AddTransient<ManagePassesPage>();
        mauiAppBuilder.Services.AddTransient<VerifyCredentialsPage>();
        mauiAppBuilder.Services.AddTransient<PaymentInfoEditPage>();
        mauiAppBuilder.Services.AddSingleton<V3WalkthroughPage>();
        mauiAppBuilder.Services.AddTransient<RepairRequestPage>();
        mauiAppBuilder.Services.AddTransient<TripActivityDetailsPage>();

        mauiAppBuilder.Services.AddTransient<LoadingPage>(x =>
        {
            var viewModel = x.GetService<LoadingPageViewModel>();
            var shellHelper = x.GetService<IShellHelper>();
            var alertService = x.GetService<IAlertService>();
            var appResourceService = x.GetService<IAppResourceService>();
            return new LoadingPage(viewModel, shellHelper, alertService, appResourceService);
        });
        mauiAppBuilder.Services.AddTransient<ReviewPurchasePage>();
        mauiAppBuilder.Services.AddTransient<PaymentInfoPage>();
        mauiAppBuilder.Services.AddTransient<PassOptionsPage>();
        mauiAppBuilder.Services.AddTransient<PassDetailsPage>();

        mauiAppBuilder.Services.AddTransient<CreateProfilePage>();
        mauiAppBuilder.Services.AddTransient<EnterPhoneNumberPage>();
        mauiAppBuilder.Services.AddTransient<RiderAgreementPage>();
        mauiAppBuilder.Services.AddTransient<PhoneNumberVerificationPage>();
        mauiAppBuilder.Services.AddSingleton<InAppPurchasesNotSupportedPage>();

        return mauiAppBuilder;
    }

    private static MauiAppBuilder RegisterFirebase(this MauiAppBuilder builder)
    {
        builder.ConfigureLifecycleEvents(events =>
        {
#if IOS
            events.AddiOS(iOS => iOS.FinishedLaunching((app, launchOptions) =>
            {
                Firebase.Core.App.Configure();

                Crashlytics.SharedInstance.Init();
                Crashlytics.SharedInstance.SetCrashlyticsCollectionEnabled(true);
                Crashlytics.SharedInstance.SendUnsentReports();

                return false;
            }));
#endif
        });

        return builder;
    }
}
