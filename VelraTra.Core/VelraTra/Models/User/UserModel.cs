/*
 * A user's profile: contact details, opt-ins, a card summary, status flags, subscriptions and
 * active trips. Members marked JsonIgnore are either computed on read from Subscriptions or set in
 * code, so they are never read from or written to JSON. A subscription with no
 * ParentSubscriptionId counts as a parent; the rest are children.
 */
using VelraTra.Core.Models.User;
using VelraTra.Models;
using VelraTra.Models.Membership;
using System.Text.Json.Serialization;
using System.Linq;
using VelraTra.Models.Trip;


namespace VelraTra.Models.User
{
	public class UserModel
	{
		public string UserName { get; set; }
		
		public string CheckoutId { get; set; }

		public string Email { get; set; }

		public string Phone { get; set; }

		public string FirstName { get; set; }

		public string LastName { get; set; }

		public string ZipCode { get; set; }

		public string State { get; set; }

		public string PreferredUsername { get; set; }

		public bool? OptInAutoRenew { get; set; }

		public bool? OptInEmail { get; set; }
		public bool? OptInPush { get; set; }
		public bool? OptInSms { get; set; }
		public bool? OptInGpsTracking { get; set; }
		public bool HasStripe { get; set; }

        public int CardType { get; set; }
        public string CardLastFour { get; set; }
		public int CardExpirationMonth { get; set; }
        public int CardExpirationYear { get; set; }

        public bool IsDelinquent { get; set; }

		public List<Subscription> Subscriptions { get; set; }
		
		public List<TripInfo> ActiveTrips { get; set; }

		public bool UserHasActiveCards { get; set; }
		public bool IsBlocked { get; set; }
		public bool HasOpenFailedTransactions { get; set; }

		/// <summary>
		/// Never filled from JSON, so it stays 0 unless code sets it after deserialization.
		/// </summary>
		[JsonIgnore]
		public int UserId { get; set; }

		/// <summary>
		/// Follows PrimarySubscription. Because that falls back to an empty Subscription, this is
		/// null rather than throwing when there are no parents or no list.
		/// </summary>
		[JsonIgnore]
		public string SystemId => this.PrimarySubscription?.SystemId;

		/// <summary>
		/// Tries three filters over parent subscriptions in order: active ones, then unexpired
		/// ones, then any. Each is sorted by ExpirationDate ascending with null dates first, and
		/// the first match wins. For example, if A is active and expires in 5 days and B in 30, the
		/// result is A. If nothing is active, an unexpired parent is picked. A null or parentless
		/// list yields a new empty Subscription, never null.
		/// </summary>
		[JsonIgnore]
		public Subscription PrimarySubscription => Subscriptions?.Where(m => m.ParentSubscriptionId == null && m.IsActive)?.OrderBy(m => m.ExpirationDate)?.FirstOrDefault()
			?? Subscriptions?.Where(m => m.ParentSubscriptionId == null && m.IsExpired == false)?.OrderBy(m => m.ExpirationDate)?.FirstOrDefault()
			?? Subscriptions?.Where(m => m.ParentSubscriptionId == null)?.OrderBy(m => m.ExpirationDate)?.FirstOrDefault()
			?? new Subscription();

		/// <summary>
		/// True when Subscriptions is null, empty, or fully expired, because a null Any result is
		/// not equal to true. A subscription with no ExpirationDate never counts as expired, so its
		/// presence makes this false.
		/// </summary>
		[JsonIgnore]
		public bool IsRenewNeeded => Subscriptions?.Any(m => !m.IsExpired) != true;
		
		[JsonIgnore]
		public IEnumerable<Subscription> ParentSubscriptions => Subscriptions?.Where(m => m.ParentSubscriptionId == null);
		/// <summary>
		/// Sorted by SubscriptionId, not by expiry as in PrimarySubscription; an unexpired
		/// subscription here includes one with no expiration date.
		/// </summary>
		[JsonIgnore]
		public IEnumerable<Subscription> ValidPrimarySubscriptions => ParentSubscriptions?.Where(m => m.IsExpired == false)?.OrderBy(m => m.SubscriptionId);

		[JsonIgnore]
		public IEnumerable<Subscription> ChildSubscriptions => Subscriptions?.Where(m => m.ParentSubscriptionId != null);
		[JsonIgnore]
		public IEnumerable<Subscription> ValidAdditionalSubscriptions => ChildSubscriptions?.Where(m => m.IsExpired == false)?.OrderBy(m => m.SubscriptionId);


		[JsonIgnore]
		public IEnumerable<Subscription> ExpiredSubscriptions => Subscriptions?.Where(m => m.IsExpired == true);

		[JsonIgnore]
		public UserClaims UserClaims { get; set; }
	}

	/// <summary>
	/// Reply to an email check, reporting only whether the username is free.
	/// </summary>
	public class ValidateEmailResponse
	{
		public bool IsUsernameAvailable { get; set; }
	}
}
