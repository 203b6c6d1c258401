/*
 * Fetches directions from the gateway's route endpoint for the current system and wraps the
 * outcome in a ServiceResult. It chooses between the signed-in user's token and an anonymous
 * token. Every failure, including an exception anywhere in the call, ends up as ErrorMessage.
 */
using VelraTra.Classes;
using VelraTra.Models;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace VelraTra.Services.QuaraVel
{
	public static class RouteService
	{
		public static async Task<ServiceResult<DirectionsResponse>> RequestRoute(RequestRouteDto dto)
		{
			try
			{
				// Blocks the calling thread for up to 5000 ms until the anonymous token fetch
				// reports done. After the timeout it continues anyway.
				System.Threading.SpinWait.SpinUntil(() => VellelorAppContext.Instance.Auth.AnonymousAccess.IsDoneFetchingToken, 5000);
				ServiceResult<string> accessResult;
				//Determine security context
				if (VellelorSettings.Instance.IsUserLoggedIn && VellelorAppContext.Instance.CurrentSystemTenant == VellelorSettings.Instance.CurrentUserTenant)
				{
					// The user token is used only when the user is logged in and the current
					// system tenant equals the user's own tenant. Otherwise the anonymous token is
					// used, even for a logged-in user.
					accessResult = await VellelorAppContext.Instance.Auth.UserAccess.GetUserAccessToken();
				}
				else
				{
					accessResult = await VellelorAppContext.Instance.Auth.AnonymousAccess.GetAccessToken();
				}

				if (accessResult.IsError || string.IsNullOrWhiteSpace(accessResult.Result))
				{
					return new ServiceResult<DirectionsResponse>
					{
						ErrorMessage = AppResources.GetLocalizedString("NoAccessToken")
					};
				}

				var token = accessResult.Result;

				var client = new HttpClient();
				client.SetBearerToken(token);
				client.DefaultRequestHeaders.Accept.Clear();
				client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

				var request = JsonConvert.SerializeObject(dto);

				var routeDirectionPath = $"{VellelorAppContext.Instance.BaseGatewayUrl}/{VellelorAppContext.Instance.CurrentSystemTenant}/mobile/route/{VellelorAppContext.Instance.CurrentSystemId}";
				var response = await client.PostAsync(
					routeDirectionPath,
					new StringContent(request, System.Text.Encoding.UTF8, "application/json"));

				var responseJson = await response.Content.ReadAsStringAsync();

				if (response.IsSuccessStatusCode)
				{
					var result = JsonConvert.DeserializeObject<DirectionsResponse>(responseJson);

					return new ServiceResult<DirectionsResponse>
					{
						Result = result
					};
				}
				else
				{
					// A 401 returns the raw body. Other failures map each error code to a message,
					// one per line.
					if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
					{
						return new ServiceResult<DirectionsResponse>
						{
							ErrorMessage = responseJson
						};
					}

					var error = JsonConvert.DeserializeObject<ErrorListDto>(responseJson);

					return new ServiceResult<DirectionsResponse>
					{
						ErrorMessage = string.Join("\r\n", error.ErrorList.Select(e => ErrorCodes.GetMessageForCode(e.ErrorCode)))
					};
				}
			}
			catch (Exception ex)
			{
				// Any exception in the try, from the token fetch through parsing, is returned as
				// its message instead of propagating.
				var result = new ServiceResult<DirectionsResponse>()
				{
					ErrorMessage = ex.Message
				};

				return result;
			}
		}
	}
}
