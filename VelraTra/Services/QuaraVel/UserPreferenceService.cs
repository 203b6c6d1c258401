/*
 * Sends the user's preference changes to the gateway with an HTTP PATCH and returns the server's
 * reply or an error message in a ServiceResult. Exceptions anywhere in the call become
 * ErrorMessage.
 */
using VelraTra.Classes;
using VelraTra.Extensions;
using VelraTra.Models;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace VelraTra.Services.QuaraVel
{
	public static class UserPreferenceService
	{
		public static async Task<ServiceResult<UserPreferencesResponse>> EditPreferencesAsync(UserPreferencesDto dto)
		{
			try
			{
				var accessResult = await VellelorAppContext.Instance.Auth.UserAccess.GetUserAccessToken();
				if (accessResult.IsError || string.IsNullOrWhiteSpace(accessResult.Result))
				{
					return new ServiceResult<UserPreferencesResponse>
					{
						ErrorMessage = AppResources.GetLocalizedString("NoAccessToken")
					};
				}

				var token = accessResult.Result;

				var client = new HttpClient();
				client.SetBearerToken(token);
				client.DefaultRequestHeaders.Accept.Clear();
				client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
				
				// Preferences go to the user's own tenant when one is stored and otherwise fall
				// back to the current system tenant. For example, an empty CurrentUserTenant sends
				// the request under CurrentSystemTenant.
				string tenantId;

				if (string.IsNullOrWhiteSpace(VellelorSettings.Instance.CurrentUserTenant))
				{
					tenantId = VellelorAppContext.Instance.CurrentSystemTenant;
				}
				else
				{
					tenantId = VellelorSettings.Instance.CurrentUserTenant;
				}

				// Null properties are left out of the JSON, so only fields set on the dto are
				// sent.
				var request = JsonConvert.SerializeObject(dto, Formatting.None,
					new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

				var response = await client.PatchAsync(
					$"{VellelorAppContext.Instance.BaseGatewayUrl}/{tenantId}/mobile/user/preferences",
					new StringContent(request, Encoding.UTF8, "application/json"));

				var responseJson = await response.Content.ReadAsStringAsync();

				if (response.IsSuccessStatusCode)
				{

					var result = JsonConvert.DeserializeObject<UserPreferencesResponse>(responseJson);

					return new ServiceResult<UserPreferencesResponse>
					{
						Result = result
					};

				}

				// A 401 returns the raw body. Other failure statuses are mapped code by code to
				// messages joined with CRLF.
				if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
				{
					return new ServiceResult<UserPreferencesResponse>
					{
						ErrorMessage = responseJson
					};
				}

				var error = JsonConvert.DeserializeObject<ErrorListDto>(responseJson);

				return new ServiceResult<UserPreferencesResponse>
				{
					ErrorMessage = string.Join("\r\n", error.ErrorList.Select(e => ErrorCodes.GetMessageForCode(e.ErrorCode)))
				};
			}
			catch (Exception ex)
			{
				var result = new ServiceResult<UserPreferencesResponse>()
				{
					ErrorMessage = ex.Message
				};

				return result;
			}
		}
	}
}
