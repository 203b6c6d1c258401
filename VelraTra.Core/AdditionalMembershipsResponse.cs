/*
 * Result of an additional-membership purchase: the subscription, user, total cost and receipt, or
 * error codes.
 */
using System.Text.Json.Serialization;

namespace VelraTra.Core
{
	public class AdditionalMembershipsResponse
	{
		public int SubscriptionPurchased { get; set; }
		public int UserId { get; set; }
		public double TotalCost { get; set; }
		public string ReceiptId { get; set; }
		/// <summary>
		/// Named Errors here, unlike the ErrorList used by the other response types.
		/// </summary>
		public ErrorItem[] Errors { get; set; }

		public class ErrorItem
		{
			public string ErrorCode { get; set; }
		}
	}
}
