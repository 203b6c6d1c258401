/*
 * Serves the signed-in rider's "/mobile/user" endpoints: each call gets the rider's token, builds
 * the address through the URI helper and sends the request through the request provider. Most
 * public methods catch every exception, write its message to the console and return null or false,
 * while UpdateUserCreditCardInfo and SendVerifyAccountEmail let failures through. GetUser,
 * PatchUserOptInPreferences and PatchUser store their tenant in _lastTenant, which
 * SendVerifyAccountEmail reuses.
 */
using System;
using System.Threading.Tasks;
using VelraTra.API.Helpers;
using VelraTra.API.Interfaces;
using VelraTra.Core;
using VelraTra.Core.Models.User;
using VelraTra.Models.User;

namespace VelraTra.API.Repositories
{
    /// <summary>
    /// The signed-in rider's account on the gateway, always with the rider's own token.
    /// </summary>
    public class AccountRepository : IAccountRepository
    {
        private readonly IRequestProvider _requestProvider;
        private readonly IAccessTokenProvider _accessTokenProvider;
        private readonly IUriHelper _uriHelper;

        /// <summary>
        /// Tenant of the last account call, for the calls that are given none.
        /// </summary>
        private string _lastTenant;

        public AccountRepository(IRequestProvider requestProvider, IAccessTokenProvider accessTokenProvider, IUriHelper uriHelper)
        {
            _requestProvider = requestProvider;
            _accessTokenProvider = accessTokenProvider;
            _uriHelper = uriHelper;
        }

        public async Task<(UserModel? loggedInUser, bool success)> GetUser(string tenant)
        {
            try
            {
                // Stored before anything can fail, so even a failed call changes the tenant
                // SendVerifyAccountEmail will use.
                _lastTenant = tenant;
                var accessToken = await _accessTokenProvider.GetAccessToken();
                // Nobody is signed in, which is not a failure.
                if (string.IsNullOrEmpty(accessToken))
                {
                    return (null, true);
                }

                var uri = _uriHelper.BuildGatewayUri("/mobile/user", tenant, null);
                var response = await _requestProvider.GetAsync<UserModel>(uri, accessToken);

                // Only Result is taken from the ServiceResult; with RequestProvider an empty body
                // gives a null user with success true.
                return (response.Result, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error in GetUser: " + ex.Message);
                return (null, false);
            }
        }

        /// <summary>
        /// Returns null when the request failed; a refused edit comes back with EditUserError.
        /// </summary>
        public async Task<EditUserResponse> EditUserInformation(string tenant, EditUserRequest request)
        {
            try
            {
                // PatchUser's result passes straight through, so an empty success body also gives
                // null.
                return await PatchUser(tenant, request);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error in EditUserInformation: " + ex.Message);
                return null;
            }
        }

        public async Task<bool> PatchUserOptInPreferences(string tenant, OptInPreferences optInPreferences)
        {
            try
            {
                _lastTenant = tenant;
                var accessToken = await _accessTokenProvider.GetAccessToken();
                var uri = _uriHelper.BuildGatewayUri("/mobile/user/preferences", tenant, null);
                var response = await _requestProvider.PatchAsync<OptInPreferences, EditUserResponse>(uri, optInPreferences, accessToken);

                // True when the body was empty or carried no ErrorList; an error list in a 4xx
                // body that RequestProvider returns instead of throwing gives false.
                return response?.ErrorList == null;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error in PatchUserOptInPreferences: " + ex.Message);
                return false;
            }
        }

        public async Task<EditUserResponse> UpdateUser(EditUserRequest request)
        {
            try
            {
                var response = await PatchUser(request.TenantName, request);

                // Traced: a null response has no ErrorList, so the caller gets a new empty
                // EditUserResponse; a response with an ErrorList gives null; any other response is
                // returned as is.
                return response?.ErrorList == null ? response ?? new EditUserResponse() : null;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error in UpdateUser: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Failures are thrown to the caller, which shows their message.
        /// </summary>
        public Task<EditUserResponse> UpdateUserCreditCardInfo(EditUserCreditCardRequest request, string tenant)
        {
            // The card request is passed where an EditUserRequest is expected; RequestProvider
            // serializes the runtime type, so the card fields go out too.
            return PatchUser(tenant, request);
        }

        public async Task SendVerifyAccountEmail(string username)
        {
            var accessToken = await _accessTokenProvider.GetAccessToken();
            // Before any tenant has been stored, _lastTenant is null, and UriHelper then puts the
            // path straight under the gateway; a null username becomes an empty query value.
            var uri = _uriHelper.BuildGatewayUri("/mobile/user/verifyemail", _lastTenant, "username=" + Uri.EscapeDataString(username ?? string.Empty));

            // An empty path leaves the built address unchanged; no body is sent and the reply is
            // ignored.
            await _requestProvider.PostAsync<object, object>(uri, null, accessToken, string.Empty);
        }

        private async Task<EditUserResponse> PatchUser(string tenant, EditUserRequest request)
        {
            _lastTenant = tenant;
            var accessToken = await _accessTokenProvider.GetAccessToken();
            var uri = _uriHelper.BuildGatewayUri("/mobile/user", tenant, null);

            return await _requestProvider.PatchAsync<EditUserRequest, EditUserResponse>(uri, request, accessToken);
        }
    }
}
