/*
 * Result of a membership sign-up: a cost plus access and refresh tokens. It has no JSON
 * attributes, so it binds by property name.
 */
namespace VelraTra.Models
{
    public class MembershipRegistrationResponse
    {
        public double Cost { get; set; }

        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }
    }
}
