/*
 * Request body for a membership sign-up: the plan, a promotion code, the auto-renew choice, the
 * new user's details and a Stripe token id. Each property is bound to a camelCase JSON key through
 * Newtonsoft attributes.
 */
using Newtonsoft.Json;

namespace VelraTra.Models
{
    public class MembershipRegistrationDto
    {
        [JsonProperty("planId")]
        public string PlanId { get; set; }
        [JsonProperty("promotionCode")]
        public string PromotionCode { get; set; }
        [JsonProperty("isAutoRenewing")]
        public bool IsAutoRenewing { get; set; }
        [JsonProperty("user")]
        public MembershipRegistrationUserDto User { get; set; }
        [JsonProperty("stripeTokenId")]
        public string StripeTokenId { get; set; }
    }
}
