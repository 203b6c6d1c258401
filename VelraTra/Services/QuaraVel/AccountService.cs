/*
 * Wraps the gateway's account endpoints for the mobile client: profile, status, trips, statements,
 * account edits, password change and reset, card requests, renewal and registration. Each method
 * gets a bearer token from one of three auth providers on VellelorAppContext: UserAccess for reads
 * and the card request, UserModify for edits, password change and renewal, and AnonymousAccess for
 * registration and reset. It then builds a new HttpClient with that token and a JSON Accept
 * header, formats a URL from BaseGatewayUrl plus a tenant segment, and sends one request. The
 * response is folded into a ServiceResult whose ErrorMessage carries failures.
 * VellelorSettings.Instance is shared state: it supplies the tenant and claims, and GetUserAsync
 * writes the fetched user back into it.
 */
using System;
using System.Linq;

namespace VelraTra.Services.QuaraVel
{
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading;
    using System.Threading.Tasks;
    using Classes;
    using Extensions;
    using Models;
    using Newtonsoft.Json;
    using System.Text;

    /// <summary>
    /// Stateless static class. Every method reads its token, tenant and base URL from the app-wide
    /// singletons at call time, so changing CurrentUserTenant between calls changes which tenant
    /// the next request targets.
    /// </summary>
    public static class AccountService
    {
        #region GetUserAsync


        /// <summary>
        /// Fetches the signed-in user's profile and caches it as
        /// VellelorSettings.Instance.CurrentUser. Unlike the other methods there is no try/catch
        /// here, so exceptions from the token fetch, the HTTP call or deserialization reach the
        /// caller instead of becoming an ErrorMessage.
        /// </summary>
        public static async Task<ServiceResult<UserModel>> GetUserAsync()
        {
            // The read-scope token is used here. An error result or a blank token string both stop
            // the call before any request is made.
            var userAccessTokenResult = await VellelorAppContext.Instance.Auth.UserAccess.GetUserAccessToken();

            if (userAccessTokenResult.IsError || string.IsNullOrWhiteSpace(userAccessTokenResult.Result))
            {
                return new ServiceResult<UserModel> { ErrorMessage = AppResources.GetLocalizedString("NoAccessToken") };
            }

            string userAccessToken = userAccessTokenResult.Result;

            // Each call builds its own client and sets the bearer token on it. The Accept header
            // is cleared first and then set to JSON only.
            var httpClient = new HttpClient();            
            httpClient.SetBearerToken(userAccessToken);
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            string tenchant;
            // Tenant choice shared by most methods: the user's tenant wins when it has any
            // non-whitespace text; otherwise the system tenant is used. For example, a
            // CurrentUserTenant of "  " falls back to CurrentSystemTenant.
            if (string.IsNullOrWhiteSpace(VellelorSettings.Instance.CurrentUserTenant))
                tenchant = VellelorAppContext.Instance.CurrentSystemTenant;
            else
                tenchant = VellelorSettings.Instance.CurrentUserTenant;


            // Produces "{base}/{tenant}/mobile/user". The same path is sent as a PATCH by
            // EditAccountAsync.
            var url = string.Format("{0}/{1}/mobile/user", VellelorAppContext.Instance.BaseGatewayUrl, tenchant);
            HttpResponseMessage response = await httpClient.GetAsync(url);
            // The body is read before the status is checked, because both the success branch and
            // the 401 branch need it.
            string content = await response.Content
                                            .ReadAsStringAsync();
            if (response.IsSuccessStatusCode)
            {
                // A body of the JSON literal null deserializes to null, and the next line would
                // then throw NullReferenceException, which propagates because nothing here catches
                // it.
                var result = JsonConvert.DeserializeObject<UserModel>(content);
                // The server's user model is given the claims already held in settings, and the
                // combined object becomes the cached current user that other code reads.
                result.UserClaims = VellelorSettings.Instance.CurrentUserClaims;
                VellelorSettings.Instance.CurrentUser = result;
                return new ServiceResult<UserModel> { Result = result, ErrorMessage = string.Empty };
            }
            // On 401 the raw response body is passed through as the message, not a localized
            // string.
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                return new ServiceResult<UserModel> { ErrorMessage = content };
            }
            // Any other failure status reports only the HTTP reason phrase, for example "Not
            // Found" for 404.
            return new ServiceResult<UserModel> { Result = null, ErrorMessage = response.ReasonPhrase };
        }

        #endregion


        #region EditAccountAsync


        /// <summary>
        /// Sends a partial update of the user's account as a PATCH and returns the server's
        /// response model. Server-side validation errors are turned into user-facing messages
        /// through ErrorCodes.
        /// </summary>
        public static async Task<ServiceResult<EditAccountResponse>> EditAccountAsync(EditAccountDto dto)
        {
            try
            {

                // Edits use the UserModify token, not the read token used by GetUserAsync.
                var userAccessTokenResult = await VellelorAppContext.Instance.Auth.UserModify.GetUserAccessToken();

                if (userAccessTokenResult.IsError || string.IsNullOrWhiteSpace(userAccessTokenResult.Result))
                {
                    return new ServiceResult<EditAccountResponse> { ErrorMessage = AppResources.GetLocalizedString("NoAccessToken") };
                }

                string userAccessToken = userAccessTokenResult.Result;

                var httpClient = new HttpClient();
                httpClient.SetBearerToken(userAccessToken);
                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                string tenchant;
                if (string.IsNullOrWhiteSpace(VellelorSettings.Instance.CurrentUserTenant))
                    tenchant = VellelorAppContext.Instance.CurrentSystemTenant;
                else
                    tenchant = VellelorSettings.Instance.CurrentUserTenant;



                // NullValueHandling.Ignore leaves out every null property of the DTO. As a result,
                // only the fields the caller set are sent, which is what makes this a partial
                // update. The other methods serialize with defaults and send nulls explicitly.
                var jsonModel = JsonConvert.SerializeObject(dto,Formatting.None, 
                    new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

                var url = string.Format("{0}/{1}/mobile/user", VellelorAppContext.Instance.BaseGatewayUrl, tenchant);

                // PATCH to the same user path that GetUserAsync reads from.
                HttpResponseMessage response = await httpClient.PatchAsync(
                   url, new StringContent(jsonModel, Encoding.UTF8, "application/json"));
                string content = await response.Content
                                               .ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    // The success result leaves ErrorMessage at its default, whereas GetUserAsync
                    // sets it to an empty string.
                    var fetchedUser = JsonConvert.DeserializeObject<EditAccountResponse>(content);
                    return new ServiceResult<EditAccountResponse> { Result = fetchedUser};
                }
                else
                {
                    // On 401 the raw body is returned, skipping the error-list parsing below.
                    if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                    {
                        return new ServiceResult<EditAccountResponse> { ErrorMessage = content };
                    }
                    // Any non-401 failure is assumed to carry an ErrorListDto. An empty body, or
                    // one that deserializes to null, makes the next access throw
                    // NullReferenceException, which the catch turns into ex.Message.
                    var errors = JsonConvert.DeserializeObject<ErrorListDto>(content);
                    return new ServiceResult<EditAccountResponse>
                    {
                        ErrorMessage = string.Join("\r\n", errors.ErrorList.Select(e => {
                            return Classes.ErrorCodes.GetMessageForCode(e.ErrorCode);
                        }))
                    };
                }

            }
            catch (Exception ex)
            {
                // Any exception, including a network failure or malformed JSON, becomes a failed
                // result carrying the exception's message.
                return new ServiceResult<EditAccountResponse> { Result = null, ErrorMessage = ex.Message };
            }
        }

        #endregion

        #region trips

        /// <summary>
        /// Lists the user's trips for one calendar month via a GET with year and month in the query
        /// string.
        /// </summary>
        public static async Task<ServiceResult<List<TripResponse>>> GetTrips(int year, int month)
        {
            try
            {
                var userAccessTokenResult = await VellelorAppContext.Instance.Auth.UserAccess.GetUserAccessToken();

                if (userAccessTokenResult.IsError || string.IsNullOrWhiteSpace(userAccessTokenResult.Result))
                {
                    return new ServiceResult<List<TripResponse>> { ErrorMessage = AppResources.GetLocalizedString("NoAccessToken") };
                }

                string userAccessToken = userAccessTokenResult.Result;

                var httpClient = new HttpClient();
                httpClient.SetBearerToken(userAccessToken);
                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                string tenchant;
                if (string.IsNullOrWhiteSpace(VellelorSettings.Instance.CurrentUserTenant))
                    tenchant = VellelorAppContext.Instance.CurrentSystemTenant;
                else
                    tenchant = VellelorSettings.Instance.CurrentUserTenant;

                // Year and month are written into the query unchanged, with no range check, so a
                // month of 0 or 13 reaches the server as-is.
                var url = string.Format("{0}/{1}/mobile/user/trips?year={2}&month={3}", 
                    VellelorAppContext.Instance.BaseGatewayUrl, tenchant, year, month);
                HttpResponseMessage response = await httpClient.GetAsync(url);
                string content = await response.Content
                                                .ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    // A JSON array maps to the list. An empty array yields an empty list, not an
                    // error.
                    var result = JsonConvert.DeserializeObject<List<TripResponse>>(content);
                    return new ServiceResult<List<TripResponse>> { Result = result };
                }
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    return new ServiceResult<List<TripResponse>> { ErrorMessage = content };
                }
                // Non-401 failures carry only the reason phrase. The body was read but is not used
                // here.
                return new ServiceResult<List<TripResponse>> { ErrorMessage = response.ReasonPhrase };

            }
            catch (Exception ex)
            {
                // Exceptions from the token fetch as well as from the request are caught, because
                // the try begins before the token call.
                return new ServiceResult<List<TripResponse>> { ErrorMessage = ex.Message };
            }
        }

        #endregion


        #region ChangePasswordAsync


        /// <summary>
        /// Changes the signed-in user's password with a PUT and reports success as Result = true.
        /// </summary>
        public static async Task<ServiceResult<bool>> ChangePasswordAsync(ChangePasswordDto changePasswordDto)
        {
            // These argument checks sit outside the try, so their exceptions reach the caller
            // rather than being turned into a ServiceResult.
            if (changePasswordDto == null)
            {
                throw new ArgumentNullException("changePasswordDto");
            }

            // Only Password is checked. An empty string is rejected just like null.
            if (string.IsNullOrEmpty(changePasswordDto.Password))
            {
                throw new Exception("A value for changePasswordDto.Password is required.");
            }

            try
            {

                // The password change uses the UserModify token.
                var userAccessTokenResult = await VellelorAppContext.Instance.Auth.UserModify.GetUserAccessToken();

                if (userAccessTokenResult.IsError || string.IsNullOrWhiteSpace(userAccessTokenResult.Result))
                {
                    return new ServiceResult<bool> { ErrorMessage = AppResources.GetLocalizedString("NoAccessToken") };
                }

                string userAccessToken = userAccessTokenResult.Result;

                var httpClient = new HttpClient();
                httpClient.SetBearerToken(userAccessToken);
                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                string tenchant;
                if (string.IsNullOrWhiteSpace(VellelorSettings.Instance.CurrentUserTenant))
                    tenchant = VellelorAppContext.Instance.CurrentSystemTenant;
                else
                    tenchant = VellelorSettings.Instance.CurrentUserTenant;


                // Serialized with default settings, so null properties of the DTO are sent as JSON
                // nulls.
                var jsonModel = JsonConvert.SerializeObject(changePasswordDto);

                // PUT to "{base}/{tenant}/mobile/user/password". The tenant comes from the same
                // user-or-system choice used elsewhere.
                HttpResponseMessage response = await httpClient.PutAsync(
                    string.Format("{0}/{1}/mobile/user/password", VellelorAppContext.Instance.BaseGatewayUrl, tenchant),
                    new StringContent(jsonModel, Encoding.UTF8, "application/json"));
                if (response.IsSuccessStatusCode)
                {
                    return new ServiceResult<bool> { Result = true };
                }
                // The body is read only on 401. Other responses are judged by status alone.
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    string content = await response.Content
                                              .ReadAsStringAsync();
                    return new ServiceResult<bool> { ErrorMessage = content };
                }
                // Any other failure sets Result to false explicitly and reports the reason phrase.
                return new ServiceResult<bool> { Result = false, ErrorMessage = response.ReasonPhrase };
            }
            catch (Exception ex)
            {
                // Exceptions also yield Result = false, so a caller can test Result alone to
                // detect failure.
                return new ServiceResult<bool> { Result = false, ErrorMessage = ex.Message };
            }
        }


        #endregion ChangePasswordAsync
        

        #region GetUserStatusAsync


        /// <summary>
        /// Reads the user's status object from the status endpoint, using the read token.
        /// </summary>
        public static async Task<ServiceResult<UserStatus>> GetUserStatus()
        {
            try
            {
                // Inside the try, so a throwing token provider also becomes an ErrorMessage.
                var userAccessTokenResult = await VellelorAppContext.Instance.Auth.UserAccess.GetUserAccessToken();

                if (userAccessTokenResult.IsError || string.IsNullOrWhiteSpace(userAccessTokenResult.Result))
                {
                    return new ServiceResult<UserStatus> { ErrorMessage = AppResources.GetLocalizedString("NoAccessToken") };
                }

                string userAccessToken = userAccessTokenResult.Result;

                var httpClient = new HttpClient();
                httpClient.SetBearerToken(userAccessToken);
                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                string tenchant;
                if (string.IsNullOrWhiteSpace(VellelorSettings.Instance.CurrentUserTenant))
                    tenchant = VellelorAppContext.Instance.CurrentSystemTenant;
                else
                    tenchant = VellelorSettings.Instance.CurrentUserTenant;

                // GET "{base}/{tenant}/mobile/user/status".
                HttpResponseMessage response = await httpClient.GetAsync(string.Format("{0}/{1}/mobile/user/status", VellelorAppContext.Instance.BaseGatewayUrl, tenchant));
                string content = await response.Content
                                               .ReadAsStringAsync();
                if (response.IsSuccessStatusCode)
                {
                    // The status is returned as deserialized. Unlike the profile, it is not cached
                    // in settings.
                    var userInfo = JsonConvert.DeserializeObject<UserStatus>(content);
                    return new ServiceResult<UserStatus> { Result = userInfo };
                }
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    return new ServiceResult<UserStatus> { ErrorMessage = content };
                }
                return new ServiceResult<UserStatus> { Result = null, ErrorMessage = response.ReasonPhrase };
            }
            catch (Exception ex)
            {
                return new ServiceResult<UserStatus> { Result = null, ErrorMessage = ex.Message };
            }
        }


        #endregion


        #region PutCardIdRequestAsync


        /// <summary>
        /// Requests a membership card for the current user with the API.
        /// Even if an exception occurs, the result will have MemberCardPutResult.Failed set on the Result property,
        /// with the error message set on the ErrorMessage property.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static async Task<ServiceResult<MemberCardPutResult>> PutMemberCardRequestAsync(MemberCardPutRequest model)
        {
            // The result object is created before the try, so every branch and the catch fill in
            // the same instance. Result is set to a MemberCardPutResult value on each return path.
            var result = new ServiceResult<MemberCardPutResult>();

            try
            {
                // Blocks the current thread for up to 5000 ms until the read token is no longer
                // being fetched. The boolean returned by SpinUntil is ignored, so after a timeout
                // execution continues and asks for the token anyway.
                SpinWait.SpinUntil(() => VellelorAppContext.Instance.Auth.UserAccess.IsDoneFetchingToken, 5000);

                var userAccessTokenResult = await VellelorAppContext.Instance.Auth.UserAccess.GetUserAccessToken();

                if (userAccessTokenResult.IsError || string.IsNullOrWhiteSpace(userAccessTokenResult.Result))
                {
                    result.Result = MemberCardPutResult.Failed;
                    result.ErrorMessage = AppResources.GetLocalizedString("NoAccessToken");
                    return result;
                }

                string userAccessToken = userAccessTokenResult.Result;

                var httpClient = new HttpClient();
                httpClient.SetBearerToken(userAccessToken);
                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                var jsonModel = JsonConvert.SerializeObject(model);
                // Always targets CurrentSystemTenant; CurrentUserTenant is never consulted for
                // this call.
                HttpResponseMessage response = await httpClient.PutAsync(
                                                  string.Format("{0}/{1}/mobile/user/card", VellelorAppContext.Instance.BaseGatewayUrl, VellelorAppContext.Instance.CurrentSystemTenant),
                                                  new StringContent(jsonModel, Encoding.UTF8, "application/json"));

                if (response.IsSuccessStatusCode)
                {
                    result.Result = MemberCardPutResult.Succeeded;
                    return result;
                }

                else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
                {
                    // Only a 400 response body is inspected. It is matched by plain substring
                    // search on the raw text, not by parsing JSON.
                    var content = await response.Content.ReadAsStringAsync();
                    // This marker is tested first, so a body containing both markers is reported
                    // as UserHasAnActiveCard.
                    if (content.Contains("UserHasAnActiveCard"))
                    {
                        result.Result = MemberCardPutResult.UserHasAnActiveCard;
                        result.ErrorMessage = AppResources.GetLocalizedString("RequestRfidHasActiveCardFailure");
                        return result;
                    }
                    // The second recognised marker. Each match returns a specific enum value and a
                    // localized message of its own.
                    if (content.Contains("InvalidMembershipType"))
                    {
                        result.Result = MemberCardPutResult.InvalidMembershipType;
                        result.ErrorMessage = AppResources.GetLocalizedString("RequestRfidInvalidMembershipTypeFailure");
                        return result;
                    }
                }
                // Reached for any non-success status other than 400, and for a 400 whose body
                // matches neither marker. Both end as Failed with the generic localized message.
                result.Result = MemberCardPutResult.Failed;
                result.ErrorMessage = AppResources.GetLocalizedString("UnknownErrorOccurred");
                return result;
            }
            catch (Exception ex)
            {
                // Exceptions also map to Failed, with the exception's own message rather than a
                // localized one.
                result.Result = MemberCardPutResult.Failed;
                result.ErrorMessage = ex.Message;
                return result;
            }
        }


        #endregion


        #region PostMembershipRenewalAsync


        /// <summary>
        /// Submits a membership renewal as a POST and returns the server's registration response.
        /// Server-side validation errors are translated through ErrorCodes.
        /// </summary>
        public static async Task<ServiceResult<MembershipRegistrationResponse>> PostMembershipRenewalAsync(MembershipRegistrationDto dto)
        {
            try
            {
                // Waits, blocking the current thread, for up to 5000 ms on the UserModify
                // provider. The wait result is not checked before the token is requested.
                SpinWait.SpinUntil(() => VellelorAppContext.Instance.Auth.UserModify.IsDoneFetchingToken, 5000);

                // Renewal uses the UserModify token, while the URL below uses only the system
                // tenant.
                var userAccessTokenResult = await VellelorAppContext.Instance.Auth.UserModify.GetUserAccessToken();

                if (userAccessTokenResult.IsError || string.IsNullOrWhiteSpace(userAccessTokenResult.Result))
                {
                    return new ServiceResult<MembershipRegistrationResponse> { ErrorMessage = AppResources.GetLocalizedString("NoAccessToken") };
                }

                string userAccessToken = userAccessTokenResult.Result;

                var httpClient = new HttpClient();
                httpClient.SetBearerToken(userAccessToken);
                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                var jsonModel = JsonConvert.SerializeObject(dto);
                // POST "{base}/{system tenant}/mobile/renewal".
                HttpResponseMessage response = await httpClient.PostAsync(
                                                  string.Format("{0}/{1}/mobile/renewal", VellelorAppContext.Instance.BaseGatewayUrl, VellelorAppContext.Instance.CurrentSystemTenant),
                                                  new StringContent(jsonModel, Encoding.UTF8, "application/json"));

                // Read for every status, because the success, 401 and error-list branches all use
                // it.
                var content = await response.Content.ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    var fetchedRenewal = JsonConvert.DeserializeObject<MembershipRegistrationResponse>(content);
                    return new ServiceResult<MembershipRegistrationResponse> { Result = fetchedRenewal };
                }
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    return new ServiceResult<MembershipRegistrationResponse> { ErrorMessage = content };
                }

                // Unlike EditAccountAsync, a null result or an empty list is handled below instead
                // of throwing.
                var errors = JsonConvert.DeserializeObject<ErrorListDto>(content);

                string msg = null;
                // Each error code is mapped to a message and the messages are joined with CRLF.
                // Two codes give two lines, and no codes fall back to the localized
                // renewal-failure text. A body that is not JSON makes deserialization throw, and
                // that case ends in the catch.
                if (errors != null && errors.ErrorList != null && errors.ErrorList.Any())
                {
                    msg = string.Join("\r\n", errors.ErrorList.Select(e => {
                        return Classes.ErrorCodes.GetMessageForCode(e.ErrorCode);
                    }));
                }
                else
                    msg = AppResources.GetLocalizedString("FailedRenewal");

                // Failed renewals carry only the message; Result stays null.
                return new ServiceResult<MembershipRegistrationResponse> { ErrorMessage = msg };
            }
            catch (Exception ex)
            {
                return new ServiceResult<MembershipRegistrationResponse>
                {
                    ErrorMessage = ex.Message
                };
            }
        }

        #endregion
        

        #region GetUserStatementsAsync


        /// <summary>
        /// Lists the user's statements for one calendar month. It follows the same token, tenant
        /// and status handling as GetTrips, against the statements path.
        /// </summary>
        public static async Task<ServiceResult<List<UserStatementResponse>>> GetUserStatements(int year, int month)
        {
            try
            {
                // Read-scope token; a missing or errored token returns the localized NoAccessToken
                // message without sending a request.
                var userAccessTokenResult = await VellelorAppContext.Instance.Auth.UserAccess.GetUserAccessToken();

                if (userAccessTokenResult.IsError || string.IsNullOrWhiteSpace(userAccessTokenResult.Result))
                {
                    return new ServiceResult<List<UserStatementResponse>> { ErrorMessage = AppResources.GetLocalizedString("NoAccessToken") };
                }

                string userAccessToken = userAccessTokenResult.Result;

                var httpClient = new HttpClient();                
                httpClient.SetBearerToken(userAccessToken);
                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                string tenchant;
                if (string.IsNullOrWhiteSpace(VellelorSettings.Instance.CurrentUserTenant))
                    tenchant = VellelorAppContext.Instance.CurrentSystemTenant;
                else
                    tenchant = VellelorSettings.Instance.CurrentUserTenant;

                // Produces "{base}/{tenant}/mobile/user/statements?year=…&month=…". Both values
                // are inserted as plain integers with no range check.
                var url = string.Format("{0}/{1}/mobile/user/statements?year={2}&month={3}",
                    VellelorAppContext.Instance.BaseGatewayUrl, tenchant, year, month);

                HttpResponseMessage response = await httpClient.GetAsync(url);
                string content = await response.Content
                                               .ReadAsStringAsync();
                // A successful response with a JSON array becomes the list; the JSON literal null
                // would leave Result null with no error.
                if (response.IsSuccessStatusCode)
                {
                    var userInfo = JsonConvert.DeserializeObject<List<UserStatementResponse>>(content);
                    return new ServiceResult<List<UserStatementResponse>> { Result = userInfo };
                }
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    return new ServiceResult<List<UserStatementResponse>> { ErrorMessage = content };
                }
                // Non-401 failures surface the reason phrase only.
                return new ServiceResult<List<UserStatementResponse>> { ErrorMessage = response.ReasonPhrase };
            }
            catch (Exception ex)
            {
                return new ServiceResult<List<UserStatementResponse>> { ErrorMessage = ex.Message };
            }
        }


        #endregion


        #region PostRegistrationAsync


        /// <summary>
        /// Registers a new membership using an anonymous token, so it can run before any user has
        /// signed in.
        /// </summary>
        public static async Task<ServiceResult<MembershipRegistrationResponse>> PostRegistrationAsync(MembershipRegistrationDto dto)
        {
            try
            {
                // Blocks for up to 5000 ms on the anonymous provider, then continues whether or
                // not fetching finished.
                SpinWait.SpinUntil(() => VellelorAppContext.Instance.Auth.AnonymousAccess.IsDoneFetchingToken, 5000);

                // Anonymous access is read through GetAccessToken rather than GetUserAccessToken.
                // The same error-or-blank check applies.
                var tokenResult = await VellelorAppContext.Instance.Auth.AnonymousAccess.GetAccessToken();

                if (tokenResult.IsError || string.IsNullOrWhiteSpace(tokenResult.Result))
                {
                    return new ServiceResult<MembershipRegistrationResponse> { ErrorMessage = AppResources.GetLocalizedString("NoAccessToken") };
                }

                string token = tokenResult.Result;

                var httpClient = new HttpClient();
                httpClient.SetBearerToken(token);
                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                var jsonModel = JsonConvert.SerializeObject(dto);
                // POST "{base}/{system tenant}/mobile/registration". There is no user yet, so no
                // user tenant is involved.
                var url = string.Format("{0}/{1}/mobile/registration", VellelorAppContext.Instance.BaseGatewayUrl, VellelorAppContext.Instance.CurrentSystemTenant);
                HttpResponseMessage response = await httpClient.PostAsync(
                    url,
                    new StringContent(jsonModel, Encoding.UTF8, "application/json"));
                string content = await response.Content
                                    .ReadAsStringAsync();
                if (response.IsSuccessStatusCode)
                {
                    var result = JsonConvert.DeserializeObject<MembershipRegistrationResponse>(content);
                    return new ServiceResult<MembershipRegistrationResponse> { Result = result };
                }
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    return new ServiceResult<MembershipRegistrationResponse> { ErrorMessage = content };
                }

                // Error handling matches PostMembershipRenewalAsync, but falls back to the
                // localized FailedRegistration text.
                var errors = JsonConvert.DeserializeObject<ErrorListDto>(content);

                string msg = null;
                // The null checks cover a body that deserializes to null and an ErrorListDto
                // without a list, so both reach the fallback message.
                if (errors != null && errors.ErrorList != null && errors.ErrorList.Any())
                {
                    msg = string.Join("\r\n", errors.ErrorList.Select(e => {
                        return Classes.ErrorCodes.GetMessageForCode(e.ErrorCode);
                    }));
                }
                else
                    msg = AppResources.GetLocalizedString("FailedRegistration");

                // On failure only ErrorMessage is set, and Result stays null.
                return new ServiceResult<MembershipRegistrationResponse> { ErrorMessage = msg };
                
            }
            catch (Exception ex)
            {
                return new ServiceResult<MembershipRegistrationResponse>
                {
                    ErrorMessage = ex.Message
                };
            }
        }


        #endregion PostRegistrationAsync


        #region ResetPasswordAsync
        
        /// <summary>
        /// N.B. This requests use an ANONYMOUS auth grant type!!!
        /// Specify "UserName _or_ Email" on the object.
        /// </summary>
        /// <returns></returns>
        public static async Task<ServiceResult<bool>> ResetPasswordAsync(ResetPasswordDto resetPasswordDto, string tenant)
        {
            // The null DTO is logged through VellelorAnswers before the exception is thrown. The
            // check is outside any try, so the exception reaches the caller.
            if (resetPasswordDto == null)
            {
                Classes.VellelorAnswers.LogErrorMessage("ArgumentNullException: ResetPasswordAsync");
                throw new ArgumentNullException("resetPasswordDto");
            }

            // Either field suffices. The call is rejected only when both UserName and Email are
            // null or empty.
            if (string.IsNullOrEmpty(resetPasswordDto.UserName) && string.IsNullOrEmpty(resetPasswordDto.Email))
            {
                throw new Exception("A value for resetPasswordDto.UserName _or_ resetPasswordDto.Email is required.");
            }
            // The anonymous token is fetched outside the try, so an exception from the provider
            // propagates to the caller. A token that is an error or blank still returns
            // NoAccessToken. There is no SpinWait here, unlike PostRegistrationAsync.
            var tokenResult = await VellelorAppContext.Instance.Auth.AnonymousAccess.GetAccessToken();

            if (tokenResult.IsError || string.IsNullOrWhiteSpace(tokenResult.Result))
            {
                return new ServiceResult<bool> { ErrorMessage = AppResources.GetLocalizedString("NoAccessToken") };
            }

            string token = tokenResult.Result;

            // Only the HTTP part is guarded. Failures from here on become Result = false with the
            // exception message.
            try
            {
                var httpClient = new HttpClient();
                httpClient.SetBearerToken(token);
                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                var jsonModel = JsonConvert.SerializeObject(resetPasswordDto);

                // The tenant comes from the parameter, not from settings, so a reset can target
                // any tenant the caller names.
                HttpResponseMessage response = await httpClient.PutAsync(
                    string.Format("{0}/{1}/mobile/user/password/reset", VellelorAppContext.Instance.BaseGatewayUrl, tenant),
                    new StringContent(jsonModel, Encoding.UTF8, "application/json"));

                if (response.IsSuccessStatusCode)
                {
                    return new ServiceResult<bool> { Result = true };
                }
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    return new ServiceResult<bool> { ErrorMessage = content };
                }
                // Any non-401 failure gives Result = false and the reason phrase; the body is
                // never read on this path.
                return new ServiceResult<bool> { Result = false, ErrorMessage = response.ReasonPhrase };
            }
            catch (Exception ex)
            {
                return new ServiceResult<bool> { Result = false, ErrorMessage = ex.Message };
            }

        }


        #endregion ResetPasswordAsync
    }
}
