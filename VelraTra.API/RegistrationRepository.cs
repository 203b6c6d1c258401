/*
 * Maps the gateway's replies to pass purchases onto one RegistrationStatus value. Registration and
 * renewal share PostRegistration, which builds the address for its path and reads a
 * MobileRegistrationResponse. An added pass instead reads a separate error array and maps it on
 * its own.
 */
using System.Linq;
using System.Threading.Tasks;
using VelraTra.API.Helpers;
using VelraTra.API.Interfaces;
using VelraTra.Core;
using VelraTra.Core.Models;
using VelraTra.Core.Models.Registration;

namespace VelraTra.API.Repositories
{
    /// <summary>
    /// Pass purchases on the gateway. A new rider registers with the anonymous token; renewals and
    /// added passes use the signed-in rider's token. Request failures are thrown to the caller.
    /// </summary>
    public class RegistrationRepository : IRegistrationRepository
    {
        private readonly IRequestProvider _requestProvider;
        private readonly IAccessTokenProvider _accessTokenProvider;
        private readonly IUriHelper _uriHelper;

        public RegistrationRepository(IRequestProvider requestProvider, IAccessTokenProvider accessTokenProvider, IUriHelper uriHelper)
        {
            _requestProvider = requestProvider;
            _accessTokenProvider = accessTokenProvider;
            _uriHelper = uriHelper;
        }

        public async Task<RegistrationStatus> RegisterUser(MobileRegistrationRequestV3Model request, string tenant)
        {
            var accessToken = await _accessTokenProvider.GetAnonymousAccessToken();
            return await PostRegistration("/mobile/registration", request, tenant, accessToken);
        }

        public async Task<RegistrationStatus> MembershipRenewal(MobileRegistrationRequestV3Model request, string tenant)
        {
            var accessToken = await _accessTokenProvider.GetAccessToken();
            return await PostRegistration("/mobile/renewal", request, tenant, accessToken);
        }

        public async Task<RegistrationStatus> AdditionalPassPurchase(AdditionalMemberships request, string tenant)
        {
            var accessToken = await _accessTokenProvider.GetAccessToken();
            var uri = _uriHelper.BuildGatewayUri("/mobile/additionalmemberships", tenant, null);
            var response = await _requestProvider.PostAsync<AdditionalMemberships, AdditionalMembershipsResponse>(uri, request, accessToken, string.Empty);

            // A null response, which RequestProvider gives for an empty success body, or an empty
            // Errors array counts as success.
            if (response?.Errors == null || response.Errors.Length == 0)
            {
                return RegistrationStatus.Success;
            }
            // Example: errors with codes "PaymentError" and "Expired" give PaymentError, the same
            // value as Declined; any list without that exact, case-sensitive code gives
            // ProcessingError.
            return response.Errors.Any(e => e.ErrorCode == "PaymentError") ? RegistrationStatus.PaymentError : RegistrationStatus.ProcessingError;
        }

        /// <summary>
        /// An error list without a failed status counts as a processing error.
        /// </summary>
        private async Task<RegistrationStatus> PostRegistration(string path, MobileRegistrationRequestV3Model request, string tenant, string accessToken)
        {
            var uri = _uriHelper.BuildGatewayUri(path, tenant, null);
            // With RequestProvider, a 4xx reply that reads as a MobileRegistrationResponse comes
            // back here rather than throwing, so its status and ErrorList decide the outcome.
            var response = await _requestProvider.PostAsync<MobileRegistrationRequestV3Model, MobileRegistrationResponse>(uri, request, accessToken, string.Empty);

            if (response == null)
            {
                // An empty success body leaves nothing to read, so the outcome is unknown rather
                // than success.
                return RegistrationStatus.UnknownError;
            }
            // Only a Success status is overridden: a reply with an ErrorList and Declined stays
            // Declined, and one with a failed status and no ErrorList keeps that status.
            if (response.ErrorList != null && response.RegistrationStatus == RegistrationStatus.Success)
            {
                return RegistrationStatus.ProcessingError;
            }
            return response.RegistrationStatus;
        }
    }
}
