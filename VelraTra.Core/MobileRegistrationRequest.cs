/*
 * Sign-up request combining the chosen plan, optional promotion code, auto-renew choice, user
 * details, additional riders and a payment token.
 */
namespace VelraTra.Core
{
	public class MobileRegistrationRequest
	{
		public string PlanId { get; set; }
		public string PromotionCode { get; set; }
		public bool IsAutoRenewing { get; set; }
		public MobileRegistrationUserModel User { get; set; }
		public bool? FullfillCard { get; set; }
		public IEnumerable<MobileRegistrationAdditionalRiderModel> AdditionalRiders { get; set; }
		public string StripeTokenId { get; set; }
	}
}
