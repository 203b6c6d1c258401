/*
 * Wraps gateway HTTP endpoints for systems, checkout, membership plans, promo codes, user
 * accounts, push registration, repairs and trips into typed async calls. Each public method
 * follows the same path: it picks the caller's cancellation token or the field fallback, gets an
 * anonymous or a user access token from the token provider, and builds a gateway URI from a path,
 * a tenant and a query string. It then sends the request through the request provider. Three
 * lookups go through a per-instance memory cache keyed by method name and ids. The methods differ
 * mainly in how they handle error lists and exceptions: some map known error codes to enum values,
 * some turn failures into default results, and some log and rethrow.
 */
using VelraTra.API.Helpers;
using VelraTra.API.Interfaces;
using VelraTra.Core;
using VelraTra.Core.Models;
using VelraTra.Core.Models.Kiosk;
using VelraTra.Core.Models.Membership;
using VelraTra.Core.Models.Repair;
using VelraTra.Core.Models.System;
using VelraTra.Core.Models.Trip;
using VelraTra.Core.Models.User;
using VelraTra.Core.Services;
using VelraTra.Models.Membership;
using VelraTra.Models.User;
using Microsoft.Extensions.Caching.Memory;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Threading.Tasks;

namespace VelraTra.API.Repositories
{
    /// <summary>
    /// Stateless apart from the private cache and the fallback token, so callers may invoke methods
    /// in any order; none depends on another having run first.
    /// </summary>
    public class PortalRepository : IPortalRepository
    {
        private readonly IRequestProvider _requestProvider;
        private readonly IAccessTokenProvider _accessTokenProvider;
        private readonly IAppConfigurationService _appConfigurationService;
        private readonly IUriHelper _uriHelper;

        /// <summary>
        /// Created in the constructor and owned by this instance, so cached entries live only as
        /// long as the repository and are not shared with other instances.
        /// </summary>
        private MemoryCache _memoryCache;
        /// <summary>
        /// A default-constructed token can never be cancelled, so requests made without a caller
        /// token run until the request provider finishes or fails.
        /// </summary>
        private CancellationToken _cancelToken = new();

        public PortalRepository(IRequestProvider requestProvider,
                                IAccessTokenProvider accessTokenProvider,
                                IAppConfigurationService appConfigurationService, 
                                IUriHelper uriHelper)
        {
            _requestProvider = requestProvider;
            _accessTokenProvider = accessTokenProvider;
            _appConfigurationService = appConfigurationService;
            _uriHelper = uriHelper;

            // Each repository builds its own cache with default options, which means two instances
            // fetch and cache the same system independently.
            _memoryCache = new MemoryCache(new MemoryCacheOptions());
        }


        public async Task<List<SystemSummary>> GetSystemSummaries(CancellationToken ct = default(CancellationToken))
        {
            // Every method starts with this line: a token the caller supplied wins, otherwise the
            // field fallback is used.
            ct = ct != default(CancellationToken) ? ct : _cancelToken;
            var accessToken = await _accessTokenProvider.GetAnonymousAccessToken();

            // The summary path is fixed to program 2 and passes an empty tenant and no query,
            // unlike the per-system calls below.
            var uri = _uriHelper.BuildGatewayUri("/programs/2/systems/summary", "", null);
            var response = await _requestProvider.GetAsync<List<SystemSummary>>(uri, accessToken, ct);

            // GetAsync returns a wrapper, and only its Result is handed back, so a null Result
            // reaches the caller unchanged.
            return response.Result;
        }

        public async Task<SystemModel> GetSystem(string systemId, string? tenant = null, bool forceRefresh = false, CancellationToken ct = default(CancellationToken))
        {
            ct = ct != default(CancellationToken) ? ct : _cancelToken;
            var accessToken = await _accessTokenProvider.GetAnonymousAccessToken();

            // The URI is built before the cache lookup, and bool formatting makes the query read
            // "forceRefresh=True" or "forceRefresh=False".
            var uri = _uriHelper.BuildGatewayUri("/mobile/system/" + systemId, tenant, $"forceRefresh={forceRefresh}");
            // The key holds only the system id, so systemId "abc" maps to "GetSystem:abc" whatever
            // tenant is passed; the one-minute lifetime and the forceRefresh flag go to the cache
            // helper as its last arguments.
            return await _memoryCache.GetCacheOrPopulateForAsync("GetSystem:" + systemId, async () =>
            {
                // ConfigureAwait(false) keeps the continuation inside the cached factory from
                // resuming on the caller's context.
                var response = await _requestProvider.GetAsync<SystemModel>(uri, accessToken, ct).ConfigureAwait(false);
                return response.Result;
            },TimeSpan.FromMinutes(1), null, false, forceRefresh);
        }

        public async Task<SystemStatus?> GetSystemStatus(string systemId, string? tenant = null, bool forceRefresh = false, CancellationToken ct = default(CancellationToken))
        {
            ct = ct != default(CancellationToken) ? ct : _cancelToken;
            var accessToken = await _accessTokenProvider.GetAnonymousAccessToken();

            var uri = _uriHelper.BuildGatewayUri("/mobile/system/" + systemId + "/status", tenant, $"forceRefresh={forceRefresh}");
            // Same caching pattern as GetSystem, with a separate "GetSystemStatus:" prefix so
            // status and system entries for one id never overwrite each other.
            return await _memoryCache.GetCacheOrPopulateForAsync("GetSystemStatus:" + systemId, async () =>
            {
                var response = await _requestProvider.GetAsync<SystemStatus>(uri, accessToken, ct).ConfigureAwait(false);
                return response.Result;
            }, TimeSpan.FromMinutes(1), null, false, forceRefresh);
        }


        public async Task<List<MembershipPlan>> GetMembershipPlans(string systemId, string? tenant = null, CancellationToken ct = default(CancellationToken))
        {
            ct = ct != default(CancellationToken) ? ct : _cancelToken;
            var accessToken = await _accessTokenProvider.GetAnonymousAccessToken();

            // Plans are fetched fresh on every call; no cache entry is used here.
            var uri = _uriHelper.BuildGatewayUri("/mobile/system/" + systemId + "/membershipPlans", tenant, null);
            var response = await _requestProvider.GetAsync<List<MembershipPlan>>(uri, accessToken, ct);

            return response.Result;
        }

        public async Task<EulaModel> GetEula(string systemId, string tenant, string languageCode = "en-us", CancellationToken ct = default(CancellationToken))
        {
            ct = ct != default(CancellationToken) ? ct : _cancelToken;
            var accessToken = await _accessTokenProvider.GetAnonymousAccessToken();

            // tenant is lower-cased with the current culture before use, so a null tenant throws
            // here instead of reaching the URI helper; the language code goes into the query
            // unescaped, as in "lang=en-us".
            var uri = _uriHelper.BuildGatewayUri("/mobile/" + systemId + "/eula", tenant.ToLower(), "lang=" + languageCode);
            var response = await _requestProvider.GetAsync<EulaModel>(uri, accessToken, ct);

            return response.Result;
        }

        /// <summary>
        /// Needs a signed-in user, since it asks for a full access token rather than an anonymous
        /// one.
        /// </summary>
        public async Task<CheckoutBikeResponse> StartBikeCheckout(Core.Models.Checkout.CheckoutDetails checkoutDetails, string tenant, CancellationToken ct = default(CancellationToken))
        {
            try
            {
                ct = ct != default(CancellationToken) ? ct : _cancelToken;
                var accessToken = await _accessTokenProvider.GetAccessToken();

                var uri = _uriHelper.BuildGatewayUri("/2/mobile/checkout", tenant.ToLower(), null);

                // The request carries exactly one model filter, built from the single BikeModel in
                // the checkout details.
                var checkoutRequestBody = new Core.Models.Checkout.CheckoutBikeRequest
                {
                    DockNumber = checkoutDetails.DockNumber,
                    StationId = checkoutDetails.StationId,
                    ModelFilters = new BikeModel[] { checkoutDetails.BikeModel }
                };

                // PostAsync returns the response object directly rather than a wrapper with
                // Result, which is why the null check and ErrorList reads below work on response
                // itself.
                var response = await _requestProvider.PostAsync<Core.Models.Checkout.CheckoutBikeRequest,
                    CheckoutBikeResponse>(uri, checkoutRequestBody, accessToken, string.Empty, ct);

                if (response == null)
                {
                    throw new Exception($"Error in StartBikeCheckout, response is null.");
                }

                // A null ErrorList means success and skips to the plain return. Known codes are
                // matched by substring in a fixed order: a declined checkout wins over an
                // unavailable bike, and that wins over an expired request. The first match sets
                // CheckoutError and a Failed status and returns without throwing.
                if (response.ErrorList != null)
                {
                    var checkoutDeclined = response.ErrorList.Where(x => x.ErrorCode != null && x.ErrorCode.Contains("CheckoutDeclined")).ToList();
                    if (checkoutDeclined.Count() > 0)
                    {
                        response.CheckoutError = MobileCheckoutError.Declined;
                        response.Status = CheckoutBikeStatus.Failed.ToString();
                        return response;
                    }

                    var checkoutBikeUnavailable = response.ErrorList.FirstOrDefault(x => x.ErrorCode != null && x.ErrorCode.Contains("BikeNotAvailable"));
                    if (checkoutBikeUnavailable != null)
                    {
                        response.CheckoutError = MobileCheckoutError.BikeNoLongerAvailable;
                        response.Status = CheckoutBikeStatus.Failed.ToString();
                        return response;
                    }

                    var dockNotResponding = response.ErrorList.FirstOrDefault(x => x.ErrorCode != null && x.ErrorCode.Contains("RequestExpired"));
                    if (dockNotResponding != null)
                    {
                        response.CheckoutError = MobileCheckoutError.DockNoLongerResponding;
                        response.Status = CheckoutBikeStatus.Failed.ToString();
                        return response;
                    }

                    // Any error list that matches none of the three codes ends here, including a
                    // non-null list with no entries.
                    throw new Exception($"Error in {nameof(StartBikeCheckout)}, View errors list for more details {response.ErrorList}.");
                }

                return response;
            }
            catch (Exception ex)
            {
                // Every failure is logged and then rethrown unchanged, so callers still see the
                // original exception, including the ones thrown above.
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        public async Task<CheckoutProgressResponse> GetCheckoutProgressStatus(Guid checkoutId, string tenant, CancellationToken ct = default(CancellationToken))
        {
            ct = ct != default(CancellationToken) ? ct : _cancelToken;
            // Uses the user token because progress is read for the checkout id returned from a
            // started checkout.
            var accessToken = await _accessTokenProvider.GetAccessToken();

            var uri = _uriHelper.BuildGatewayUri($"/mobile/checkout/{checkoutId}", tenant.ToLower(), null);
            var response = await _requestProvider.GetAsync<CheckoutProgressResponse>(uri, accessToken, ct);

            return response.Result;
        }

        public async Task<Station?> RefreshStationDetails(string systemId, int programId, int kioskId, string? tenant, CancellationToken ct = default(CancellationToken))
        {
            ct = ct != default(CancellationToken) ? ct : _cancelToken;
            var accessToken = await _accessTokenProvider.GetAnonymousAccessToken();

            // The system, program and kiosk ids travel in the query string; the gateway path
            // itself is fixed.
            var uri = _uriHelper.BuildGatewayUri("/3/mobile/stationRefresh", tenant, $"systemId={systemId}&programId={programId}&kioskId={kioskId}");
            // The key omits systemId and tenant, so programId 2 and kioskId 15 give
            // "RefreshStationDetails-2-15". Entries last fifteen seconds. The last argument is the
            // literal true where GetSystem passes its forceRefresh flag.
            return await _memoryCache.GetCacheOrPopulateForAsync($"{nameof(RefreshStationDetails)}-{programId}-{kioskId}", async () =>
            {
                var response = await _requestProvider.GetAsync<Station>(uri, accessToken, ct).ConfigureAwait(false);
                return response.Result;
            }, TimeSpan.FromSeconds(15), null, false, true);
        }

        public async Task<ValidatePromotionCodeResponse> ValidatePromoCode(string promoCode, string planId, string tenant, string email, CancellationToken ct = default(CancellationToken))
        {
            try
            {
                ct = ct != default(CancellationToken) ? ct : _cancelToken;
                var accessToken = await _accessTokenProvider.GetAnonymousAccessToken();
                // Only email is escaped; for promoCode "SAVE10", planId "3" and a null email the
                // query is "promoCode=SAVE10&planId=3". An empty email still adds "&email=".
                var parameters = "promoCode=" + promoCode + "&planId=" + planId;
                if (email != null)
                {
                    parameters += "&email=" + Uri.EscapeDataString(email);
                }
                var uri = _uriHelper.BuildGatewayUri($"/mobile/promocode", tenant, parameters);
                var response = await _requestProvider.GetAsync<ValidatePromotionCodeResponse>(uri, accessToken, ct);

                // Any non-null ErrorList gives IsValid false, whether or not a known code matches.
                // The three named checks only decide which early return is taken, and IsValid
                // becomes true only when the list is null.
                if (response.Result.ErrorList != null)
                {
                    // Codes are matched by substring against the enum member names, so an error
                    // code that contains "InvalidCodeError" counts even with extra text around it.
                    var invalidCode = response.Result.ErrorList.Where(x => x.ErrorCode != null && x.ErrorCode.Contains(PromoCodeValidationErrors.InvalidCodeError.ToString())).ToList();
                    if (invalidCode.Count() > 0)
                    {
                        response.Result.IsValid = false;
                        return response.Result;
                    }

                    var invalidUse = response.Result.ErrorList.Where(x => x.ErrorCode != null && x.ErrorCode.Contains(PromoCodeValidationErrors.InvalidUseError.ToString())).ToList();
                    if (invalidUse.Count() > 0)
                    {
                        response.Result.IsValid = false;
                        return response.Result;
                    }

                    var errorRetrievingCode = response.Result.ErrorList.Where(x => x.ErrorCode != null && x.ErrorCode.Contains(PromoCodeValidationErrors.ErrorRetrievingCode.ToString())).ToList();
                    if (errorRetrievingCode.Count() > 0)
                    {
                        response.Result.IsValid = false;
                        return response.Result;
                    }

                    // The error list contains something unexpected, so mark the response as invalid.
                    response.Result.IsValid = false;
                    return response.Result;
                }

                // IsValid is set on the returned object itself, overwriting whatever value came
                // back from the gateway.
                response.Result.IsValid = true;

                return response.Result;
            }
            catch (Exception ex)
            {
                // Every exception, including a null Result reached above, is logged and turned
                // into a fresh response with IsValid false, so this method does not throw to its
                // caller.
                Console.WriteLine("Error in ValidatePromoCode, message: " + ex.Message);
                return new ValidatePromotionCodeResponse { IsValid = false };
            }
        }


        public async Task<ValidateEmailResponse> ValidateEmail(string email, string systemId, string tenant, CancellationToken ct = default(CancellationToken))
        {
            ct = ct != default(CancellationToken) ? ct : _cancelToken;
            var accessToken = await _accessTokenProvider.GetAnonymousAccessToken();

            // The email is sent as the username query value and escaped; systemId is appended as
            // given.
            var uri = _uriHelper.BuildGatewayUri($"/validation", tenant, "username=" + Uri.EscapeDataString(email) + "&systemId=" + systemId);
            var response = await _requestProvider.GetAsync<ValidateEmailResponse>(uri, accessToken, ct);

            return response.Result;
        }

        public async Task<PasswordResetResponse> PasswordReset(PasswordReset passwordResetRequest, string tenant, CancellationToken ct = default(CancellationToken))
        {
            try
            {
                ct = ct != default(CancellationToken) ? ct : _cancelToken;
                var accessToken = await _accessTokenProvider.GetAnonymousAccessToken();
                var uri = _uriHelper.BuildGatewayUri($"/mobile/user/password/reset", tenant.ToLower(), null);

                // Success depends only on PutAsync finishing without an exception, because no
                // response body is read.
                await _requestProvider.PutAsync(uri, passwordResetRequest, accessToken, ct);

                return new PasswordResetResponse()
                {
                    IsSuccess = true,
                };
            }
            catch (Exception e)
            {
                // Any failure, from token retrieval to the PUT, becomes IsSuccess false after the
                // message is logged.
                Console.WriteLine("Error in PasswordReset. Message: " + e.Message);
                return new PasswordResetResponse()
                {
                    IsSuccess = false
                };
            }
        }

        public async Task<VerificationCode> RequestSmsCode(RequestVerificationCode requestVerificationCode, string tenant, CancellationToken ct = default(CancellationToken))
        {
            ct = ct != default(CancellationToken) ? ct : _cancelToken;
            var accessToken = await _accessTokenProvider.GetAnonymousAccessToken();

            // Unlike most methods here, there is no try block, so token, URI and request
            // exceptions go straight to the caller.
            var uri = _uriHelper.BuildGatewayUri("/mobile/smscode", tenant.ToLower(), null);
            return await _requestProvider.PostAsync<RequestVerificationCode, VerificationCode>
                (uri, requestVerificationCode, accessToken, string.Empty, ct);
        }

        public async Task<DeleteUserResponse?> DeleteUserAccount(string tenant, CancellationToken ct = default(CancellationToken))
        {
            try
            {
                ct = ct != default(CancellationToken) ? ct : _cancelToken;
                // Deleting the account uses the signed-in user's token; the path names no user, so
                // the token identifies the account.
                var accessToken = await _accessTokenProvider.GetAccessToken();

                var uri = _uriHelper.BuildGatewayUri($"/mobile/user", tenant.ToLower(), null);
                var response = await _requestProvider.DeleteAsync<DeleteUserResponse>(uri, accessToken, ct);

                // Outstanding fees are checked before an account block, so a user with both gets
                // HasFees. Any other error list, empty or not, reaches the throw below.
                if (response.ErrorList != null)
                {
                    var delinquentUser = response.ErrorList.Where(x => x.ErrorCode != null && x.ErrorCode.Contains("UserIsDelinquent")).ToList();
                    if (delinquentUser.Any())
                    {
                        response.DeleteError = DeleteUserAccountErrors.HasFees;
                        return response;
                    }

                    var blockedUser = response.ErrorList.Where(x => x.ErrorCode != null && x.ErrorCode.Contains("UserIsBlocked")).ToList();
                    if (blockedUser.Any())
                    {
                        response.DeleteError = DeleteUserAccountErrors.HasBlockOnAccount;
                        return response;
                    }

                    throw new Exception($"Error in {nameof(DeleteUserAccount)}, View errors list for more details {response.ErrorList}.");
                }

                // A null ErrorList counts as a successful delete, and DeleteError is cleared so
                // callers can test it for null.
                response.DeleteError = null;
                return response;
            }
            catch (Exception ex)
            {
                // Logs and rethrows, so a null response or an unmatched error still surfaces as an
                // exception.
                Console.WriteLine("Error in DeleteUserAccount. Message: " + ex.Message);
                throw;
            }
        }

        public async Task<PushRegistrationResponse?> RegisterPushUser(MobilePushUserModel mobilePushUser, string tenant, CancellationToken ct = default(CancellationToken))
        {
            try
            {
                ct = ct != default(CancellationToken) ? ct : _cancelToken;
                var accessToken = await _accessTokenProvider.GetAnonymousAccessToken();
                var uri = _uriHelper.BuildGatewayUri("/mobile/registerPushUser", tenant, null);

                // We pass string.empty as the path, since the uri is already built up at this point.
                var response = await _requestProvider.PostAsync<MobilePushUserModel, PushRegistrationResponse>
                    (uri, mobilePushUser, accessToken, string.Empty, ct);

                // A null response is turned into a failure object, so callers never receive null
                // on this path.
                return response ?? new PushRegistrationResponse
                {
                    IsSuccess = false,
                    Message = "Error in registering user for push notifications."
                };
            }
            catch (Exception ex)
            {
                // Every exception is caught and its message is copied into the failure response
                // instead of being rethrown.
                return new PushRegistrationResponse { IsSuccess = false, Message = ex.Message };
            }
        }

        public async Task<DeletePushRegistrationResponse?> DeletePushUser(string registrationToken, string tenant, CancellationToken ct = default(CancellationToken))
        {
            try
            {
                ct = ct != default(CancellationToken) ? ct : _cancelToken;
                var accessToken = await _accessTokenProvider.GetAnonymousAccessToken();
                // The registration token goes into the query unescaped after the trailing-slash
                // path.
                var uri = _uriHelper.BuildGatewayUri("/mobile/deletePushUser/", tenant.ToLower(), "registrationToken=" + registrationToken);

                // We pass null as the body since this is a delete and we don't have a body to send.
                // We pass string.empty as the path, since the uri is already built up at this point.
                var resp = await _requestProvider.DeleteAsync<DeletePushRegistrationResponse?>
                   (uri, null, accessToken, string.Empty, ct);

                // Mirrors RegisterPushUser: a null result or any exception is reported through
                // IsSuccess false and a message.
                return resp ?? new DeletePushRegistrationResponse
                {
                    IsSuccess = false,
                    Message = "Error in deleting push registration."
                };
            }
            catch (Exception ex)
            {
                return new DeletePushRegistrationResponse { IsSuccess = false, Message = ex.Message };
            }
        }

        public async Task<List<MobileTrip>?> GetMobileTrips(string tenant, int count = 100, CancellationToken ct = default(CancellationToken))
        {
            try
            {
                ct = ct != default(CancellationToken) ? ct : _cancelToken;
                var accessToken = await _accessTokenProvider.GetAccessToken();

                // count goes straight into the query, so the default gives "count=100"; no bound
                // is checked here.
                var uri = _uriHelper.BuildGatewayUri($"/2/mobile/user/latesttrips", tenant.ToLower(), $"count={count}");
                var response = await _requestProvider.GetAsync<List<MobileTrip>>(uri, accessToken, ct);

                // A null Result is returned as null, while an exception returns an empty list, so
                // callers may see either form for no trips.
                return response.Result;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error getting the user's latest trips. {ex.Message}");
                return new List<MobileTrip>();
            }
        }

        public async Task<RepairOptionsResponse?> GetRepairOptions(string tenant, CancellationToken ct = default(CancellationToken))
        {
            try
            {
                ct = ct != default(CancellationToken) ? ct : _cancelToken;
                var accessToken = await _accessTokenProvider.GetAnonymousAccessToken();

                // Issue types are read with the anonymous token, so no sign-in is needed to list
                // repair options.
                var uri = _uriHelper.BuildGatewayUri($"/renteradvisory/issuetypes", tenant.ToLower(), null);
                var response = await _requestProvider.GetAsync<RepairOptionsResponse>(uri, accessToken, ct);

                return response.Result;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error in GetRepairOptions: " + ex.Message);
                // Failures give null here, unlike SubmitRepairRequest, which returns a failure
                // object.
                return null;
            }
        }

        public async Task<RepairRequestResponse> SubmitRepairRequest(RepairRequest repairRequest, string tenant, CancellationToken ct = default(CancellationToken))
        {
            try
            {
                ct = ct != default(CancellationToken) ? ct : _cancelToken;
                var accessToken = await _accessTokenProvider.GetAnonymousAccessToken();

                var uri = _uriHelper.BuildGatewayUri($"/renteradvisory/repairrequest", tenant.ToLower(), null);
                // The provider's response is returned as is, so a null from the provider reaches
                // the caller.
                return await _requestProvider.PostAsync<RepairRequest, RepairRequestResponse>
                    (uri, repairRequest, accessToken, string.Empty, ct);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error in SubmitRepairRequest: " + ex.Message);
                // Exceptions become Success false with a fixed message; the original exception
                // text goes only to the console.
                return new RepairRequestResponse()
                {
                    Success = false,
                    Message = "Error caught when submitting repair request"
                };
            }
        }

        public async Task<ActivitySummary?> GetUserActivitySummary(string tenant, DateTime? cursor, int count = 100, CancellationToken ct = default(CancellationToken))
        {
            try
            {
                // A missing cursor means the current UTC time, so the first page starts from now.
                cursor ??= DateTime.UtcNow;

                ct = ct != default(CancellationToken) ? ct : _cancelToken;
                var accessToken = await _accessTokenProvider.GetAccessToken();

                // The cursor is written in the culture-invariant round-trip date form and escaped.
                var uri = _uriHelper.BuildGatewayUri($"/mobile/user/activities", tenant.ToLower(), $"count={count}&cursor={Uri.EscapeDataString(cursor.Value.ToString("o", CultureInfo.InvariantCulture))}");
                var response = await _requestProvider.GetAsync<ActivitySummary>(uri, accessToken);

                return response.Result;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error in GetUserActivitySummary, message: " + ex.Message);
                // Any failure yields an empty ActivitySummary rather than null, even though the
                // return type allows null.
                return new ActivitySummary();
            }
        }
    }
}
