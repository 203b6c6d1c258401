/*
 * Groups the OpenID authority and its discovery document with the brokers for anonymous access,
 * user access and user modification.
 */
namespace VelraTra.Services.QuaraVel.OidcClient
{
    public class AuthorizationSettings
    {
        public string Authority { get; set; }

        public OpenIdConfiguration Configuration { get; set; }

        public AnonymousTokenBroker AnonymousAccess { get; set; }

        public UserTokenBroker UserAccess { get; set; }

        public UserTokenBroker UserModify { get; set; }
    }
}
