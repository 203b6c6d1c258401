using System.Threading.Tasks;
using VelraTra.Core.Models.Service;
using VelraTra.Core.Models.User;
using VelraTra.Models.User;

namespace VelraTra.API
{
    /// <summary>
    /// Signs the rider in through the identity server and hands out the access tokens the gateway
    /// calls need: the rider's own token, or an anonymous one for the public data.
    /// </summary>
    public interface IAccessTokenProvider
    {
        string CreateAuthorizationUrl(string systemId, string tenant);
        string CreateVerifyUrl(string systemId, string tenant, UserModel user);
        Task HandleAuthorizeResponse(string response);
        Task<string> GetAccessToken();
        Task<string> GetAnonymousAccessToken();
        Task ClearAccessTokens();
        Task<ServiceResult<bool>> LoadConfiguration();
        Task<UserClaims> GetUserClaimsFromUserInfo(string tenant);
    }
}
