/*
 * Card update request extending EditUserRequest with card details, expiry, user id and a flag for
 * existing payment info. MobileCardInfo holds every card field, including month and year, as
 * strings.
 */
namespace VelraTra.Core.Models.User
{
	public class EditUserCreditCardRequest : EditUserRequest
	{
		/// <summary>
		/// CardInfo reads and writes this same property, so if both names are assigned, the one
		/// assigned last wins.
		/// </summary>
		public MobileCardInfo MobileCardInfo { get; set; }
		/// <summary>
		/// The same card as MobileCardInfo.
		/// </summary>
		public MobileCardInfo CardInfo { get => MobileCardInfo; set => MobileCardInfo = value; }
		public DateTime ExpirationDate { get; set; }
		public int UserId { get; set; }
		public bool HasExistingPaymentInfo { get; set; }
	}
	public class MobileCardInfo
	{
		public string CardNumber { get; set; }
		public string ExpirationMonth { get; set; }
		public string ExpirationYear { get; set; }
		public string Cvc { get; set; }
		public string ZipCode { get; set; }
		public string CardFullName { get; set; }
	}
}
