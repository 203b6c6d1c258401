/*
 * Defines the request sent to edit a user's account and the response that comes back. The request
 * carries profile fields, opt-in flags, a card token, a PIN and a password. The response echoes
 * the profile and a card summary, and reports failure through a nullable error enum, a list of
 * error codes, or Result with its reason.
 */
namespace VelraTra.Core.Models.User
{
    public class EditUserRequest
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }
        public string ZipCode { get; set; }
        public bool IsAutoRenew { get; set; }
        public bool OptInEmail { get; set; }
        public bool OptInPush { get; set; }
        public bool OptInSms { get; set; }
        public string Language { get; set; }
        public string StripeTokenId { get; set; }
        public string CheckoutPin { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Nullable, unlike IsAutoRenew, so "not sent" can be told apart from false.
        /// </summary>
        public bool? OptInAutoRenew { get; set; }
        public string State { get; set; }
        /// <summary>
        /// Tenant of the account, for the calls that take no tenant argument.
        /// </summary>
        public string TenantName { get; set; }
    }

    public class EditUserResponse
    {
        /// <summary>
        /// Nullable, so a response with no error value leaves it null.
        /// </summary>
        public EditUserErrors? EditUserError { get; set; }
        public ErrorItem[] ErrorList { get; set; }

        public string UserName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string ZipCode { get; set; }
        public bool IsDelinquent { get; set; }
        public bool IsAutoRenew { get; set; }
        public string SubscriptionStatus { get; set; }
        public string SubscriptionName { get; set; }
        public bool OptInEmail { get; set; }
        public bool OptInPush { get; set; }
        public bool OptInSms { get; set; }
        public bool? OptInGpsTracking { get; set; }
        public string Language { get; set; }
        /// <summary>
        /// Card type is an integer code, and the expiry month and year are ints here, unlike the
        /// string expiry fields in MobileCardInfoModel.
        /// </summary>
        public int CardType { get; set; }
        public string CardLastFour { get; set; }
        public int CardExpirationMonth { get; set; }
        public int CardExpirationYear { get; set; }
        public bool HasStripe { get; set; }
        public string PlanId { get; set; }
        public string SystemId { get; set; }
        public string SystemName { get; set; }
        public bool? UserHasActiveCards { get; set; }

        /// <summary>
        /// Outcome of a card update; ReasonDescription tells why it was refused.
        /// </summary>
        public bool Result { get; set; }
        public string ReasonDescription { get; set; }
        public bool InvalidExpirationDate { get; set; }

        /// <summary>
        /// Each entry in ErrorList carries only an ErrorCode string.
        /// </summary>
        public class ErrorItem
        {
            public string ErrorCode { get; set; }
        }
    }
}
