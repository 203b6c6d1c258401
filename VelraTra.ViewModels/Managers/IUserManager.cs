/*
 * Contract for the logged-in user: loading their data, signing out, deleting the account, and
 * raising property-change notifications.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using VelraTra.Models.User;

namespace VelraTra.ViewModels.Managers
{
    public interface IUserManager
    {
        bool UserDeletedAccount { get; }

        UserModel LoggedInUser { get; }

        Task<bool> GetUserDataForLoggedInUser();

        void SignOutUser();

        void DeleteUserAccount();

        event PropertyChangedEventHandler PropertyChanged;
    }
}
