/*
 * Gathers all the data for a membership signup or renewal into one mutable object: plan, account,
 * contact, card and promotion details. GoToPlanSelectMessage, for example, carries it. The three
 * constructors leave RegistrationType with different values.
 */
using MvvmCross.Core.ViewModels;

namespace VelraTra.Classes.Messages
{
    public class MembershipRegistrationBundle
    {
        /// <summary>
        /// Only this constructor sets RegistrationType to New.
        /// </summary>
        public MembershipRegistrationBundle()
        {
            RegistrationType = RegistrationType.New;
        }

        /// <summary>
        /// RegistrationType stays at its default, None, because this constructor does not chain to
        /// the parameterless one.
        /// </summary>
        public MembershipRegistrationBundle(string subscriptionPlanId, string subscriptionName, double subscriptionPrice)
        {
            SubscriptionPlanId = subscriptionPlanId;
            SubscriptionName = subscriptionName;
            SubscriptionPrice = subscriptionPrice;
        }

        /// <summary>
        /// Chains to the plan constructor, so RegistrationType is None here too. When omitted,
        /// PromotionCode is null and DiscountedPassCost is -1. AllowAutoRenewal and IsAutoRenew
        /// stay false.
        /// </summary>
        public MembershipRegistrationBundle(string subscriptionPlanId, string subscriptionName, double subscriptionPrice,
            string email, string password,
            string firstName, string lastName,
            string phone, string zip,
            bool acceptedEula, string creditCardNumber,
            int creditExpiryMonth, int creditExpiryYear, string cvc, 
            string dashPinCode,
            string promotionCode = null, double discountedPassCost = -1): this(subscriptionPlanId, subscriptionName, subscriptionPrice)
        {
            Email = email;
            Password = password;
            FirstName = firstName;
            LastName = lastName;
            Phone = phone;
            ZipCode = zip;
            AcceptedEula = acceptedEula;
            CreditCardNumber = creditCardNumber;
            CreditExpiryMonth = creditExpiryMonth;
            CreditExpiryYear = creditExpiryYear;
            Cvc = cvc;
            PromotionCode = promotionCode;
            DiscountedPassCost = discountedPassCost;
            DashPinCode = dashPinCode;
        }

        public RegistrationType RegistrationType { get; set; }

        public string SubscriptionPlanId { get; set; }
        public string SubscriptionName { get; set; }
        public double SubscriptionPrice { get; set; }

        public string Email { get; set; }
        public string Password { get; set; }

        public string FirstName { get; set; }
        public string LastName { get; set; }

        public string Phone { get; set; }
        public string ZipCode { get; set; }

        public bool AcceptedEula { get; set; }

        public string CreditCardNumber { get; set; }
        public int CreditExpiryMonth { get; set; }
        public int CreditExpiryYear { get; set; }
        public string Cvc { get; set; }

        public string PromotionCode { get; set; }
        /// <summary>
        /// Holds -1 when the full constructor is called without a discount; the other constructors
        /// leave it at 0.
        /// </summary>
        public double DiscountedPassCost { get; set; }

        public bool AllowAutoRenewal { get; set; }
        public bool IsAutoRenew { get; set; }

        public string DashPinCode { get; set; }
    }
}
