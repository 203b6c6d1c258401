/*
 * Holds the string keys used to look up app resource values such as service base URLs, token
 * endpoints, client credentials, the auth callback URL and the map key. Each constant's value is
 * its own name without the trailing "Key".
 */
namespace VelraTra.Classes
{
    public class AppResourceDictionary
    {
        public const string WebServiceBaseUrlGbfsKey = "WebServiceBaseUrlGbfs";
        public const string WebServiceBaseUrlQuaraVelKey = "WebServiceBaseUrlQuaraVel";
        public const string BikeShareSystemsUrlKey = "BikeShareSystemsUrl";
        public const string AuthenticationTokenUrlKey = "AuthenticationTokenUrl";
        public const string AuthorizeUrlKey = "AuthorizeUrl";
        public const string BaseGatewayUrlKey = "BaseGatewayUrl";
        public const string TokenClientIdKey = "TokenClientId";
        public const string TokenClientSecretKey = "TokenClientSecret";
        public const string HybridAuthCallbackUrlKey = "HybridAuthCallbackUrl";
        /// <summary>
        /// The name ends in "KeyKey" because the resource key itself is "MapboxApiKey", and every
        /// constant here appends "Key" to its resource key.
        /// </summary>
        public const string MapboxApiKeyKey = "MapboxApiKey";
    }
}
