using System.Threading.Tasks;
using VelraTra.Core;
using VelraTra.Core.Models.User;
using VelraTra.Models.User;

namespace VelraTra.API.Interfaces
{
    /// <summary>
    /// The signed-in rider's account: profile, preferences and card.
    /// </summary>
    public interface IAccountRepository
    {
        /// <summary>
        /// success is false when the gateway could not be asked; a null user with success true
        /// means no rider is signed in.
        /// </summary>
        Task<(UserModel? loggedInUser, bool success)> GetUser(string tenant);
        Task<EditUserResponse> EditUserInformation(string tenant, EditUserRequest request);
        Task<bool> PatchUserOptInPreferences(string tenant, OptInPreferences optInPreferences);
        /// <summary>
        /// The tenant is taken from the request's TenantName; null when the update failed.
        /// </summary>
        Task<EditUserResponse> UpdateUser(EditUserRequest request);
        Task<EditUserResponse> UpdateUserCreditCardInfo(EditUserCreditCardRequest request, string tenant);
        Task SendVerifyAccountEmail(string username);
    }
}
