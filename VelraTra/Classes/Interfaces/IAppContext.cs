/*
 * Declares two settings contracts. The first covers app-wide context: service URLs, API keys, the
 * selected bike-share system, platform, build flags and push-notification settings. The second
 * covers per-user state: login, the chosen location, language, onboarding and payment flags. Both
 * are interfaces only, so storage, defaults and persistence depend on the implementing class.
 */
using System;
using VelraTra.Models;
using VelraTra.Services.QuaraVel.OidcClient;

namespace VelraTra.Classes.Interfaces
{
    public interface IAppContext
    {
        /// <summary>
        /// Unlike the other URLs, this one has a setter, so callers can change it at run time
        /// through the interface.
        /// </summary>
        string WebServiceBaseUrlGbfs { get; set; }
        string MapboxApiKey { get; }
        string StripeApiKey { get; }
        string BikeShareSystemsUrl { get; }
        string BikeShareSystemUrl { get; }
        string CurrentSystemId { get; set; }
        string CurrentSystemTenant { get; set; }
        string CurrentLocationName { get; set; }

        string BaseGatewayUrl { get; }

        bool NeedsToDisplayLocationSelection { get; set; }

        Platform Platform { get; set; }

        SystemInfoModel CurrentSystemInfo { get; set; }

        AuthorizationSettings Auth { get; }

        bool IsWorldsBuild { get; set; }
        bool IsDashFieldTrialBuild { get; set; }

        DateTimeOffset LastCheckoutDateTimeOffset { get; set; }
        string PushGcmSenderId { get; }
        string PushNotificationHubPath { get; }
        string PushNotificationHubConnectionString { get; }

        bool IsDebuggableBuild { get; }

        UiTestSettings UiTestSettings { get; set; }

        void ResetSecureStorage();
    }

    public interface IVellelorSettings
    {
        bool IsFirstRun { get; set; }

        bool HasFinishedWalkthrough { get; set; }

        StoredSelectedLocation SelectedLocation { get; set; }

        bool IsPaymentEnabled { get; }

        UserModel CurrentUser { get; set; }
        /// <summary>
        /// CurrentUserClaims, CurrentUserTenant and IsUserLoggedIn have getters only, so callers
        /// cannot set them through this interface.
        /// </summary>
        UserClaims CurrentUserClaims { get; }
        string CurrentUserTenant { get; }
        bool IsUserLoggedIn { get; }
        bool RefreshAutomatically { get; set; }
        bool IsLanguageEnglish { get; set; }
        bool IsRegisteredForPush { get; set; }
        bool AreDashBikesEnabled { get; set; }
        string CurrentLanguageCulture { get; set; }
        UserStatus UserStatus { get; set; }
    }
}
