/*
 * Carries a new password, sent under the JSON key "password".
 */
namespace VelraTra.Models
{
    public class ChangePasswordDto
    {
        [Newtonsoft.Json.JsonProperty("password")]
        public string Password { get; set; }
    }
}
