/*
 * Request for buying additional memberships for extra riders; PurchaseSource is fixed and cannot
 * be set.
 */
namespace VelraTra.Core
{
	public class AdditionalMemberships
	{
		public string PlanId { get; set; }
		public string PromotionCode { get; set; }
		public string StripeTokenId { get; set; }
		public int PurchaseSource => 9;
		public List<MobileRegistrationAdditionalRiderModel> AdditionalRiders { get; set; }
	}
}
