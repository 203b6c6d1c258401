/*
 * Models an OpenID Connect discovery document. Each property is bound by Newtonsoft to its
 * standard snake_case key. Collection properties stay null when their key is missing from the
 * document, so readers must handle null as well as empty. One field keeps its values as a single
 * string through a custom converter.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace VelraTra.Services.QuaraVel.OidcClient
{
    public class OpenIdConfiguration
    {
        /// <summary>
        /// Identifier of the provider, which the tokens it issues carry as their issuer.
        /// </summary>
        [JsonProperty("issuer")]
        public string Issuer { get; set; }

        /// <summary>
        /// URL the user's browser opens to sign in and approve an authorization request.
        /// </summary>
        [JsonProperty("authorization_endpoint")]
        public string AuthorizationEndpoint { get; set; }

        /// <summary>
        /// URL where an authorization code, a refresh token or client credentials are exchanged for
        /// tokens.
        /// </summary>
        [JsonProperty("token_endpoint")]
        public string TokenEndpoint { get; set; }

        [JsonProperty("token_endpoint_auth_methods_supported")]
        public ICollection<string> TokenEndpointAuthMethodsSupported { get; set; }

        [JsonProperty("token_endpoint_auth_signing_alg_values_supported")]
        public ICollection<string> TokenEndpointAuthSigningAlgValuesSupported { get; set; }

        /// <summary>
        /// URL that returns claims about the user when it is called with that user's access token.
        /// </summary>
        [JsonProperty("userinfo_endpoint")]
        public string UserinfoEndpoint { get; set; }

        [JsonProperty("introspection_endpoint")]
        public string IntrospectionEndpoint { get; set; }

        [JsonProperty("check_session_iframe")]
        public string CheckSessionIFrame { get; set; }

        /// <summary>
        /// URL that ends the user's session at the provider.
        /// </summary>
        [JsonProperty("end_session_endpoint")]
        public string EndSessionEndpoint { get; set; }

        /// <summary>
        /// URL of the provider's public signing keys, used to check token signatures.
        /// </summary>
        [JsonProperty("jwks_uri")]
        public string JwksUri { get; set; }

        [JsonProperty("registration_endpoint")]
        public string RegistrationEndpoint { get; set; }

        [JsonProperty("scopes_supported")]
        public ICollection<string> ScopesSupported { get; set; }

        [JsonProperty("response_types_supported")]
        public ICollection<string> ResponseTypesSupported { get; set; }

        /// <summary>
        /// Authentication context values the provider accepts in a request's acr_values parameter.
        /// </summary>
        [JsonProperty("acr_values_supported")]
        public ICollection<string> AcrValuesSupported { get; set; }

        [JsonProperty("subject_types_supported")]
        public ICollection<string> SubjectTypesSupported { get; set; }

        [JsonProperty("userinfo_signing_alg_values_supported")]
        public ICollection<string> UserinfoSigningAlgValuesSupported { get; set; }

        /// <summary>
        /// Held as one string rather than a collection, with its JSON form handled by
        /// SpaceJoinedStringConverter. Code reading it must not expect a list like the neighbouring
        /// *_values_supported fields.
        /// </summary>
        [JsonProperty("userinfo_encryption_alg_values_supported")]
        [JsonConverter(typeof(VelraTra.Core.Models.Service.OpenIdConfiguration.SpaceJoinedStringConverter))]
        public string UserinfoEncryptionAlgValuesSupported { get; set; }

        [JsonProperty("userinfo_encryption_enc_values_supported")]
        public ICollection<string> UserinfoEncryptionEncValuesSupported { get; set; }

        [JsonProperty("id_token_signing_alg_values_supported")]
        public ICollection<string> IdTokenSigningAlgValuesSupported { get; set; }

        [JsonProperty("id_token_encryption_alg_values_supported")]
        public ICollection<string> IdTokenEncryptionAlgValuesSupported { get; set; }

        [JsonProperty("id_token_encryption_enc_values_supported")]
        public ICollection<string> IdTokenEncryptionEncValuesSupported { get; set; }

        [JsonProperty("request_object_signing_alg_values_supported")]
        public ICollection<string> RequestObjectSigningAlgValuesSupported { get; set; }

        [JsonProperty("display_values_supported")]
        public ICollection<string> DisplayValuesSupported { get; set; }

        [JsonProperty("claim_types_supported")]
        public ICollection<string> ClaimTypesSupported { get; set; }

        [JsonProperty("claims_supported")]
        public ICollection<string> ClaimsSupported { get; set; }

        /// <summary>
        /// A missing key deserializes to false.
        /// </summary>
        [JsonProperty("claims_parameter_supported")]
        public bool ClaimsParameterSupported { get; set; }

        /// <summary>
        /// URL of human-readable documentation for the provider.
        /// </summary>
        [JsonProperty("service_documentation")]
        public string ServiceDocumentation { get; set; }

        [JsonProperty("ui_locales_supported")]
        public ICollection<string> UiLocalesSupported { get; set; }
    }
}
