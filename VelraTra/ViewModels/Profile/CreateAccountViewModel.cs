/*
 * Backs the account-details form in a membership sign-up or renewal flow. Init copies an incoming
 * MembershipRegistrationBundle into bindable properties, and each setter raises a property-changed
 * notification. Validation routines write localized messages into the matching *Error properties.
 * Changing Email starts a synchronous format check and a background availability lookup, and the
 * lookup's result gates the Continue step. ContinueCommand reruns every check, parses the card
 * expiry in a platform-specific way, builds a fresh bundle that carries over terms, promotion and
 * renewal settings, opens the review screen and closes this one. Messenger subscriptions mark the
 * screen for deletion so that OnResume closes it the next time it resumes.
 */
namespace VelraTra.ViewModels.Profile
{
    using System;
    using System.Threading.Tasks;
    using VelraTra.Classes;
    using VelraTra.Classes.Messages;
    using VelraTra.Classes.Utility;
    using VelraTra.Dependencies;
    using VelraTra.Models;
    using VelraTra.Services.QuaraVel;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Platform;
    using MvvmCross.Plugins.Messenger;

    /// <summary>
    /// Calls RaisePropertyChanged, ShowViewModel and Close from its view-model base, and overrides
    /// OnResume, which that base declares.
    /// </summary>
    public class CreateAccountViewModel : BaseViewModel
    {
        /// <summary>
        /// Bundle received in Init. ContinueCommand copies the fields this screen does not edit
        /// from it (EULA acceptance, promotion code, discounted cost, registration type and renewal
        /// flags) and compares its email against the one entered here.
        /// </summary>
        private MembershipRegistrationBundle _originalMembershipRegistrationBundle;
        /// <summary>
        /// Set by any of the three messenger callbacks and read only in OnResume, which then closes
        /// the screen; nothing here resets it to false.
        /// </summary>
        private bool _isMarkedForDeletion;
        private bool _isNewRegistration;
        private string _subscriptionTypeId;
        private string _subscriptionName;
        private double _subscriptionPrice;
        private string _fullName;
        private string _firstName;
        private string _lastName;
        private string _password;
        private string _email;
        private string _dashPinCode;
        /// <summary>
        /// False whenever Email changes, and stays false until a server lookup for the current
        /// address returns a result; ValidateAllFields refuses to continue while it is false.
        /// </summary>
        private bool _hasEmailAvailabilityBeenVerified;
        /// <summary>
        /// Server answer for the last address checked; it means something only while
        /// _hasEmailAvailabilityBeenVerified is true.
        /// </summary>
        private bool _isEmailAvailable;
        private string _phoneNumber;
        private string _creditCardNumber;
        private string _cvc;
        private string _zip;
        private string _firstNameError;
        private string _lastNameError;
        private string _phoneError;
        private string _emailError;
        private string _passwordError;
        private string _creditCardNumberError;
        private string _creditCardExpirationError;
        private string _cvcError;
        private string _zipError;
        private string _dashPinCodeError;
        /// <summary>
        /// Set to true at the end of each availability check that is not discarded as stale, giving
        /// the view one property to watch for a refresh.
        /// </summary>
        private bool _screenNeedsUpdate;
        /// <summary>
        /// Android form of the expiry, a single "MM/YY" string; other platforms fill the month and
        /// year integers below instead.
        /// </summary>
        private string _creditCardExpiration;
        private int _creditCardExpirationMonth;
        private int _creditCardExpirationYear;
        /// <summary>
        /// The tokens are kept in fields so the subscriptions stay active while this view model
        /// lives, because the MvvmCross messenger drops a subscription once its token is garbage
        /// collected.
        /// </summary>
        private MvxSubscriptionToken _loggedInToken;
        private MvxSubscriptionToken _goToPlanSelectToken;
        private MvxSubscriptionToken _completeRenewMembershipToken;

        /// <summary>
        /// The messenger comes in through constructor injection. Each handler ignores its message
        /// object and only sets the deletion flag; the actual Close happens later, in OnResume.
        /// </summary>
        public CreateAccountViewModel(IMvxMessenger messenger)
        {
            this._loggedInToken = messenger.Subscribe<LoggedInMessage>(locationMessage =>
            {
                this._isMarkedForDeletion = true;
            });

            this._goToPlanSelectToken = messenger.Subscribe<GoToPlanSelectMessage>(planSelectMessage =>
            {
                this._isMarkedForDeletion = true;
            });

            this._completeRenewMembershipToken = messenger.Subscribe<CompleteRenewMembershipMessage>(planSelectMessage =>
            {
                this._isMarkedForDeletion = true;
            });
        }

        /// <summary>
        /// Called by MvvmCross navigation with the bundle passed to ShowViewModel, which must not
        /// be null. Values are assigned through the properties, not the fields, so change
        /// notifications fire and setter side effects run. Setting Email triggers the format check
        /// and a background availability lookup, and setting DashPinCode runs its validator, so
        /// errors can already be shown when the screen opens.
        /// </summary>
        public void Init(MembershipRegistrationBundle message)
        {
            this._originalMembershipRegistrationBundle = message;
            // Any RegistrationType other than New counts as a renewal, and VerifyPassword then
            // skips the password check.
            this.IsNewRegistration = message.RegistrationType == RegistrationType.New;
            this.SubscriptionTypeId = message.SubscriptionPlanId;
            this.SubscriptionName = message.SubscriptionName;
            this.SubscriptionPrice = message.SubscriptionPrice;
            this.CreditCardNumber = message.CreditCardNumber;
            this.Cvc = message.Cvc;
            this.Email = message.Email;
            this.FirstName = message.FirstName;
            this.LastName = message.LastName;
            this.Password = message.Password;
            this.PhoneNumber = message.Phone;
            this.Zip = message.ZipCode;
            this.DashPinCode = message.DashPinCode;

            // Expiry is copied only when both parts are positive. Otherwise the expiry fields keep
            // their defaults (a null string, month and year of zero) and must be entered by the
            // user.
            if (message.CreditExpiryMonth > 0 && message.CreditExpiryYear > 0)
            {
                // Android binds a single text field, so the two numbers are joined into "MM/YY".
                // For example, month 3 and year 2027 become "03" and "27", and the field shows
                // "03/27".
                if (VellelorAppContext.Instance.Platform == Platform.Android)
                {
                    var month = message.CreditExpiryMonth.ToString();
                    if (month.Length == 1)
                    {
                        month = string.Format("0{0}", month);
                    }

                    var year = message.CreditExpiryYear.ToString();
                    // Keeps only the last two digits of the year; ParseCreditCardExpiration adds
                    // 2000 back to any value under 2000.
                    year = year.Substring(year.Length - 2, 2);
                    this.CreditCardExpiration = string.Format("{0}/{1}", month, year);
                }
                else
                {
                    // Other platforms bind month and year separately, and
                    // ParseCreditCardExpiration reads these two properties on iOS.
                    this.CreditCardExpirationMonth = message.CreditExpiryMonth;
                    this.CreditCardExpirationYear = message.CreditExpiryYear;
                }
            }
        }

        /// <summary>
        /// Set once in Init from the bundle's RegistrationType; VerifyPassword reads it to decide
        /// whether a password is required.
        /// </summary>
        public bool IsNewRegistration
        {
            get
            {
                return this._isNewRegistration;
            }

            set
            {
                this._isNewRegistration = value;
                RaisePropertyChanged(() => this.IsNewRegistration);
            }
        }

        public string SubscriptionTypeId
        {
            get
            {
                return this._subscriptionTypeId;
            }

            set
            {
                this._subscriptionTypeId = value;
                RaisePropertyChanged(() => this.SubscriptionTypeId);
            }
        }

        public string SubscriptionName
        {
            get
            {
                return this._subscriptionName;
            }

            set
            {
                this._subscriptionName = value;
                RaisePropertyChanged(() => this.SubscriptionName);
            }
        }

        public double SubscriptionPrice
        {
            get
            {
                return this._subscriptionPrice;
            }

            set
            {
                this._subscriptionPrice = value;
                RaisePropertyChanged(() => this.SubscriptionPrice);
            }
        }

        public string FullName
        {
            get
            {
                return this._fullName;
            }

            set
            {
                this._fullName = value;
                RaisePropertyChanged(() => this.FullName);
            }
        }

        public string FirstName
        {
            get
            {
                return this._firstName;
            }

            set
            {
                this._firstName = value;
                RaisePropertyChanged(() => this.FirstName);
            }
        }

        public string LastName
        {
            get
            {
                return this._lastName;
            }

            set
            {
                this._lastName = value;
                RaisePropertyChanged(() => this.LastName);
            }
        }

        public string Password
        {
            get
            {
                return this._password;
            }

            set
            {
                this._password = value;
                RaisePropertyChanged(() => this.Password);
            }
        }

        /// <summary>
        /// The setter acts only on a real change, so assigning the same text again does not restart
        /// the lookup or reset the verified flag.
        /// </summary>
        public string Email
        {
            get
            {
                return this._email;
            }

            set
            {
                if (this._email != value)
                {
                    this._email = value;
                    // Clearing the flag first means ValidateAllFields blocks Continue until the
                    // new address has been checked.
                    this.HasEmailAvailabilityBeenVerified = false;

                    // The format check runs synchronously so EmailError is current before the
                    // lookup starts, and VerifyEmailAvailability skips the server call whenever
                    // EmailError is set.
                    VerifyEmail();
                    // Runs the lookup on the thread pool without waiting, so the setter returns at
                    // once and the availability properties are updated later from a background
                    // thread.
                    Task.Run(async () => { await this.VerifyEmailAvailability(); });

                    RaisePropertyChanged(() => this.Email);
                }
            }
        }

        public string DashPinCode
        {
            get
            {
                return this._dashPinCode;
            }

            set
            {
                // The validator runs on every change, including the assignment in Init, so the PIN
                // error always matches the current value.
                if (this._dashPinCode != value)
                {
                    this._dashPinCode = value;

                    this.VerifyDashPinCode();
                    RaisePropertyChanged(() => this.DashPinCode);
                }
            }
        }

        public bool HasEmailAvailabilityBeenVerified
        {
            get
            {
                return this._hasEmailAvailabilityBeenVerified;
            }

            set
            {
                this._hasEmailAvailabilityBeenVerified = value;
                RaisePropertyChanged(() => this.HasEmailAvailabilityBeenVerified);
            }
        }

        public bool IsEmailAvailable
        {
            get
            {
                return this._isEmailAvailable;
            }

            set
            {
                this._isEmailAvailable = value;
                RaisePropertyChanged(() => this.IsEmailAvailable);
            }
        }

        public string PhoneNumber
        {
            get
            {
                return this._phoneNumber;
            }

            set
            {
                this._phoneNumber = value;
                RaisePropertyChanged(() => this.PhoneNumber);
            }
        }

        public string CreditCardNumber
        {
            get
            {
                return this._creditCardNumber;
            }

            set
            {
                this._creditCardNumber = value;
                RaisePropertyChanged(() => this.CreditCardNumber);
            }
        }

        public string Cvc
        {
            get
            {
                return this._cvc;
            }

            set
            {
                this._cvc = value;
                RaisePropertyChanged(() => this.Cvc);
            }
        }

        public string Zip
        {
            get
            {
                return this._zip;
            }

            set
            {
                this._zip = value;
                RaisePropertyChanged(() => this.Zip);
            }
        }

        public string FirstNameError
        {
            get
            {
                return this._firstNameError;
            }

            set
            {
                this._firstNameError = value;
                RaisePropertyChanged(() => this.FirstNameError);
            }
        }

        public string LastNameError
        {
            get
            {
                return this._lastNameError;
            }

            set
            {
                this._lastNameError = value;
                RaisePropertyChanged(() => this.LastNameError);
            }
        }

        public string PhoneError
        {
            get
            {
                return this._phoneError;
            }

            set
            {
                this._phoneError = value;
                RaisePropertyChanged(() => this.PhoneError);
            }
        }

        public string EmailError
        {
            get
            {
                return this._emailError;
            }

            set
            {
                this._emailError = value;
                RaisePropertyChanged(() => this.EmailError);
            }
        }

        public string PasswordError
        {
            get
            {
                return this._passwordError;
            }

            set
            {
                this._passwordError = value;
                RaisePropertyChanged(() => this.PasswordError);
            }
        }

        public string CreditCardNumberError
        {
            get
            {
                return this._creditCardNumberError;
            }

            // On Android the same message is also copied into CvcError, including when it is
            // cleared. For example, ValidateAllFields setting CreditCardNumberError to empty also
            // empties CvcError on Android.
            set
            {
                this._creditCardNumberError = value;
                RaisePropertyChanged(() => this.CreditCardNumberError);

                if (VellelorAppContext.Instance.Platform == Platform.Android)
                {
                    this.CvcError = value;
                }
            }
        }

        public string CreditExpirationError
        {
            get
            {
                return this._creditCardExpirationError;
            }

            set
            {
                this._creditCardExpirationError = value;
                RaisePropertyChanged(() => this.CreditExpirationError);
            }
        }

        public string CvcError
        {
            get
            {
                return this._cvcError;
            }

            set
            {
                this._cvcError = value;
                RaisePropertyChanged(() => this.CvcError);
            }
        }

        public string ZipError
        {
            get
            {
                return this._zipError;
            }

            set
            {
                this._zipError = value;
                RaisePropertyChanged(() => this.ZipError);
            }
        }

        public string DashPinCodeError
        {
            get
            {
                return this._dashPinCodeError;
            }

            set
            {
                this._dashPinCodeError = value;
                RaisePropertyChanged(() => this.DashPinCodeError);
            }
        }

        public bool ScreenNeedsUpdate
        {
            get
            {
                return this._screenNeedsUpdate;
            }

            set
            {
                this._screenNeedsUpdate = value;
                RaisePropertyChanged(() => this.ScreenNeedsUpdate);
            }
        }

        /// <summary>
        /// A new MvxCommand is built on every read of the property. The action does nothing unless
        /// all fields validate and the expiry parses; otherwise the user stays here and the error
        /// properties show why.
        /// </summary>
        public System.Windows.Input.ICommand ContinueCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (this.ValidateAllFields())
                    {
                        int month;
                        int year;
                        // The expiry is parsed again to get the numbers for the bundle.
                        // ValidateAllFields has already run the same parse inside
                        // VerifyCreditCard, so a failure here sets the same expiry error.
                        if (this.ParseCreditCardExpiration(this.CreditCardExpiration, out month, out year))
                        {
                            // Values edited on this screen come from the properties. EULA
                            // acceptance, promotion code, discounted cost and the three
                            // initializer values come unchanged from the bundle passed to Init.
                            var bundleMessage = new MembershipRegistrationBundle(
                                this.SubscriptionTypeId,
                                this.SubscriptionName,
                                this.SubscriptionPrice,
                                this.Email,
                                this.Password,
                                this.FirstName,
                                this.LastName,
                                this.PhoneNumber,
                                this.Zip,
                                this._originalMembershipRegistrationBundle.AcceptedEula,
                                this.CreditCardNumber,
                                month,
                                year,
                                this.Cvc,
                                this.DashPinCode,
                                this._originalMembershipRegistrationBundle.PromotionCode,
                                this._originalMembershipRegistrationBundle.DiscountedPassCost)
                            {
                                RegistrationType = this._originalMembershipRegistrationBundle.RegistrationType,
                                AllowAutoRenewal = this._originalMembershipRegistrationBundle.AllowAutoRenewal,
                                IsAutoRenew = this._originalMembershipRegistrationBundle.IsAutoRenew
                            };

                            if (this.Email != this._originalMembershipRegistrationBundle.Email)
                            {
                                // Clear the promocode from the bundle if the user changes their email address
                                bundleMessage.PromotionCode = null;
                                bundleMessage.DiscountedPassCost = 0;
                            }

                            if (this.Email != this._originalMembershipRegistrationBundle.Email)
                            {
                                // Clear the promocode from the bundle if the user changes their email address
                                bundleMessage.PromotionCode = null;
                                bundleMessage.DiscountedPassCost = 0;
                            }

                            this.ShowViewModel<ReviewMembershipViewModel>(bundleMessage);
                            this.Close(this);
                        }
                    }
                });
            }
        }

        public string CreditCardExpiration
        {
            get
            {
                return this._creditCardExpiration;
            }

            set
            {
                this._creditCardExpiration = value;
                RaisePropertyChanged(() => this.CreditCardExpiration);
            }
        }

        /// <summary>
        /// Read only on iOS, through ParseCreditCardExpiration; Init fills it on every non-Android
        /// platform.
        /// </summary>
        public int CreditCardExpirationMonth
        {
            get
            {
                return this._creditCardExpirationMonth;
            }

            set
            {
                this._creditCardExpirationMonth = value;
                RaisePropertyChanged(() => this.CreditCardExpirationMonth);
            }
        }

        public int CreditCardExpirationYear
        {
            get
            {
                return this._creditCardExpirationYear;
            }

            set
            {
                this._creditCardExpirationYear = value;
                RaisePropertyChanged(() => this.CreditCardExpirationYear);
            }
        }

        /// <summary>
        /// Turns the platform's expiry input into a month and year for the card checks and the
        /// bundle, and writes CreditExpirationError on a reported failure. iOS ignores the string
        /// argument and range-checks the two integer properties, while every other platform parses
        /// the "MM/YY" text.
        /// </summary>
        private bool ParseCreditCardExpiration(string creditCardExpiration, out int expiryMonth, out int expiryYear)
        {
            if (VellelorAppContext.Instance.Platform == Platform.Ios)
            {
                // On iOS the creditCardExpiration parameter is not used;
                // the CreditCardExpirationMonth and CreditCardExpirationYear
                // properties are checked instead.
                if (this.CreditCardExpirationMonth < 1 || this.CreditCardExpirationMonth > 12)
                {
                    // The month must lie in 1 to 12; for example, 0 or 13 fails here with both
                    // outputs set to 0.
                    this.CreditExpirationError = string.Format("{0}\r\n", AppResources.GetLocalizedString("ExpiryMonthNotValid"));
                    expiryMonth = 0;
                    expiryYear = 0;
                    return false;
                }

                // Any positive year passes here; whether the date is still in the future is left
                // to the stripe dependency checks in VerifyCreditCard.
                if (this.CreditCardExpirationYear < 1)
                {
                    this.CreditExpirationError = string.Format("{0}\r\n", AppResources.GetLocalizedString("ExpiryYearNotValid"));
                    expiryMonth = 0;
                    expiryYear = 0;
                    return false;
                }

                expiryMonth = this.CreditCardExpirationMonth;
                expiryYear = this.CreditCardExpirationYear;
                return true;
            }

            // From here on is the text path used everywhere but iOS. Both outputs start at -1 so
            // they have a value on every return path.
            var isValid = true;
            expiryMonth = -1;
            expiryYear = -1;

            // A null string, meaning the expiry was never entered or copied in Init, fails without
            // setting CreditExpirationError; VerifyCreditCard then reports it as an invalid card
            // number.
            if (creditCardExpiration == null)
            {
                expiryMonth = -1;
                expiryYear = -1;
                return false;
            }

            if (creditCardExpiration.Contains("/"))
            {
                var creditArray = creditCardExpiration.Split('/');
                // A string with more than one slash, such as "1/2/27", splits into three parts and
                // fails here.
                if (creditArray.Length != 2)
                {
                    this.CreditExpirationError = string.Format("{0}\r\n", AppResources.GetLocalizedString("SelectExpiryMonthYear"));
                    isValid = false;
                }
                else
                {
                    var expiryMonthString = creditArray[0];
                    var expiryYearString = creditArray[1];
                    // When the parse fails, TryParse sets expiryMonth to 0 and isValid becomes
                    // false, so the value is never used. The year is still parsed afterwards, so a
                    // year error overwrites the month message.
                    if (!int.TryParse(expiryMonthString, out expiryMonth))
                    {
                        this.CreditExpirationError = string.Format("{0}\r\n", AppResources.GetLocalizedString("SelectExpiryMonth"));
                        isValid = false;
                    }

                    if (!int.TryParse(expiryYearString, out expiryYear))
                    {
                        this.CreditExpirationError = string.Format("{0}\r\n", AppResources.GetLocalizedString("SelectExpiryYear"));
                        isValid = false;
                    }
                    else
                    {
                        // Two-digit years become four-digit ones: "03/27" gives month 3 and year
                        // 27, which becomes 2027. A year typed as 2027 is kept as it is.
                        if (expiryYear < 2000)
                        {
                            expiryYear = 2000 + expiryYear;
                        }
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Runs when the screen becomes active again. If any of the three messages arrived while it
        /// was away, the screen closes instead of being shown.
        /// </summary>
        public override void OnResume()
        {
            if (this._isMarkedForDeletion)
            {
                this.Close(this);
            }
        }

        // if all screen fields have been validated
        // this will return true indicating we're
        // ready to move onto the next screen
        private bool ValidateAllFields()
        {
            var validAllFields = false;

            // All errors are cleared first because VerifyCreditCard, and VerifyPassword for a
            // renewal, never clear their errors. Without this step, stale messages from an earlier
            // attempt would keep blocking Continue.
            this.FirstNameError = string.Empty;
            this.LastNameError = string.Empty;
            this.PasswordError = string.Empty;
            this.EmailError = string.Empty;
            this.PhoneError = string.Empty;
            this.ZipError = string.Empty;
            this.DashPinCodeError = string.Empty;
            this.CreditCardNumberError = string.Empty;
            this.CreditExpirationError = string.Empty;
            this.CvcError = string.Empty;

            this.VerifyFirstName();
            this.VerifyLastName();
            this.VerifyPassword();
            // Only the format check runs here. Availability is not requested again, so the lookup
            // started by the Email setter must already have finished with a result for this
            // address.
            this.VerifyEmail();
            this.VerifyPhoneNumber();
            this.VerifyCreditCard();
            this.VerifyZip();
            this.VerifyDashPinCode();

            //// Do not move to the next screen until
            //// all fields are validated accordingly
            //// Special check for empty error since
            //// the errors are just empty strings until
            //// the fields are validated
            if (string.IsNullOrWhiteSpace(this.FirstNameError)
                && string.IsNullOrWhiteSpace(this.LastNameError)
                && string.IsNullOrWhiteSpace(this.PasswordError)
                && string.IsNullOrWhiteSpace(this.EmailError)
                && string.IsNullOrWhiteSpace(this.PhoneError)
                && string.IsNullOrWhiteSpace(this.ZipError)
                && string.IsNullOrWhiteSpace(this.DashPinCodeError)
                && string.IsNullOrWhiteSpace(this.CreditCardNumberError)
                && string.IsNullOrWhiteSpace(this.CreditExpirationError)
                && string.IsNullOrWhiteSpace(this.CvcError)
                && this.HasEmailAvailabilityBeenVerified
                && this.IsEmailAvailable)
            {
                // if there are no errors then
                // we're need to confirm all validation
                // has been applied
                validAllFields = true;
            }

            return validAllFields;
        }

        // make sure there are no numbers in the first name
        // we're using regex to validate no numbers
        // or any other punctuation characters
        // there is also a special check for null or empty
        private void VerifyFirstName()
        {
            if (string.IsNullOrEmpty(this.FirstName))
            {
                this.FirstNameError = string.Format("{0}\r\n", AppResources.GetLocalizedString("FirstNameMustHaveValue"));
                return;
            }
            else if (Validators.IsValidLetterString(this.FirstName))
            {
                this.FirstNameError = string.Empty;
                return;
            }

            // Reached only when the name is not empty but Validators.IsValidLetterString rejects
            // it.
            this.FirstNameError = string.Format("{0}\r\n", AppResources.GetLocalizedString("FirstNameMustContainLetters"));
        }

        // Make sure the last name contains just letters
        // we're using regex to validate no numbers
        // or any other punctuation characters
        // there is also a special check for null or empty
        private void VerifyLastName()
        {
            if (string.IsNullOrEmpty(this.LastName))
            {
                this.LastNameError = string.Format("{0}\r\n", AppResources.GetLocalizedString("LastNameMustHaveValue"));
                return;
            }
            else if (Validators.IsValidLetterString(this.LastName))
            {
                this.LastNameError = string.Empty;
                return;
            }

            // Reached only when the last name is not empty but Validators.IsValidLetterString
            // rejects it.
            this.LastNameError = string.Format("{0}\r\n", AppResources.GetLocalizedString("LastNameMustContainLetters"));
        }

        private void VerifyPassword()
        {
            // Only new registrations check the password; for renewals PasswordError stays as
            // ValidateAllFields cleared it.
            if (this.IsNewRegistration)
            {
                // Both the Validators rule and a minimum of five characters must hold, so a
                // four-character password fails even if the validator accepts it.
                if (Validators.IsValidPassword(this.Password) && this.Password.Length >= 5)
                {
                    this.PasswordError = string.Empty;
                    return;
                }

                this.PasswordError = string.Format("{0}\r\n", AppResources.GetLocalizedString("PasswordMustHave5Chars"));
            }
        }

        private void VerifyEmail()
        {
            // A pure format check, called from the Email setter and from ValidateAllFields; its
            // result decides whether VerifyEmailAvailability contacts the server.
            if (Validators.IsValidEmail(this.Email))
            {
                this.EmailError = string.Empty;
                return;
            }

            this.EmailError = string.Format("{0}\r\n", AppResources.GetLocalizedString("EmailInvalid"));
        }

        /// <summary>
        /// Asks EmailValidationService whether the current address can be used and records the
        /// answer in the availability properties. When the address is empty or already has a format
        /// error, no request is made and the address stays unverified.
        /// </summary>
        private async Task VerifyEmailAvailability()
        {
            if (string.IsNullOrEmpty(this.Email) || !string.IsNullOrEmpty(this.EmailError))
            {
                this.HasEmailAvailabilityBeenVerified = false;
            }
            else
            {
                var email = this.Email;
                var emailResult = await EmailValidationService.ValidateEmail(email);
                if (email != this.Email)
                {
                    return;
                }

                // A service error is shown as the email error and leaves the address unverified,
                // which blocks Continue.
                if (emailResult.IsError)
                {
                    this.EmailError = emailResult.ErrorMessage;
                    this.HasEmailAvailabilityBeenVerified = false;
                }
                else if (emailResult.Result != null)
                {
                    // A returned result counts as verified whether it says the address is free or
                    // taken, and ValidateAllFields also requires IsEmailAvailable. When neither an
                    // error nor a result comes back, both flags keep their values, so the address
                    // stays unverified.
                    this.IsEmailAvailable = emailResult.Result.IsUsernameAvailable;
                    this.HasEmailAvailabilityBeenVerified = true;
                }
            }

            // Not reached when the lookup was discarded as stale, but reached in the skipped case
            // above.
            this.ScreenNeedsUpdate = true;
        }

        private void VerifyZip()
        {
            if (Validators.IsValidZip(this.Zip))
            {
                this.ZipError = string.Empty;
                return;
            }

            this.ZipError = string.Format("{0}\r\n", AppResources.GetLocalizedString("ZipInvalid"));
            return;
        }

        private void VerifyDashPinCode()
        {
            // The error is assigned on every call, so a change that fixes the PIN clears its
            // message at once.
            var dashPinCodeValid = Validators.IsValidDashPinCode(this.DashPinCode);
            this.DashPinCodeError = dashPinCodeValid ? string.Empty : string.Format("{0}\r\n", AppResources.GetLocalizedString("DashPinCodeInvalid"));
            return;
        }

        private void VerifyPhoneNumber()
        {
            if (Validators.IsValidPhoneNumber(this.PhoneNumber))
            {
                this.PhoneError = string.Empty;
                return;
            }

            this.PhoneError = string.Format("{0}\r\n", AppResources.GetLocalizedString("PhoneInvalid"));
            return;
        }

        /// <summary>
        /// Resolves the card checker from the MvvmCross container on each call and runs five
        /// checks, each given the full card number, month, year and CVC. It only ever sets errors
        /// and relies on ValidateAllFields having cleared them first. The three expiry checks share
        /// one message, so any of them failing shows the same text.
        /// </summary>
        private void VerifyCreditCard()
        {
            var stripeDependency = Mvx.Resolve<IStripeDependency>();
            int month;
            int year;
            // The card checks run only after the expiry parses; a parse failure may already have
            // set CreditExpirationError.
            if (this.ParseCreditCardExpiration(this.CreditCardExpiration, out month, out year))
            {
                if (!stripeDependency.VerifyCardNumber(this.CreditCardNumber, month, year, this.Cvc))
                {
                    this.CreditCardNumberError = string.Format("{0}\r\n", AppResources.GetLocalizedString("CardNumberInvalid"));
                }

                if (!stripeDependency.VerifyExpiryMonth(this.CreditCardNumber, month, year, this.Cvc))
                {
                    this.CreditExpirationError = string.Format("{0}\r\n", AppResources.GetLocalizedString("ExpiryDateInvalid"));
                }

                if (!stripeDependency.VerifyExpiryYear(this.CreditCardNumber, month, year, this.Cvc))
                {
                    this.CreditExpirationError = string.Format("{0}\r\n", AppResources.GetLocalizedString("ExpiryDateInvalid"));
                }

                if (!stripeDependency.VerifyExpiration(this.CreditCardNumber, month, year, this.Cvc))
                {
                    this.CreditExpirationError = string.Format("{0}\r\n", AppResources.GetLocalizedString("ExpiryDateInvalid"));
                }

                if (!stripeDependency.VerifyCvc(this.CreditCardNumber, month, year, this.Cvc))
                {
                    this.CvcError = string.Format("{0}\r\n", AppResources.GetLocalizedString("CvcInvalid"));
                }
            }
            else
            {
                // Unlike the other messages, this one has no trailing line break. It is set
                // whenever parsing fails, even when the expiry was the problem, and on Android the
                // setter copies it into CvcError as well.
                this.CreditCardNumberError = AppResources.GetLocalizedString("CardNumberInvalid");
            }
        }
    }
}
