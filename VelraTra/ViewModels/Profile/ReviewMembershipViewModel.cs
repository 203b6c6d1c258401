/*
 * Drives the last review step of a membership purchase or renewal. Init copies the values gathered
 * on earlier screens from a MembershipRegistrationBundle, and the saved current user fills any
 * gaps. The values are exposed as bindable properties that notify for themselves and for the
 * display strings derived from them. Commands send the user back to edit a section with a rebuilt
 * bundle, apply or remove a promotion code, or buy. Buying runs ExecuteBuyNow under a timeout: it
 * may create a payment token, then posts either a registration or a renewal. The token step and
 * the submit callbacks write ErrorMessage, and each later step treats an empty ErrorMessage as
 * success.
 */
using System;
using System.Threading.Tasks;
using VelraTra.Classes;
using VelraTra.Classes.Messages;
using VelraTra.Classes.Validators;
using VelraTra.Dependencies;
using VelraTra.Models;
using VelraTra.Profile;
using VelraTra.Services.QuaraVel;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System.Text.RegularExpressions;

namespace VelraTra.ViewModels.Profile
{
    /// <summary>
    /// Holds all entered registration data in fields behind notifying properties. Nothing is sent
    /// until BuyNowCommand runs, and the navigation commands pass the state on in a new bundle and
    /// then close this view model.
    /// </summary>
    public class ReviewMembershipViewModel : BaseViewModel
    {
        /// <summary>
        /// Used only after a successful purchase, to publish the completion message, a toast and,
        /// for new accounts, a login message.
        /// </summary>
        private IMvxMessenger _messenger;

        /// <summary>
        /// Numeric card codes compared against CardType in CardTypeName; a stored code outside 0 to
        /// 3 maps to an empty name.
        /// </summary>
        private const short CardTypeVisa = 0;
        private const short CardTypeMasterCard = 1;
        private const short CardTypeAmericanExpress = 2;
        private const short CardTypeDiscover = 3;

        /// <summary>
        /// Display names that CardTypeName returns for the matching codes above.
        /// </summary>
        private const string CardTypeNameVisa = "Visa";
        private const string CardTypeNameMasterCard = "Master Card";
        private const string CardTypeNameAmericanExpress = "American Express";
        private const string CardTypeNameDiscover = "Discover";

        private RegistrationType _registrationType;

        private string _firstName;
        private string _lastName;
        private string _email;
        private string _password;
        private string _zipCode;
        private string _phone;

        private string _dashId;
        private string _dashPinCode;

        private bool _isAutoRenew;
        private bool _allowAutoRenewal;

        /// <summary>
        /// Null means no card type is known, in which case CardTypeName asks the payment dependency
        /// for the provider of the entered card instead.
        /// </summary>
        private short? _cardType;
        private string _creditCardNumber;
        private string _cardLastFour;
        private int _creditExpiryMonth;
        private int _creditExpiryYear;
        private string _cvc;

        private string _subscription;
        private string _subscriptionPlanId;
        private double _subscriptionPrice;        

        private bool _hasPromotionCodeErrorOccurred;
        /// <summary>
        /// Set true either by Init, when the bundle carries a code with a non-negative cost, or by
        /// a successful apply. It decides whether the saved code goes into the outgoing bundle and
        /// the purchase request.
        /// </summary>
        private bool _hasAppliedPromotionCode = false;
        private string _promotionCode;
        /// <summary>
        /// PromotionCode is the text being typed; SavedPromotionCode is the code that was accepted,
        /// shown and submitted.
        /// </summary>
        private string _savedPromotionCode;
        /// <summary>
        /// Null when no discount is in effect; removal, a rejected code and a plan change all reset
        /// it.
        /// </summary>
        private double? _discountedPassCost;

        private bool _acceptedEula;
        private string _errorMessage;

        public ReviewMembershipViewModel(IMvxMessenger messenger)
        {
            _messenger = messenger;
        }

        /// <summary>
        /// Copies the bundle through the property setters so that each raises its notifications.
        /// For example, a bundle with Email null and a saved user with an email ends up with the
        /// saved email, because InitUser then fills only what is still null.
        /// </summary>
        public void Init(MembershipRegistrationBundle message)
        {
            RegistrationType = message.RegistrationType;
            SubscriptionPlanId = message.SubscriptionPlanId;
            SubscriptionName = message.SubscriptionName;
            SubscriptionPrice = message.SubscriptionPrice;
            AcceptedEula = message.AcceptedEula;

            CreditCardNumber = message.CreditCardNumber;
            CreditExpiryMonth = message.CreditExpiryMonth;
            CreditExpiryYear = message.CreditExpiryYear;
            Cvc = message.Cvc;

            Password = message.Password;
            FirstName = message.FirstName;
            LastName = message.LastName;
            Email = message.Email;
            ZipCode = message.ZipCode;

            DashPinCode = message.DashPinCode;
            Phone = message.Phone;

            AllowAutoRenewal = message.AllowAutoRenewal;
            IsAutoRenew = message.IsAutoRenew;

            // Needs both a non-empty code and a cost of zero or more. A cost of -1 leaves the
            // promotion state untouched, while a cost of zero still counts as an applied discount.
            if (!string.IsNullOrEmpty(message.PromotionCode)
                && message.DiscountedPassCost >= 0)
            {
                HasAppliedPromotionCode = true;
                SavedPromotionCode = message.PromotionCode;
                DiscountedPassCost = message.DiscountedPassCost;
            }

            // Must run after the bundle copy, because it decides which fields to fill from the
            // values already set.
            this.InitUser();            
        }

        /// <summary>
        /// Uses the null-coalescing operator, so only null fields take the saved user's values; an
        /// empty string from the bundle stays empty.
        /// </summary>
        private void InitUser()
        {
            var user = VellelorSettings.Instance.CurrentUser;

            if (user != null)
            {
                FirstName = FirstName ?? user.FirstName;
                LastName = LastName ?? user.LastName;
                Email = Email ?? user.Email;
                ZipCode = ZipCode ?? user.ZipCode;
                Phone = Phone ?? user.Phone;

                // The saved card type and last four are used only when no new card number was
                // entered, so the review then shows the card on file. A new number sets
                // CardLastFour through its own setter instead.
                if (string.IsNullOrEmpty(CreditCardNumber))
                {
                    CardType = CardType ?? user.CardType;
                    CardLastFour = CardLastFour ?? user.CardLastFour;
                }
            }
        }

        #region Public Properties

        public RegistrationType RegistrationType
        {
            get { return _registrationType; }
            set
            {
                _registrationType = value;
                RaisePropertyChanged(() => RegistrationType);
            }
        }

        public string FirstName
        {
            get { return _firstName; }
            set
            {
                _firstName = value;
                RaisePropertyChanged(() => FirstName);
                // FullName is built from both name parts, so each name setter also notifies it.
                RaisePropertyChanged(() => FullName);
            }
        }

        public string LastName
        {
            get { return _lastName; }
            set
            {
                _lastName = value;
                RaisePropertyChanged(() => LastName);
                RaisePropertyChanged(() => FullName);
            }
        }

        /// <summary>
        /// Joins the parts with one space, so FirstName "Ann" with LastName null yields "Ann ". The
        /// same value is sent as the cardholder name when a token is generated.
        /// </summary>
        public string FullName { get { return $"{this.FirstName} {this.LastName}"; } }

        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                RaisePropertyChanged(() => Email);
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                RaisePropertyChanged(() => Password);
            }
        }

        public string ZipCode
        {
            get { return _zipCode; }
            set
            {
                _zipCode = value;
                RaisePropertyChanged(() => ZipCode);
            }
        }

        public string Phone
        {
            get { return _phone; }
            set
            {
                _phone = value;
                RaisePropertyChanged(() => Phone);
                // FormattedPhone is computed from Phone on every read, so it is notified here.
                RaisePropertyChanged(() => this.FormattedPhone);
            }
        }

        public string DashId
        {
            get { return _dashId; }
            set
            {
                _dashId = value;
                RaisePropertyChanged(() => DashId);
            }
        }

        public string DashPinCode
        {
            get { return _dashPinCode; }
            set
            {
                _dashPinCode = value;
                RaisePropertyChanged(() => DashPinCode);
            }
        }
        public string FormattedPhone
        {
            get
            {
                // Removes every non-digit first, so "555.123.4567" and "(555) 123-4567" both
                // become "5551234567".
                var digits = Regex.Replace(this.Phone, @"[^\d]", string.Empty);


                // Matches greedy groups of up to 3, 3 and 4 digits: "5551234567" becomes "(555)
                // 123-4567", while a short "12345" becomes "(123) 45-".
                var formatted = Regex.Replace(digits, @"(\d{1,3})(\d{0,3})(\d{0,4})", "($1) $2-$3");
                return formatted;

            }
        }

        public bool IsAutoRenew
        {
            get { return _isAutoRenew; }
            set
            {
                _isAutoRenew = value;
                RaisePropertyChanged(() => IsAutoRenew);
            }
        }

        public bool AllowAutoRenewal
        {
            get { return _allowAutoRenewal; }
            set
            {
                _allowAutoRenewal = value;
                RaisePropertyChanged(() => AllowAutoRenewal);
            }
        }

        public short? CardType
        {
            get { return _cardType; }
            set
            {
                _cardType = value;
                RaisePropertyChanged(() => CardType);
                RaisePropertyChanged(() => CardTypeName);
            }
        }

        /// <summary>
        /// Prefers the stored numeric code. Only when CardType is null does it fall back to the
        /// provider derived from the entered card details.
        /// </summary>
        public string CardTypeName
        {
            get
            {
                var result = string.Empty;

                if (_cardType != null)
                {
                    switch (_cardType.Value)
                    {
                        case CardTypeVisa:
                            result = CardTypeNameVisa;
                            break;
                        case CardTypeMasterCard:
                            result = CardTypeNameMasterCard;
                            break;
                        case CardTypeAmericanExpress:
                            result = CardTypeNameAmericanExpress;
                            break;
                        case CardTypeDiscover:
                            result = CardTypeNameDiscover;
                            break;
                    }
                }
                else
                {
                    result = this.CreditCardProvider;
                }

                return result;
            }
        }

        public string CreditCardProvider
        {
            get
            {
                // Resolves the payment dependency from the MvvmCross container on every read and
                // passes the current number, expiry and CVC.
                return Mvx.Resolve<IStripeDependency>().GetProvider(CreditCardNumber, CreditExpiryMonth, CreditExpiryYear, Cvc);
            }
        }

        public string CreditCardNumber
        {
            get { return _creditCardNumber; }
            set
            {
                _creditCardNumber = value;

                // Keeps CardLastFour in step with a new number, so "4242424242424242" gives
                // "4242". An empty or null number leaves the previous last four in place.
                if (!string.IsNullOrEmpty(_creditCardNumber))
                {
                    CardLastFour = _creditCardNumber.Substring(_creditCardNumber.Length - 4);
                }

                RaisePropertyChanged(() => CreditCardNumber);
                // The provider fallback in CardTypeName depends on the card number, so the name is
                // notified here as well.
                RaisePropertyChanged(() => CardTypeName);
            }
        }

        public string CardLastFour
        {
            get { return _cardLastFour; }
            set
            {
                _cardLastFour = value;
                RaisePropertyChanged(() => CardLastFour);
                RaisePropertyChanged(() => MaskedCardNumber);
            }
        }

        public string MaskedCardNumber
        {
            get
            {
                if (!string.IsNullOrEmpty(_cardLastFour))
                {
                    // With CardLastFour "4242" this returns "(****4242)".
                    return $"(****{_cardLastFour})";
                }

                return string.Empty;
            }
        }

        public int CreditExpiryMonth
        {
            get { return _creditExpiryMonth; }
            set
            {
                _creditExpiryMonth = value;
                RaisePropertyChanged(() => CreditExpiryMonth);
            }
        }

        public int CreditExpiryYear
        {
            get { return _creditExpiryYear; }
            set
            {
                _creditExpiryYear = value;
                RaisePropertyChanged(() => CreditExpiryYear);
            }
        }

        public string Cvc
        {
            get { return _cvc; }
            set
            {
                _cvc = value;
                RaisePropertyChanged(() => Cvc);
            }
        }
        public string SubscriptionName
        {
            get { return _subscription; }
            set
            {
                _subscription = value;
                RaisePropertyChanged(() => SubscriptionName);
            }
        }

        public string SubscriptionPlanId
        {
            get { return _subscriptionPlanId; }
            set
            {
                _subscriptionPlanId = value;
                RaisePropertyChanged(() => SubscriptionPlanId);
            }
        }

        public double SubscriptionPrice
        {
            get { return _subscriptionPrice; }
            set
            {
                _subscriptionPrice = value;
                RaisePropertyChanged(() => SubscriptionPrice);
                RaisePropertyChanged(() => SubscriptionPriceFormatted);
            }
        }

        public string SubscriptionPriceFormatted
        {
            // The "c" format follows the current culture, so 9.99 shows as "$9.99" under en-US.
            get { return SubscriptionPrice.ToString("c"); }
        }

        public bool HasPromotionCodeErrorOccurred
        {
            get { return _hasPromotionCodeErrorOccurred; }
            set
            {
                _hasPromotionCodeErrorOccurred = value;
                RaisePropertyChanged(() => HasPromotionCodeErrorOccurred);
            }
        }

        public bool HasAppliedPromotionCode
        {
            get { return _hasAppliedPromotionCode; }
            set
            {
                _hasAppliedPromotionCode = value;
                RaisePropertyChanged(() => HasAppliedPromotionCode);
                // The applied-code message reads SavedPromotionCode, so it is refreshed whenever
                // the applied flag changes.
                RaisePropertyChanged(() => AppliedPromotionCodeMessage);
            }
        }

        public string PromotionCode
        {
            get { return _promotionCode; }
            set
            {
                _promotionCode = value;
                RaisePropertyChanged(() => PromotionCode);

                // Typing a new code clears an earlier validation error. Setting the code to null
                // or empty, as the apply command does at its end, leaves the error shown.
                if (!string.IsNullOrEmpty(_promotionCode) && _hasPromotionCodeErrorOccurred)
                {
                    HasPromotionCodeErrorOccurred = false;
                }
            }
        }

        public string SavedPromotionCode
        {
            get { return _savedPromotionCode; }
            set
            {
                _savedPromotionCode = value;
                RaisePropertyChanged(() => SavedPromotionCode);
            }
        }

        public string AppliedPromotionCodeMessage
        {
            get
            {
                // Joins the localized "CodeApplied" text, a space and the saved code.
                return $"{AppResources.GetLocalizedString("CodeApplied")} {SavedPromotionCode}";
            }
        }

        public double? DiscountedPassCost
        {
            get { return _discountedPassCost; }
            set
            {
                _discountedPassCost = value;
                RaisePropertyChanged(() => DiscountedPassCost);
                RaisePropertyChanged(() => DiscountedPassCostFormatted);
            }
        }

        public string DiscountedPassCostFormatted
        {
            // Gives null when there is no discount, so bindings receive null rather than a
            // formatted zero.
            get { return DiscountedPassCost?.ToString("c"); }
        }

        public bool AcceptedEula
        {
            get { return _acceptedEula; }
            set
            {
                _acceptedEula = value;
                RaisePropertyChanged(() => AcceptedEula);
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                RaisePropertyChanged(() => ErrorMessage);
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Every read of this property builds a new command. The command validates the typed code
        /// against the selected plan and the email.
        /// </summary>
        public IMvxCommand ApplyPromoCodeCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    // Clears the saved code before validation, so a rejected attempt leaves no
                    // accepted code text behind.
                    SavedPromotionCode = null;

                    if (!string.IsNullOrEmpty(PromotionCode))
                    {
                        HasPromotionCodeErrorOccurred = false;

                        var promoResponse = await ServiceCaller.CallService(() =>
                        {
                            return PromotionCodeService.ValidatePromotionCode(SubscriptionPlanId, PromotionCode, Email);
                        }
                        , (errorMessage) =>
                        {
                            // Failure is reported only through this callback. The flag it sets is
                            // checked right after the await, so promoResponse is read only when no
                            // error occurred.
                            HasPromotionCodeErrorOccurred = true;
                            DiscountedPassCost = null;
                        }, false);

                        if (!HasPromotionCodeErrorOccurred)
                        {
                            this.DiscountedPassCost = promoResponse.DiscountedPassCost;
                            this.SavedPromotionCode = this.PromotionCode;
                            this.HasAppliedPromotionCode = true;
                        }

                        // Clears the input after each attempt, whether the code was accepted or
                        // rejected.
                        this.PromotionCode = null;
                    }
                });
            }
        }

        /// <summary>
        /// Resets the discount, the saved code and the applied flag together, which returns the
        /// price display to the plain plan price.
        /// </summary>
        public IMvxCommand RemovePromoCodeCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    DiscountedPassCost = null;
                    SavedPromotionCode = null;
                    HasAppliedPromotionCode = false;
                });
            }
        }

        public IMvxCommand GoToEditAccountViewCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // The bundle carries everything entered so far, so the account screen opens
                    // pre-filled; this view model then closes.
                    this.ShowViewModel<CreateAccountViewModel>(CreateMessageBundle());
                    this.Close(this);
                });
            }
        }

        public IMvxCommand GoToEditDashViewCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    var bundle = CreateMessageBundle();
                    // Only the PIN is dropped, so it must be entered again while every other field
                    // stays filled.
                    bundle.DashPinCode = null;

                    this.ShowViewModel<CreateAccountViewModel>(bundle);
                    this.Close(this);
                });
            }
        }

        public IMvxCommand GoToEditPaymentViewCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    var bundle = CreateMessageBundle();

                    // Clearing the number, expiry and CVC forces the card to be entered again,
                    // while the account and plan data are kept.
                    bundle.CreditCardNumber = null;
                    bundle.CreditExpiryYear = 0;
                    bundle.CreditExpiryMonth = 0;
                    bundle.Cvc = null;

                    this.ShowViewModel<CreateAccountViewModel>(bundle);
                    this.Close(this);
                });
            }
        }

        public IMvxCommand GoToPlanSelectViewCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    //clear previous promotion codes so that user will
                    //see actual price of new plan
                    SavedPromotionCode = null;
                    // Because the applied flag is cleared first, CreateMessageBundle below carries
                    // no code or discount to the plan screen.
                    PromotionCode = null;
                    DiscountedPassCost = null;
                    HasAppliedPromotionCode = false;

                    this.ShowViewModel<MembershipPlanViewModel>(this.CreateMessageBundle());
                    this.Close(this);
                });
            }
        }


        public IMvxCommand GoToTermsConditionsCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    this.ShowViewModel<TermsConditionsViewModel>();
                });
            }
        }

        /// <summary>
        /// Buy now command might be called multiple times, we use WithMask to tell mvvmCross
        /// to allow or deny the call and display a UI blocker when call is in progress.
        /// </summary>
        public IMvxCommand BuyNowCommand
        {
            get
            {
                // The command parameter is a disposable mask supplied by the view. The using block
                // disposes it when the purchase finishes, throws or times out.
                return new MvxCommand<IDisposable>(async (mask) =>
                {
                    using (mask)
                    {
                        try
                        {
                            var buyNowTask = this.ExecuteBuyNow();

                            // Waits at most 20000 ms, and WhenAny returns whichever of the two
                            // tasks finishes first.
                            var timeoutTask = Task.Delay(20000);

                            var result = await Task.WhenAny(buyNowTask, timeoutTask);

                            // On timeout the purchase task is not cancelled; only the wait ends,
                            // the mask is released and the timeout message is shown.
                            if (result != buyNowTask)
                            {
                                //Timed out...
                                ErrorMessage = AppResources.GetLocalizedString("TimeoutErrorMessage");
                                IsLoading = false;
                            }
                        }
                        catch
                        {
                            // Any exception that reaches here is shown as a generic message, and
                            // the loading state ends.
                            ErrorMessage = AppResources.GetLocalizedString("UnknownErrorOccurred");
                            IsLoading = false;
                        }
                    }
                });
            }               
        }

        private async Task ExecuteBuyNow()
        {
            // Without EULA acceptance nothing is sent; only the agreement message is set.
            if (AcceptedEula)
            {
                // ErrorMessage is cleared first because every later step judges success by it
                // being empty, so a stale message would make a good purchase look failed.
                ErrorMessage = null;
                IsLoading = true;

                // ---------------------------------------------
                // Create account
                // ---------------------------------------------

                var dto = new MembershipRegistrationDto
                {
                    User = new MembershipRegistrationUserDto
                    {
                        AcceptedEula = AcceptedEula,
                        Email = Email,
                        FirstName = FirstName,
                        LastName = LastName,
                        Password = Password,
                        Phone = Phone,
                        ZipCode = ZipCode,
                        CheckoutPin = DashPinCode,
                    },
                    PlanId = SubscriptionPlanId,
                    IsAutoRenewing = IsAutoRenew,
                };

                //generate stripe token, if we need to
                if (!string.IsNullOrEmpty(CreditCardNumber))
                {
                    // A token is requested only when a new card number was entered; otherwise the
                    // request carries no token.
                    dto.StripeTokenId = await this.GenerateStripeToken();

                    // An empty token with no message from the token step gets a generic
                    // invalid-card message, and the method returns before any account call.
                    if (string.IsNullOrEmpty(dto.StripeTokenId) && string.IsNullOrEmpty(ErrorMessage))
                    {
                        ErrorMessage = AppResources.GetLocalizedString("InvalidCardCantGenerateToken");
                        IsLoading = false;
                        return;
                    }
                }

                // Only a code that passed validation or arrived in the bundle is sent; typed text
                // that was never applied is ignored.
                if (HasAppliedPromotionCode)
                {
                    dto.PromotionCode = this.SavedPromotionCode;
                }

                // Returns null on failure, in which case the service error callback has set
                // ErrorMessage.
                var successMessage = await SubmitRegistrationOrRenewal(dto);

                // On success IsLoading stays set because the view model closes. The toast uses the
                // message returned for the registration type.
                if (string.IsNullOrEmpty(ErrorMessage))
                {
                    _messenger.Publish(new CompleteRenewMembershipMessage(this));
                    _messenger.Publish(new ToastMessage(this, successMessage));

                    // Only a new registration logs the user in; a renewal publishes just the
                    // completion and the toast.
                    if (RegistrationType == RegistrationType.New)
                    {
                        _messenger.Publish(new LoggedInMessage(this));
                    }

                    this.Close(this);
                }
                else
                {
                    IsLoading = false;
                }
            }
            else
            {
                ErrorMessage = AppResources.GetLocalizedString("IAgreeToTerms");
            }
        }

        /// <summary>
        /// Rebuilds a bundle from the current state for navigation. The trailing null and -1 are
        /// the no-code defaults and are replaced only when a code is applied.
        /// </summary>
        private MembershipRegistrationBundle CreateMessageBundle()
        {
            var bundle = new MembershipRegistrationBundle(
                SubscriptionPlanId,
                SubscriptionName,
                SubscriptionPrice,
                Email,
                Password,
                FirstName,
                LastName,
                Phone,
                ZipCode,
                AcceptedEula,
                CreditCardNumber,
                CreditExpiryMonth,
                CreditExpiryYear,
                Cvc,
                DashPinCode,
                null,
                -1);

            bundle.RegistrationType = RegistrationType;
            bundle.AllowAutoRenewal = AllowAutoRenewal;
            bundle.IsAutoRenew = IsAutoRenew;

            if (HasAppliedPromotionCode)
            {
                bundle.PromotionCode = SavedPromotionCode;
                // Reads .Value, so an applied code must always come with a discounted cost set.
                bundle.DiscountedPassCost = DiscountedPassCost.Value;
            }

            return bundle;
        }

        /// <summary>
        /// Generates a stripe token.
        /// </summary>
        /// <returns>The stripe token.</returns>
        private async Task<string> GenerateStripeToken()
        {
            // Stays null when the token call throws; the exception message then goes into
            // ErrorMessage for ExecuteBuyNow to check.
            string stripeTokenId = null;

            try
            {
                // Sends the card details together with ZipCode and FullName to the payment
                // dependency.
                stripeTokenId = await Mvx.Resolve<IStripeDependency>().GenerateToken(
                    this.CreditCardNumber,
                    this.CreditExpiryMonth,
                    this.CreditExpiryYear,
                    this.Cvc,
                    this.ZipCode,
                    this.FullName);
            }
            catch (Exception ex)
            {
                this.ErrorMessage = ex.Message;
            }

            return stripeTokenId;
        }

        private async Task<string> SubmitRegistrationOrRenewal(MembershipRegistrationDto dto)
        {
            string succeesMessage = null;

            // A new registration creates the account and receives tokens; every other registration
            // type is sent as a renewal.
            if (RegistrationType == RegistrationType.New)
            {
                var response = await ServiceCaller.CallService(() =>
                    {
                        return AccountService.PostRegistrationAsync(dto);
                    },
                    (error) =>
                    {
                        ErrorMessage = error;
                    }, true);


                if (string.IsNullOrEmpty(ErrorMessage))
                {
                    // Stores the returned access and refresh tokens, with 3600 as the third
                    // argument, only when the callback left ErrorMessage empty.
                    await VellelorAppContext.Instance.Auth.UserAccess.SetUserTokens(response.AccessToken, response.RefreshToken, 3600);
                    succeesMessage = AppResources.GetLocalizedString("AccountSuccessfullyCreated");
                }
            }
            else
            {
                await ServiceCaller.CallService(() =>
                {
                    return AccountService.PostMembershipRenewalAsync(dto);
                },
                  (error) =>
                  {
                      ErrorMessage = error;
                  }, true);

                // The renewal response itself is not used; success is judged only by ErrorMessage.
                if (string.IsNullOrEmpty(ErrorMessage))
                {
                    succeesMessage = AppResources.GetLocalizedString("MembershipRenewalSuccessfullyCompleted");
                }
            }

            // Null when the chosen call failed.
            return succeesMessage;
        }

        #endregion
    }
}
