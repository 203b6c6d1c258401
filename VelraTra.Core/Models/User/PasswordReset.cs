/*
 * Carries an email, a username and a system id for a password reset, and a response that holds
 * only whether it succeeded.
 */
namespace VelraTra.Core.Models.User
{
    public class PasswordReset
    {
        public string Email { get; set; }
        public string Username { get; set; }
        public string SystemId { get; set; }
    }

    public class PasswordResetResponse
    {
        public bool IsSuccess { get; set; }
    }
}
