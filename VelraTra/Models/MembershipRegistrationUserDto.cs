/*
 * User details nested in a membership registration request: credentials, name, phone, zip code, a
 * checkout PIN and EULA acceptance. Each field is bound to a camelCase JSON key.
 */
using Newtonsoft.Json;

namespace VelraTra.Models
{
    public class MembershipRegistrationUserDto
    {
        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("zipCode")]
        public string ZipCode { get; set; }

        [JsonProperty("checkoutPin")]
        public string CheckoutPin { get; set; }

        /// <summary>
        /// Deserializes to false when the key is absent from the JSON.
        /// </summary>
        [JsonProperty("acceptedEula")]
        public bool AcceptedEula { get; set; }
    }
}
