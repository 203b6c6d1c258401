/*
 * Single app-wide context holding the identity provider settings, the gateway, map, payment and
 * push configuration, and mutable session state such as the current system, location name and
 * platform. A static constructor creates the one instance. Its constructor builds three token
 * brokers: an anonymous client-credential broker, a user-read broker, and a user-modify broker
 * created without refresh-token support. Other code, such as Settings, reads build flags and the
 * user broker through Instance.
 */
using System;
using VelraTra.Classes.Interfaces;
using VelraTra.Models;
using VelraTra.Services.QuaraVel.OidcClient;

namespace VelraTra.Classes
{
    public class VellelorAppContext : Interfaces.IAppContext
    {
        private const string OidcAuthorityUrl = "https://id.bikeshare.example";

        //Client
        private const string OidcClientCredentialFlowClientId = "YOUR_CLIENT_CREDENTIAL_CLIENT_ID";
        private const string OidcClientCredentialFlowClientSecret = "YOUR_CLIENT_CREDENTIAL_CLIENT_SECRET";
        /// <summary>
        /// Scope requested by the anonymous client-credential broker. The user brokers below each
        /// request their own scope sets, and only the user-read one includes offline_access.
        /// </summary>
        private const string OidcClientCredentialFlowScope = "mobile:modify mobile:read registration:read system:read quaravel_program";

        //User Read
        private const string OidcUserReadHybridFlowClientId = "YOUR_USER_READ_CLIENT_ID";
        private const string OidcUserReadHybridFlowClientSecret = "YOUR_USER_READ_CLIENT_SECRET";
        private const string OidcUserReadHybridFlowScope = "openid profile user:read mobile:modify offline_access mobile:read quaravel_program";
        private const string OidcUserReadHybridFlowRedirectUrl = "com.example.mobileapp://oauth2redirect";
        /// <summary>
        /// "code id_token" selects the OpenID Connect hybrid flow, which returns an authorization
        /// code and an ID token together.
        /// </summary>
        private const string OidcUserReadHybridFlowResponseType = "code id_token";

        //User Edit
        private const string OidcUserEditHybridFlowClientId = "YOUR_USER_EDIT_CLIENT_ID";
        private const string OidcUserEditHybridFlowClientSecret = "YOUR_USER_EDIT_CLIENT_SECRET";
        private const string OidcUserEditHybridFlowScope = "openid profile user:read mobile:modify user:modify mobile:read quaravel_program";
        private const string OidcUserEditHybridFlowRedirectUrl = "com.example.mobileapp://oauth2redirect";
        private const string OidcUserEditHybridFlowResponseType = "code id_token";

        private const string PushGcmSenderIdValue = "YOUR_GCM_SENDER_ID";
        private const string PushNotificationHubPathValue = "YOUR_NOTIFICATION_HUB_PATH";
        private const string PushNotificationHubConnectionStringValue = "Endpoint=sb://your-namespace.servicebus.windows.net/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=YOUR_SHARED_ACCESS_KEY";

        private const string MapboxApiKeyValue = "YOUR_MAPBOX_API_KEY";

        private const string StripeApiKeyValue = "YOUR_STRIPE_PUBLISHABLE_KEY";

        public bool NeedsToDisplayLocationSelection { get; set; } = true;

        public bool IsDashFieldTrialBuild { get; set; } = true;

        /// <summary>
        /// Starts at DateTimeOffset.MinValue, earlier than any real time, until a checkout time is
        /// assigned.
        /// </summary>
        public DateTimeOffset LastCheckoutDateTimeOffset { get; set; } = DateTimeOffset.MinValue;

        public UiTestSettings UiTestSettings { get; set; } = new UiTestSettings();

        private const string _bikeShareSystemsUrl = "https://gateway.bikeshare.example/mobile/systems";

        private string _bikeShareSystemUrl;

        private const string _baseGatewayUrl = "https://gateway.bikeshare.example";

        /// <summary>
        /// Typed as IAppContext, so callers see only the interface members through Instance.
        /// </summary>
        private static IAppContext _instance;

        /// <summary>
        /// Protected, so outside code obtains the context only through Instance or a subclass.
        /// </summary>
        protected VellelorAppContext()
        {
            Auth = new AuthorizationSettings
            {
                Authority = OidcAuthorityUrl,
                AnonymousAccess = new AnonymousTokenBroker("AnonymousAccess", OidcClientCredentialFlowClientId, OidcClientCredentialFlowClientSecret, OidcClientCredentialFlowScope),
                UserAccess = new UserTokenBroker("UserAccess", OidcUserReadHybridFlowClientId, OidcUserReadHybridFlowClientSecret, OidcUserReadHybridFlowScope, OidcUserReadHybridFlowRedirectUrl, OidcUserReadHybridFlowResponseType),
                UserModify = new UserTokenBroker("UserModify", OidcUserEditHybridFlowClientId, OidcUserEditHybridFlowClientSecret, OidcUserEditHybridFlowScope, OidcUserEditHybridFlowRedirectUrl, OidcUserEditHybridFlowResponseType, supportsRefreshTokens: false)
            };
        }

        /// <summary>
        /// Runs once before the type is first used, so _instance is set before Instance can be
        /// read.
        /// </summary>
        static VellelorAppContext()
        {
            _instance = new VellelorAppContext();
        }

        public static IAppContext Instance
        {
            get { return _instance; }
        }

        public string WebServiceBaseUrlGbfs { get; set; }

        public string MapboxApiKey => MapboxApiKeyValue;

        public string BikeShareSystemsUrl => _bikeShareSystemsUrl;

        /// <summary>
        /// Cached on first read. It drops the last character of BikeShareSystemsUrl, turning a path
        /// ending in "systems" into one ending in "system".
        /// </summary>
        public string BikeShareSystemUrl => _bikeShareSystemUrl ?? (_bikeShareSystemUrl = _bikeShareSystemsUrl.Substring(0, _bikeShareSystemsUrl.Length - 1));

        public string BaseGatewayUrl => _baseGatewayUrl;

        public string StripeApiKey => StripeApiKeyValue;

        public string CurrentSystemId { get; set; }

        public string CurrentSystemTenant { get; set; }

        public string CurrentLocationName { get; set; }

        public Platform Platform { get; set; }

        public SystemInfoModel CurrentSystemInfo { get; set; }

        /// <summary>
        /// Set only by the constructor, so the same broker objects are kept from then on.
        /// </summary>
        public AuthorizationSettings Auth { get; private set; }

        public bool IsWorldsBuild { get; set; }

        public string PushGcmSenderId => PushGcmSenderIdValue;

        public string PushNotificationHubPath => PushNotificationHubPathValue;

        public string PushNotificationHubConnectionString => PushNotificationHubConnectionStringValue;

        public bool IsDebuggableBuild { get; set; }

        /// <summary>
        /// Signs out the user-read and user-modify brokers and leaves the anonymous broker
        /// untouched.
        /// </summary>
        public void ResetSecureStorage()
        {
            Auth.UserAccess.SignOut();
            Auth.UserModify.SignOut();
        }
    }
}
