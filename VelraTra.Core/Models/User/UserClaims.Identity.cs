/*
 * Adds Subject and Tenant strings to the partial UserClaims class.
 */
namespace VelraTra.Core.Models.User
{
    public partial class UserClaims
    {
        public string Subject { get; set; }
        public string Tenant { get; set; }
    }
}
