/*
 * Holds the profile details gathered during registration, plus an extension that copies a profile.
 * Every property is stored in a private field and set through the base class's SetField.
 * TotalPurchaseAmount is kept as a string, not a number.
 */
namespace VelraTra.Core.Models.Registration
{
    public class ProfileInfo : ModelBase
    {
        private string _firstName;
        private string _lastName;
        private string _email;
        private string _phoneNumber;
        private string _password;
        /// <summary>
        /// Nullable, so "not set" stays distinct from an explicit false.
        /// </summary>
        private bool? _autoRenew;
        private string _totalPurchaseAmount;
        private bool _acceptedEula;
        private string _promoCode;

        public string FirstName { get => _firstName; set => SetField(ref _firstName, value); }
        public string LastName { get => _lastName; set => SetField(ref _lastName, value); }
        public string Email { get => _email; set => SetField(ref _email, value); }
        public string PhoneNumber { get => _phoneNumber; set => SetField(ref _phoneNumber, value); }
        public string Password { get => _password; set => SetField(ref _password, value); }
        public bool? AutoRenew { get => _autoRenew; set => SetField(ref _autoRenew, value); }
        public string TotalPurchaseAmount { get => _totalPurchaseAmount; set => SetField(ref _totalPurchaseAmount, value); }
        public bool AcceptedEula { get => _acceptedEula; set => SetField(ref _acceptedEula, value); }
        public string PromoCode { get => _promoCode; set => SetField(ref _promoCode, value); }
    }

    public static class ProfileInfoExtension
    {
        /// <summary>
        /// Creates a new profile and assigns each of the nine properties through its setter, so
        /// SetField runs for every one on the copy. The Password string is copied along with the
        /// rest. A null profileInfo throws on the first read.
        /// </summary>
        public static ProfileInfo Clone(this ProfileInfo profileInfo)
        {
            return new ProfileInfo
            {
                FirstName = profileInfo.FirstName,
                LastName = profileInfo.LastName,
                Email = profileInfo.Email,
                Password = profileInfo.Password,
                PhoneNumber = profileInfo.PhoneNumber,
                AutoRenew = profileInfo.AutoRenew,
                TotalPurchaseAmount = profileInfo.TotalPurchaseAmount,
                AcceptedEula = profileInfo.AcceptedEula,
                PromoCode = profileInfo.PromoCode
            };
        }
    }
}
