using System.Text.Json.Serialization;

namespace VelraTra.Models.Membership
{
	public class Subscription
	{
		/// <summary>
		/// SystemId of the member
		/// </summary>
		public string SystemId { get; set; }
		/// <summary>
		/// PlanId (QuaraVelNet)
		/// </summary>
		public string PlanId { get; set; }
		/// <summary>
		/// Display plan name for their city
		/// ## Ex. Sampletown - 24 Hour Access Member
		/// </summary>
		public string PlanName { get; set; }
		
		public int SubscriptionId { get; set; }
		
		public DateTime? StartDate { get; set; }
		public DateTime? ExpirationDate { get; set; }
		
		[JsonIgnore]
		public bool IsExpired => ExpirationDate.HasValue && DateTime.UtcNow >= ExpirationDate.Value;
		
		public int? ParentSubscriptionId { get; set; }
		public bool IsActive { get; set; }
		public bool IsMember { get; set; }
		public bool AllowMultipleBikes { get; set; }
		public bool AllowAutoRenew { get; set; }
		/// <summary>
		/// Can the user buy a membership card to put into physical electronic bike?
		/// </summary>
		public bool MembershipCardAllowed { get; set; } = false;
		/// <summary>
		/// If allowed to buy a membership card to put in physical electronic bike, does it have a cost?
		/// 0 is no cost
		/// </summary>
		public decimal MembershipCardCost { get; set; } = 0;
		/// <summary>
		/// a formatted expiration based on the expiration date
		/// </summary>
		[JsonIgnore]
		public string FormattedExpiration => this.GetFormattedExpiration();
		public string GetFormattedExpiration()
		{
			if (ExpirationDate.HasValue && DateTime.UtcNow < ExpirationDate.Value)
			{
				// Within the last 24 hours before expiry the text shows date and time ("g");
				// further out it shows only the date ("d"). For example, 20 hours left shows the
				// time, 3 days left does not.
				var expiresIn24Hours = DateTime.UtcNow.Add(new TimeSpan(24, 0, 0)) > this.ExpirationDate.Value;
				if (expiresIn24Hours)
				{
					return $"Expires {this.ExpirationDate.Value.ToLocalTime().ToString("g")}";
				}
				return $"Expires {this.ExpirationDate.Value.ToLocalTime().ToString("d")}";
			}
			else if (ExpirationDate.HasValue)
			{
				// Mirrors the rule above: for the first 24 hours after expiry the time is shown as
				// well.
				var expiredIn24Hours = DateTime.UtcNow.Subtract(new TimeSpan(24, 0, 0)) < this.ExpirationDate.Value;
				if (expiredIn24Hours)
				{
					return $"Expired {this.ExpirationDate.Value.ToLocalTime().ToString("g")}";
				}
				return $"Expired {this.ExpirationDate.Value.ToLocalTime().ToString("d")}";
			}
			else
			{
				// No ExpirationDate is taken to mean the plan has never been started.
				return "Not Activated";
			}
		}
	}

	public class ValidatePromotionCodeResponse
	{
		public bool IsValid { get; set; }
		public decimal DiscountedPassCost { get; set; }
		public ErrorItem[] ErrorList { get; set; }
		public class ErrorItem
		{
			public string ErrorCode { get; set; }
		}
	}
}
