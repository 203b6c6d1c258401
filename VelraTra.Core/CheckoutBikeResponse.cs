/*
 * Checkout reply for a bike, with trip, checkout, kiosk and subscription identifiers plus a text
 * status. Setting Status also sets the inherited CheckoutStatus to Success, Pending or Error.
 * CheckoutProgressStatus rereads the same text on every access and maps it to a finer-grained
 * state.
 */
using VelraTra.Core.Models;
using VelraTra.Core.Models.Checkout;
using System.Text.Json.Serialization;

namespace VelraTra.Core
{
	public class CheckoutBikeResponse : CheckoutResponse
	{
		public const string StatusSuccess = "success";
		public const string StatusInitiated = "initiated";
		public const string StatusBikeAvailable = "bikeavailable";
		public const string StatusBikeUnavailable = "bikeunavailable";
		public const string StatusComplete = "complete";
		public const string StatusTimeout = "timeout";
		public const string StatusRequestExpired = "requestexpired";


		/// <summary>
		/// The JSON property "id" fills TripId.
		/// </summary>
		[JsonPropertyName("id")]
		public int TripId { get; set; }
		public int CheckoutsRemaining { get; set; }
		public Guid CheckoutId { get; set; }
		public int KioskId { get; set; }
		public int SubscriptionId { get; set; }

		/// <summary>
		/// Computed from Status on read and excluded from JSON.
		/// </summary>
		[JsonIgnore]
		public CheckoutProgressStatus CheckoutProgressStatus => this.GetCheckoutProgressStatus();
		private string _status;
		/// <summary>
		/// Hides the base Status with new, so an assignment made through a CheckoutResponse
		/// reference skips this mapping. Matching ignores case and null counts as empty: "Complete"
		/// or "success" gives Success, the five in-progress or expiry values give Pending, and
		/// anything else, including null, gives Error. For example, "BikeUnavailable" gives
		/// Pending.
		/// </summary>
		public new string Status { get => _status; set {
				switch (value?.ToLower() ?? string.Empty)
				{
					case StatusComplete:
					case StatusSuccess:
						CheckoutStatus = CheckoutStatus.Success;
						break;
					case StatusInitiated:
					case StatusBikeAvailable:
					case StatusBikeUnavailable:
					case StatusTimeout:
					case StatusRequestExpired:
						CheckoutStatus = CheckoutStatus.Pending;
						break;
					default:
						CheckoutStatus = CheckoutStatus.Error;
						break;
				}
				// Stores the raw value with its original casing; the mapping above only lowercases
				// a copy.
				_status = value;
			}
		}
		public BikeModel[] ModelFilters { get; set; }

		/// <summary>
		/// Gets a real status for the output of the checkout API
		/// </summary>
		/// <returns></returns>
		CheckoutProgressStatus GetCheckoutProgressStatus()
		{
			
			// Null, empty or whitespace status gives Unknown.
			if (string.IsNullOrWhiteSpace(Status))
			{
				return CheckoutProgressStatus.Unknown;
			}
				

			// "success" has no case here, so it gives Unknown even though the setter maps it to
			// CheckoutStatus.Success.
			switch (Status.ToLower())
			{
				case StatusInitiated:
					return CheckoutProgressStatus.Initiated;
				case StatusBikeAvailable:
					return CheckoutProgressStatus.BikeAvailable;
				case StatusBikeUnavailable:
					return CheckoutProgressStatus.BikeUnavailable;
				case StatusComplete:
					return CheckoutProgressStatus.Complete;
				case StatusTimeout:
					return CheckoutProgressStatus.Timeout;
				case StatusRequestExpired:
					return CheckoutProgressStatus.RequestExpired;
			}
			return CheckoutProgressStatus.Unknown;
		}

		public ErrorItem[] ErrorList { get; set; }
		public class ErrorItem
		{
			public string ErrorCode { get; set; }
		}
		public MobileCheckoutError CheckoutError { get; set; }
	}
}
