/*
 * Wraps the gateway's checkout endpoints in static async calls that return a ServiceResult whose
 * Result or ErrorMessage carries the outcome. Most calls fetch the user's access token, build a
 * bearer-authorized JSON HttpClient, send one request and parse the reply. In the checkout and
 * status calls, transport exceptions yield their message and a 401 yields the raw body. Other
 * failure statuses map each ErrorCode in an ErrorListDto to a message, joined by CRLF.
 * GetUserHttpClient builds the client that the caller passes into GetDashCheckoutStatus.
 * ValidateCheckoutAsync keeps a static cached result behind a one-slot semaphore, and
 * OnNextCheckoutValidationRefreshCache makes its next call go back to the server.
 */
using VelraTra.Classes;
using VelraTra.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace VelraTra.Services.QuaraVel
{
	public static class CheckoutService
	{
		/// <summary>
		/// Camel-case contract resolver, used to serialize the dash checkout body and to read the
		/// dash status response.
		/// </summary>
		private static readonly JsonSerializerSettings JsonCamelCaseSerializerSettings = new JsonSerializerSettings
		{
			ContractResolver = new CamelCasePropertyNamesContractResolver()
		};

		#region Validate Checkout

		/// <summary>
		/// One-slot semaphore, so only one ValidateCheckoutAsync call at a time reads or writes the
		/// two cache fields below.
		/// </summary>
		private static readonly SemaphoreSlim _sem = new SemaphoreSlim(1);
		/// <summary>
		/// Starts true, so the first validation skips the cache. It is set false after a successful
		/// fetch and back to true by OnNextCheckoutValidationRefreshCache.
		/// </summary>
		private static bool _updateCachedValidationCheckoutResult { get; set; } = true;

		/// <summary>
		/// Last successful validation response. It is also returned when a later request gets a
		/// non-success status.
		/// </summary>
		private static ValidateCheckoutResponse _cachedCheckoutValidationResponse;
		/// <summary>
		/// Dock numbers that CheckoutBikeAsync intercepts: it answers them with fixed responses and
		/// sends no request.
		/// </summary>
		const int CheckoutDockNumberSuccessNoRemainingCheckouts = 77;
		const int CheckoutDockNumberSuccessOneRemainingCheckout = 78;
		const int CheckoutDockNumberNotAvailable = 88;
		const int CheckoutDockNumberInactiveAccount = 99;

		public static void OnNextCheckoutValidationRefreshCache()
		{
			// Only flips the flag. The cached response stays and is still returned if the forced
			// refresh gets a non-success status.
			_updateCachedValidationCheckoutResult = true;
		}

		/// <summary>
		/// Posts the dto to the tenant's mobile/checkout endpoint unless its DockNumber is one of
		/// the four constants above. Example: DockNumber 78 returns success with one checkout
		/// remaining, next price 3 and trip 1234, without fetching a token.
		/// </summary>
		public static async Task<ServiceResult<CheckoutBikeResponse>> CheckoutBikeAsync(CheckoutBikeDto dto)
		{
			var responseWrapper = new ServiceResult<CheckoutBikeResponse>();

			if (dto.DockNumber == CheckoutDockNumberSuccessNoRemainingCheckouts
				|| dto.DockNumber == CheckoutDockNumberSuccessOneRemainingCheckout
				|| dto.DockNumber == CheckoutDockNumberNotAvailable
				|| dto.DockNumber == CheckoutDockNumberInactiveAccount)
			{
				CheckoutBikeResponse responseGoodness = null;

				switch (dto.DockNumber)
				{
					case CheckoutDockNumberSuccessNoRemainingCheckouts:
						responseGoodness = new CheckoutBikeResponse
						{
							CheckoutsRemaining = 0,
							NextCheckoutPrice = 0,
							Status = "success",
							TripId = 1234
						};
						break;
					case CheckoutDockNumberSuccessOneRemainingCheckout:
						responseGoodness = new CheckoutBikeResponse
						{
							CheckoutsRemaining = 1,
							NextCheckoutPrice = 3,
							Status = "success",
							TripId = 1234
						};
						break;
					case CheckoutDockNumberNotAvailable:
						responseGoodness = new CheckoutBikeResponse
						{
							Status = "dock unavailable"
						};
						// The two failure dock numbers set both a Status on the result and
						// ErrorMessage, so callers receive an error and a populated Result
						// together.
						responseWrapper.ErrorMessage = "dock unavailable";
						break;
					case CheckoutDockNumberInactiveAccount:
						responseGoodness = new CheckoutBikeResponse
						{
							Status = "inactive account"
						};
						responseWrapper.ErrorMessage = "inactive account";
						break;
				}

				responseWrapper.Result = responseGoodness;
				return responseWrapper;
			}

			var accessToken = await VellelorAppContext.Instance.Auth.UserAccess.GetUserAccessToken();
			if (accessToken.IsError || string.IsNullOrWhiteSpace(accessToken.Result))
			{
				return new ServiceResult<CheckoutBikeResponse>
				{
					ErrorMessage = AppResources.GetLocalizedString("NoAccessToken")
				};
			}

			var token = accessToken.Result;

			var client = new HttpClient();
			client.SetBearerToken(token);
			client.DefaultRequestHeaders.Accept.Clear();
			client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

			// Serialized with default settings, so property names keep the dto's own casing,
			// unlike the camel-case body in CheckoutDashBikeAsync.
			var json = JsonConvert.SerializeObject(dto);

			HttpResponseMessage response;
			try
			{
				// Exceptions thrown by the send, such as network failures, become ErrorMessage.
				// Reading and parsing the response below run outside this guard.
				response = await client.PostAsync(
					$"{VellelorAppContext.Instance.BaseGatewayUrl}/{VellelorAppContext.Instance.CurrentSystemTenant}/mobile/checkout",
					new StringContent(json, System.Text.Encoding.UTF8, "application/json"));
			}
			catch (Exception ex)
			{
				responseWrapper.ErrorMessage = ex.Message;
				return responseWrapper;
			}

			var responseJson = await response.Content.ReadAsStringAsync();

			if (response.IsSuccessStatusCode)
			{
				var result = JsonConvert.DeserializeObject<CheckoutBikeResponse>(responseJson);
				responseWrapper.Result = result;
				return responseWrapper;
			}

			// A 401 body is returned verbatim rather than parsed as an error list.
			if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
			{
				return new ServiceResult<CheckoutBikeResponse>
				{
					ErrorMessage = responseJson
				};
			}

			// A body that isn't valid JSON leaves error null and falls through to the
			// unknown-error message.
			ErrorListDto error = null;
			try
			{
				error = JsonConvert.DeserializeObject<ErrorListDto>(responseJson);
			}
			catch (JsonException)
			{
			}
			// Example: an ErrorList with two entries yields two localized messages joined by CRLF.
			// A missing ErrorList gives the UnknownErrorOccurred text.
			string errorMsg = error?.ErrorList != null
				? string.Join("\r\n", error.ErrorList.Select(e => ErrorCodes.GetMessageForCode(e.ErrorCode)))
				: AppResources.GetLocalizedString("UnknownErrorOccurred");

			return new ServiceResult<CheckoutBikeResponse>
			{
				ErrorMessage = errorMsg
			};
		}

		/// <summary>
		/// Starts a dash checkout by posting the current system id, plus the unlock code as
		/// passKey, to the versioned 2/mobile/checkout route. Unlike CheckoutBikeAsync it has no
		/// canned-response path, so every call needs a token.
		/// </summary>
		public static async Task<ServiceResult<CheckoutDashBikeResponse>> CheckoutDashBikeAsync(int unlockCode)
		{
			var responseWrapper = new ServiceResult<CheckoutDashBikeResponse>();

			var accessToken = await VellelorAppContext.Instance.Auth.UserAccess.GetUserAccessToken();
			if (accessToken.IsError || string.IsNullOrWhiteSpace(accessToken.Result))
			{
				return new ServiceResult<CheckoutDashBikeResponse>
				{
					ErrorMessage = AppResources.GetLocalizedString("NoAccessToken")
				};
			}

			var token = accessToken.Result;

			var client = new HttpClient();
			client.SetBearerToken(token);
			client.DefaultRequestHeaders.Accept.Clear();
			client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

			var json = JsonConvert.SerializeObject(
				new { systemId = VellelorAppContext.Instance.CurrentSystemId, passKey = unlockCode }, 
				JsonCamelCaseSerializerSettings);

			HttpResponseMessage response;
			try
			{
				var checkoutUrl = $"{VellelorAppContext.Instance.BaseGatewayUrl}/{VellelorAppContext.Instance.CurrentSystemTenant}/2/mobile/checkout";
				response = await client.PostAsync(
					checkoutUrl,
					new StringContent(json, System.Text.Encoding.UTF8, "application/json"));
			}
			catch (Exception ex)
			{
				responseWrapper.ErrorMessage = ex.Message;
				return responseWrapper;
			}

			var responseJson = await response.Content.ReadAsStringAsync();

			if (response.IsSuccessStatusCode)
			{
				var result = JsonConvert.DeserializeObject<CheckoutDashBikeResponse>(responseJson);
				responseWrapper.Result = result;
				return responseWrapper;
			}

			if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
			{
				return new ServiceResult<CheckoutDashBikeResponse>
				{
					ErrorMessage = responseJson
				};
			}

			var error = JsonConvert.DeserializeObject<ErrorListDto>(responseJson);
			string errorMsg = error?.ErrorList != null
				? string.Join("\r\n", error.ErrorList.Select(e => ErrorCodes.GetMessageForCode(e.ErrorCode)))
				: AppResources.GetLocalizedString("UnknownErrorOccurred");

			return new ServiceResult<CheckoutDashBikeResponse>
			{
				ErrorMessage = errorMsg
			};
		}

		/// <summary>
		/// Returns null instead of an error when no token is available. GetDashCheckoutStatus turns
		/// that null back into the NoAccessToken message, so callers can pass the result straight
		/// through.
		/// </summary>
		public static async Task<HttpClient> GetUserHttpClient()
		{
			var accessToken = await VellelorAppContext.Instance.Auth.UserAccess.GetUserAccessToken();
			if (accessToken.IsError || string.IsNullOrWhiteSpace(accessToken.Result))
			{
				return null;
			}

			var token = accessToken.Result;

			var client = new HttpClient();
			client.SetBearerToken(token);
			client.DefaultRequestHeaders.Accept.Clear();
			client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

			return client;
		}

		/// <summary>
		/// Reads one checkout by id using a client from GetUserHttpClient. Because the client is
		/// passed in, repeated status polls can reuse one client and its token.
		/// </summary>
		public static async Task<ServiceResult<CheckoutDashBikeResponse>> GetDashCheckoutStatus(HttpClient client, string checkoutId)
		{
			if (client == null)
			{
				return new ServiceResult<CheckoutDashBikeResponse>
				{
					ErrorMessage = AppResources.GetLocalizedString("NoAccessToken")
				};
			}
			var responseWrapper = new ServiceResult<CheckoutDashBikeResponse>();
			HttpResponseMessage response;
			try
			{
				var checkoutUrl = $"{VellelorAppContext.Instance.BaseGatewayUrl}/{VellelorAppContext.Instance.CurrentSystemTenant}/mobile/checkout/{checkoutId}";
				response = await client.GetAsync(checkoutUrl);
			}
			catch (Exception ex)
			{
				responseWrapper.ErrorMessage = ex.Message;
				return responseWrapper;
			}

			var responseJson = await response.Content.ReadAsStringAsync();

			if (response.IsSuccessStatusCode)
			{
				// A parse failure on a success status becomes ErrorMessage, with Result left null.
				try
				{
					var result = JsonConvert.DeserializeObject<CheckoutDashBikeResponse>(responseJson, JsonCamelCaseSerializerSettings);
					responseWrapper.Result = result;
					return responseWrapper;
				}
				catch (Exception ex)
				{
					responseWrapper.ErrorMessage = ex.Message;
					return responseWrapper;
				}
			}

			if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
			{
				return new ServiceResult<CheckoutDashBikeResponse>
				{
					ErrorMessage = responseJson
				};
			}

			var error = JsonConvert.DeserializeObject<ErrorListDto>(responseJson);
			string errorMsg = error?.ErrorList != null
				? string.Join("\r\n", error.ErrorList.Select(e => ErrorCodes.GetMessageForCode(e.ErrorCode)))
				: AppResources.GetLocalizedString("UnknownErrorOccurred");

			return new ServiceResult<CheckoutDashBikeResponse>
			{
				ErrorMessage = errorMsg
			};
		}

		/// <summary>
		/// Reports whether the user may check out, serving the cached response unless a refresh is
		/// due. The semaphore is released in finally, so each early return below still frees it.
		/// </summary>
		public static async Task<ServiceResult<ValidateCheckoutResponse>> ValidateCheckoutAsync()
		{
			await _sem.WaitAsync();

			try
			{
				// UI test mode returns a fixed allow-checkout result and neither reads nor updates
				// the cache.
				if (VellelorAppContext.Instance.UiTestSettings.IsUiTestEnabled)
				{
					return new ServiceResult<ValidateCheckoutResponse>
					{
						ErrorMessage = string.Empty,
						Result = new ValidateCheckoutResponse
						{
							CanCheckout = true,
							HasMaxBikesOut = false
						}
					};
				}

				var responseWrapper = new ServiceResult<ValidateCheckoutResponse>();

				// The cache is served only when no refresh was requested and a prior success
				// exists. After a refresh request, or when the last success parsed to null, the
				// server is called again.
				if (!_updateCachedValidationCheckoutResult && _cachedCheckoutValidationResponse != null)
				{
					responseWrapper.Result = _cachedCheckoutValidationResponse;

					return responseWrapper;
				}
				
				var accessToken = await VellelorAppContext.Instance.Auth.UserAccess.GetUserAccessToken();
				// A token failure returns an error even when a cached response exists.
				if (accessToken.IsError || string.IsNullOrWhiteSpace(accessToken.Result))
				{
					return new ServiceResult<ValidateCheckoutResponse>
					{
						ErrorMessage = AppResources.GetLocalizedString("NoAccessToken")
					};
				}

				var token = accessToken.Result;

				var client = new HttpClient();
				client.SetBearerToken(token);
				client.DefaultRequestHeaders.Accept.Clear();
				client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

				HttpResponseMessage response;
				try
				{
					var validateCheckoutUrl = $"{VellelorAppContext.Instance.BaseGatewayUrl}/{VellelorAppContext.Instance.CurrentSystemTenant}/mobile/user/checkout/{VellelorAppContext.Instance.CurrentSystemId}";
					response = await client.GetAsync(validateCheckoutUrl);
				}
				catch (Exception ex)
				{
					responseWrapper.ErrorMessage = ex.Message;
					return responseWrapper;
				}

				var responseJson = await response.Content.ReadAsStringAsync();

				// The flag clears only on success, so after a failed refresh the next call tries
				// the server again.
				if (response.IsSuccessStatusCode)
				{
					_cachedCheckoutValidationResponse = null;

					var result = JsonConvert.DeserializeObject<ValidateCheckoutResponse>(responseJson);

					_updateCachedValidationCheckoutResult = false;

					_cachedCheckoutValidationResponse = responseWrapper.Result = result;
				}
				else if (_cachedCheckoutValidationResponse != null)
				{
					// On a non-success status with a cache, the stale response is returned with no
					// ErrorMessage. Example: the first call succeeds, a refresh is requested, and
					// the server returns 500. The first response comes back and the flag stays
					// true.
					responseWrapper.Result = _cachedCheckoutValidationResponse;
				}
				else
				{
					// With no cache to fall back on, the HTTP reason phrase becomes the error.
					responseWrapper.ErrorMessage = response.ReasonPhrase;
				}

				return responseWrapper;
			}
			finally
			{
				_sem.Release();
			}
		}

	}

	#endregion
}
