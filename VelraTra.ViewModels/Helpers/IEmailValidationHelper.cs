/*
 * Contract for checking an email's format synchronously and its availability asynchronously.
 */
using System.Threading.Tasks;

namespace VelraTra.ViewModels.Helpers
{
    public interface IEmailValidationHelper
    {
        public bool IsEmailValid(string email);
        public Task<bool> IsEmailAvailable(string email);
    }
}
