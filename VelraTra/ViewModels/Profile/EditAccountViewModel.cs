/*
 * Edits the signed-in user's account. Init fetches the user, copies
 * VellelorSettings.Instance.CurrentUser into bindable properties and then marks the loaded email
 * as verified and available. UpdateProfileCommand saves: it runs ValidateAllFields, builds an
 * EditAccountDto from the fields that differ and can add a Stripe card token. It then changes the
 * password, refreshes the user and closes the view. Each change to Email starts an availability
 * check on a background task, and its two flags must both be true before a save can pass.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using VelraTra.Classes;
using VelraTra.Classes.Messages;
using VelraTra.Services.QuaraVel;
using VelraTra.Classes.Utility;
using VelraTra.Models;
using MvvmCross.Platform;
using VelraTra.Dependencies;

namespace VelraTra.ViewModels.Profile
{
	public class EditAccountViewModel : BaseViewModel
	{
		/// <summary>
		/// Publishes the success, cancel and toast messages; it is the messenger passed to the
		/// constructor.
		/// </summary>
		readonly IMvxMessenger _messenger;

		string _subscription;
		public string Subscription
		{
			get { return _subscription; }
			set { 
				_subscription = value;
				RaisePropertyChanged (() => Subscription);
			}
		}

		string _errorMessage;
		public string ErrorMessage
		{
			get { return _errorMessage; }
			set { 
				_errorMessage = value;
				RaisePropertyChanged (() => ErrorMessage);
			}
		}

		bool _isEditingCreditCard;
		public bool IsEditingCreditCard
		{
			get { return _isEditingCreditCard; }
			set { 
				_isEditingCreditCard = value;
				RaisePropertyChanged (() => IsEditingCreditCard);
			}
		}

		string _firstName;
		public string FirstName
		{
			get { return _firstName; }
			set { 
				_firstName = value;
				RaisePropertyChanged (() => FirstName);
				// FullName is computed from both names, so each name setter also raises its change
				// to keep bound full-name displays current.
				RaisePropertyChanged(() => FullName);
			}
		}

		string _lastName;
		public string LastName
		{
			get { return _lastName; }
			set { 
				_lastName = value;
				RaisePropertyChanged (() => LastName);
				RaisePropertyChanged(() => FullName);
			}
		}

		public string FullName
		{
			// A null part formats as empty text, so FirstName "Ann" with LastName null gives "Ann
			// " with the trailing space kept.
			get { return string.Format ("{0} {1}", FirstName, LastName); }
		}
			
		string _password;
		/// <summary>
		/// Empty or null means the password stays unchanged: VerifyPassword accepts it and
		/// UpdateProfileCommand skips the password call.
		/// </summary>
		public string Password
		{
			get { return _password; }
			set { 
				_password = value;
				RaisePropertyChanged (() => Password);
			}
		}

		string _checkoutUserId;
		public string CheckoutUserId
		{
			get { return _checkoutUserId; }
			set { 
				_checkoutUserId = value;
				RaisePropertyChanged (() => CheckoutUserId);
			}
		}

		/// <summary>
		/// Optional; when non-blank it is validated and sent on every save, without being compared
		/// with the stored user.
		/// </summary>
		string _checkoutPinCode;
		public string CheckoutPinCode
		{
			get { return _checkoutPinCode; }
			set { 
				_checkoutPinCode = value;
				RaisePropertyChanged (() => CheckoutPinCode);
			}
		}

		/// <summary>
		/// Holds the email as loaded; nothing in this class reads it after LoadData sets it.
		/// </summary>
		string _initialAccountEmail;
		public string InitialAccountEmail
		{
			get { return _initialAccountEmail; }
			set { 
				_initialAccountEmail = value;
				RaisePropertyChanged (() => InitialAccountEmail);
			}
		}

		string _email;
		public string Email
		{
			get { return _email; }
			set { 
				// The guard keeps a repeat of the same value from starting another format check
				// and remote availability lookup.
				if (_email != value) {
					_email = value;
					// The format is checked synchronously first, so EmailError is already set when
					// the background lookup reads it, and a bad address skips the remote call.
					VerifyEmail ();

					// The lookup is started without being awaited, so the setter returns at once
					// and the availability flags change later; a save made before it finishes sees
					// whatever the flags held then.
					Task.Run (async () => {
						await VerifyEmailAvailability ();
					});

					RaisePropertyChanged (() => Email);
				}
			}
		}

		/// <summary>
		/// Together with IsEmailAvailable, this must be true for ValidateAllFields to pass.
		/// </summary>
		bool _hasEmailAvailabilityBeenVerified;
		public bool HasEmailAvailabilityBeenVerified
		{
			get { return _hasEmailAvailabilityBeenVerified; }
			set { 
				_hasEmailAvailabilityBeenVerified = value;
				RaisePropertyChanged (() => HasEmailAvailabilityBeenVerified);
			}
		}

		bool _isEmailAvailable;
		public bool IsEmailAvailable
		{
			get { return _isEmailAvailable; }
			set { 
				_isEmailAvailable = value;
				RaisePropertyChanged (() => IsEmailAvailable);
			}
		}

		string _phoneNumber;
		public string PhoneNumber
		{
			get { return _phoneNumber; }
			set { 
				_phoneNumber = value;
				RaisePropertyChanged (() => PhoneNumber);
			}
		}

		string _zip;
		public string Zip
		{
			get { return _zip; }
			set { 
				_zip = value;
				RaisePropertyChanged (() => Zip);
			}
		}

		string _creditCardLastFour;
		public string CreditCardLastFour
		{
			get { return _creditCardLastFour; }
			set { 
				_creditCardLastFour = value;
				RaisePropertyChanged (() => CreditCardLastFour);
			}
		}

		bool _allowAutoRenewal;
		/// <summary>
		/// Whether the plan lets the user change auto-renewal; it stays false when the plan forces
		/// renewal or the plan lookup fails.
		/// </summary>
		public bool AllowAutoRenewal
		{
			get { return _allowAutoRenewal; }
			set { 
				_allowAutoRenewal = value;
				RaisePropertyChanged (() => AllowAutoRenewal);
			}
		}

		bool _isAutoRenew;
		/// <summary>
		/// The current auto-renew choice, compared with the stored user's value on save; LoadData
		/// sets it true when the plan forces renewal.
		/// </summary>
		public bool IsAutoRenew
		{
			get { return _isAutoRenew; }
			set { 
				_isAutoRenew = value;
				RaisePropertyChanged (() => IsAutoRenew);
			}
		}

		/// <summary>
		/// Each error string below is empty when its field is valid, and otherwise holds a
		/// localized message ending in "\r\n"; ValidateAllFields treats any non-blank value as a
		/// failure.
		/// </summary>
		string _firstNameError;
		public string FirstNameError
		{
			get { return _firstNameError; }
			set { 
				_firstNameError = value;
				RaisePropertyChanged (() => FirstNameError);
			}
		}

		string _lastNameError;
		public string LastNameError
		{
			get { return _lastNameError; }
			set { 
				_lastNameError = value;
				RaisePropertyChanged (() => LastNameError);
			}
		}

		string _phoneError;
		public string PhoneError
		{
			get { return _phoneError; }
			set { 
				_phoneError = value;
				RaisePropertyChanged (() => PhoneError);
			}
		}

		string _emailError;
		public string EmailError
		{
			get { return _emailError; }
			set { 
				_emailError = value;
				RaisePropertyChanged (() => EmailError);
			}
		}

		string _passwordError;
		public string PasswordError
		{
			get { return _passwordError; }
			set { 
				_passwordError = value;
				RaisePropertyChanged (() => PasswordError);
			}
		}

		string _zipError;
		public string ZipError
		{
			get { return _zipError; }
			set { 
				_zipError = value;
				RaisePropertyChanged (() => ZipError);
			}
		}

		string _stripeNumberError;
		public string StripeNumberError
		{
			get { return _stripeNumberError; }
			set { 
				_stripeNumberError = value;
				RaisePropertyChanged (() => StripeNumberError);
			}
		}

		string _stripeExpirationError;
		public string StripeExpirationError
		{
			get { return _stripeExpirationError; }
			set { 
				_stripeExpirationError = value;
				RaisePropertyChanged (() => StripeExpirationError);
			}
		}

		string _stripeCvcError;
		public string StripeCvcError
		{
			get { return _stripeCvcError; }
			set { 
				_stripeCvcError = value;
				RaisePropertyChanged (() => StripeCvcError);
			}
		}

		string _checkoutPinCodeError;
		public string CheckoutPinCodeError
		{
			get { return _checkoutPinCodeError; }
			set { 
				_checkoutPinCodeError = value;
				RaisePropertyChanged (() => CheckoutPinCodeError);
			}
		}

		string _creditCardNumber;
		public string CreditCardNumber
		{
			get { return _creditCardNumber; }
			set { 
				_creditCardNumber = value;
				RaisePropertyChanged (() => CreditCardNumber);
			}
		}

		/// <summary>
		/// The typed expiry text, parsed as month/year on every platform except iOS.
		/// </summary>
		string _creditCardExpiration;
		public string CreditCardExpiration
		{
			get { return _creditCardExpiration; }
			set { 
				_creditCardExpiration = value;
				RaisePropertyChanged (() => CreditCardExpiration);
			}
		}

		/// <summary>
		/// Used instead of CreditCardExpiration on iOS, where ParseCreditCardExpiration accepts
		/// only 1 to 12.
		/// </summary>
		int _creditCardExpirationMonth;
		public int CreditCardExpirationMonth
		{
			get { return _creditCardExpirationMonth; }
			set { 
				_creditCardExpirationMonth = value;
				RaisePropertyChanged (() => CreditCardExpirationMonth);
			}
		}

		/// <summary>
		/// Used only on iOS, taken as the full year with no 2000 added; any value below 1 is
		/// rejected.
		/// </summary>
		int _creditCardExpirationYear;
		public int CreditCardExpirationYear
		{
			get { return _creditCardExpirationYear; }
			set { 
				_creditCardExpirationYear = value;
				RaisePropertyChanged (() => CreditCardExpirationYear);
			}
		}

		string _cvc;
		public string Cvc
		{
			get { return _cvc; }
			set { 
				_cvc = value;
				RaisePropertyChanged (() => Cvc);
			}
		}

		/// <summary>
		/// Set true after loading and after each availability check; nothing in this class sets it
		/// back to false.
		/// </summary>
		bool _screenNeedsUpdate;
		public bool ScreenNeedsUpdate
		{
			get { return _screenNeedsUpdate; }
			set { 
				_screenNeedsUpdate = value;
				RaisePropertyChanged (() => ScreenNeedsUpdate);
			}
		}

		public IMvxCommand UpdateProfileCommand
		{
			get
			{
				// A new command is built on each read of the property. Anything thrown inside the
				// try, including a failed card token, becomes the FailedUpdateProfile message.
				return new MvxCommand (async () => {
					if (ValidateAllFields ()) {
						try {
							bool isChanged = false;
							UserModel currentUser = VellelorSettings.Instance.CurrentUser;
							EditAccountDto editAccountDto = new EditAccountDto ();

							// Each comparison ignores case, so changing only the letter case of a
							// field, for example "ann" to "Ann", is not treated as a change and is
							// not sent.
							if (!currentUser.Email.Equals (Email, StringComparison.OrdinalIgnoreCase)) {
								editAccountDto.Email = Email;
								isChanged = true;
							}

							if (!currentUser.Phone.Equals (PhoneNumber, StringComparison.OrdinalIgnoreCase)) {
								editAccountDto.Phone = PhoneNumber;
								isChanged = true;
							}

							if (!currentUser.FirstName.Equals (FirstName, StringComparison.OrdinalIgnoreCase)) {
								editAccountDto.FirstName = FirstName;
								isChanged = true;
							}

							if (!currentUser.LastName.Equals (LastName, StringComparison.OrdinalIgnoreCase)) {
								editAccountDto.LastName = LastName;
								isChanged = true;
							}

							if (!currentUser.ZipCode.Equals(Zip, StringComparison.OrdinalIgnoreCase)) {
								editAccountDto.ZipCode = Zip;
								isChanged = true;
							}
							
							// Returns empty when the card is not being edited or its expiry cannot
							// be parsed. It throws when the provider gives no token. It runs
							// before any service call, so a card failure stops the whole save.
							var stripeToken = await GenerateStripeTokenIfNecessary ();
							if (IsEditingCreditCard && !string.IsNullOrEmpty (stripeToken)) {
								editAccountDto.StripeTokenId = stripeToken;
								isChanged = true;
							}

							if (!currentUser.IsAutoRenew.Equals(IsAutoRenew)) {
								editAccountDto.IsAutoRenew = IsAutoRenew;
								isChanged = true;
							}

							if (!string.IsNullOrWhiteSpace(CheckoutPinCode)) {
								editAccountDto.CheckoutPinCode = CheckoutPinCode;
								isChanged = true;
							}

							// The error callback writes both ErrorMessage and this local, so an
							// empty local after the call means the edit succeeded.
							string errorMsg = string.Empty;

							bool isChangeSuccessful = false;
							if (isChanged) {
								await ServiceCaller.CallService (
									() => { return AccountService.EditAccountAsync (editAccountDto); },
									(error) => { ErrorMessage = errorMsg = error; }, true);

								isChangeSuccessful = string.IsNullOrEmpty(errorMsg);
							}
								
							bool isPasswordChanged = !string.IsNullOrEmpty (Password);
							// Reset so that a failure from the account edit is not read as a
							// password failure.
							errorMsg = string.Empty;

							bool isPasswordChangeSuccessful = false;
							if (isPasswordChanged) {
								// The password changes only when there was no account edit or the
								// edit succeeded, so a failed edit leaves the password as it was.
								if (!isChanged || (isChanged & isChangeSuccessful)) {
									var changePasswordDto = new ChangePasswordDto { Password = Password };

									await ServiceCaller.CallService (
										() => {
											return AccountService.ChangePasswordAsync(changePasswordDto);
										},
										(error) => { ErrorMessage = errorMsg = error; }, true);
									
									isPasswordChangeSuccessful = string.IsNullOrEmpty (errorMsg);
								}
							}

							// Closing requires every attempted step to succeed. Example: a phone
							// change succeeds but the password change fails, so the view stays
							// open showing ErrorMessage. When nothing changed and no password was
							// typed, it still refreshes and closes.
							if (!isChanged || (isChanged && isChangeSuccessful)) {
								if (!isPasswordChanged || (isPasswordChanged && isPasswordChangeSuccessful)) {
									// Refreshes the stored user after the changes; no error
									// callback is given here.
									await ServiceCaller.CallService (AccountService.GetUserAsync, null, false);

									// The view is closed before the success and toast messages are
									// published.
									Close (this);

									_messenger.Publish <SuccessEditAccountMessage> (new SuccessEditAccountMessage (this));
									var successToastMessage = new ToastMessage (this, AppResources.GetLocalizedString ("AccountSuccessfullyUpdated"));
									_messenger.Publish <ToastMessage> (successToastMessage);
								}
							}
						} catch (Exception) {
							ErrorMessage = AppResources.GetLocalizedString ("FailedUpdateProfile");
						}
					}
				});
			}
		}

		public IMvxCommand EditPaymentInfoCommand
		{
			get
			{
				return new MvxCommand (() => {
					// Only turns on card editing; VerifyCreditCard and
					// GenerateStripeTokenIfNecessary act on the card only while this is true.
					IsEditingCreditCard = true;
				});
			}
		}

		public IMvxCommand CancelEditPaymentInfoCommand
		{
			get
			{
				return new MvxCommand (() => {
					// Clears the typed card data so a later edit starts empty;
					// CreditCardExpirationMonth and CreditCardExpirationYear keep their values.
					IsEditingCreditCard = false;

					CreditCardNumber = string.Empty;
					CreditCardExpiration = string.Empty;
					Cvc = string.Empty;
				});
			}
		}

		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand (() => {
					// Announces the cancel before closing, with no validation or save.
					var cancelEditAccountMessage = new CancelEditAccountMessage (this);
					_messenger.Publish <CancelEditAccountMessage> (cancelEditAccountMessage);

					Close (this); 
				});
			}
		}

		public EditAccountViewModel (IMvxMessenger messenger) 
		{
			this._messenger = messenger;
			// A generic title; LoadData replaces it with the user's name when a user is loaded.
			Title = AppResources.GetLocalizedString ("EditAccountDetails");
		}

		/// <summary>
		/// MvvmCross calls Init after construction; the properties stay empty until it completes.
		/// </summary>
		public async Task Init ()
		{
			await LoadData ();
		}

		async Task LoadData ()
		{
			// Get the User's Details
			bool isUserLoadedSuccessfully = true;
			// On failure the error callback closes the view, and the flag stops the copy below, so
			// no fields are filled.
			await ServiceCaller.CallService (
				() => { return AccountService.GetUserAsync (); },
				(string error) => {
					isUserLoadedSuccessfully = false;
					Close (this);

				}, true);

			if (!isUserLoadedSuccessfully) {
				return;
			}

			// GetUserAsync is expected to have stored the fetched user here. A null user leaves
			// the fields empty, but the email flags below are still set.
			UserModel user = VellelorSettings.Instance.CurrentUser;

			if (user != null) {
				FirstName = user.FirstName; 
				LastName = user.LastName; 
				Zip = user.ZipCode;
				InitialAccountEmail = user.Email;
				// When the address differs from the current value, the setter starts a background
				// availability check on the user's own address.
				Email = user.Email;
				PhoneNumber = user.Phone;
				CreditCardLastFour = user.CardLastFour;
				Subscription = user.SubscriptionName;
				Title = string.Format ("{0} {1}", user.FirstName, user.LastName);
				IsAutoRenew = user.IsAutoRenew;

				// Get the MembershipPlan Details to determine AllowAutoRenew
				bool isMembershipPlanDetailSuccessful = true;
				// The plan is looked up by the user's PlanId; on error the flag skips the block
				// below, so AllowAutoRenewal keeps its previous value.
				var membershipPlanResults = await ServiceCaller.CallService (
					() => { return MembershipPlanService.GetMembershipPlanDetails (user.PlanId); },
					(string error) => {
						isMembershipPlanDetailSuccessful = false;
					}, true);

				if (isMembershipPlanDetailSuccessful) {
					// A plan that forces renewal locks auto-renewal on: the toggle is disabled and
					// IsAutoRenew is set true, overriding the stored value copied above.
					if (membershipPlanResults.ForceAutoRenew) {
						AllowAutoRenewal = false;
						IsAutoRenew = true;
					} else {
						AllowAutoRenewal = membershipPlanResults.AllowAutoRenew;
					}
				}
			}
				
			// The loaded address is the user's own, so it is marked verified and available here,
			// letting a save pass without waiting for a lookup result.
			HasEmailAvailabilityBeenVerified = true;
			IsEmailAvailable = true;

			ScreenNeedsUpdate = true;
		}

		bool ValidateAllFields ()
		{
			bool isValid = false;

			// All errors are cleared first because VerifyCreditCard and the expiry parser it calls
			// only write errors on failure; without this, old card messages would remain.
			FirstNameError = string.Empty;
			LastNameError = string.Empty;
			PasswordError = string.Empty;
			EmailError = string.Empty;
			PhoneError = string.Empty;
			ZipError = string.Empty;
			StripeNumberError = string.Empty;
			StripeExpirationError = string.Empty;
			StripeCvcError = string.Empty;
			CheckoutPinCodeError = string.Empty;

			VerifyFirstName ();
			VerifyLastName ();
			VerifyPassword ();
			VerifyEmail ();
			VerifyPhoneNumber ();
			VerifyZip ();
			VerifyCreditCard ();
			VerifyCheckoutPinCode ();

			// Besides every message being blank, the email must have been checked and found
			// available, so a new email whose lookup has not finished or has failed blocks the
			// save.
			if (string.IsNullOrWhiteSpace (FirstNameError) &&
				string.IsNullOrWhiteSpace (LastNameError) &&
				string.IsNullOrWhiteSpace (PasswordError) &&
				string.IsNullOrWhiteSpace (EmailError) &&
				string.IsNullOrWhiteSpace (PhoneError) &&
				string.IsNullOrWhiteSpace (ZipError) &&
				string.IsNullOrWhiteSpace (StripeNumberError) &&
				string.IsNullOrWhiteSpace (StripeExpirationError) &&
				string.IsNullOrWhiteSpace (StripeCvcError) &&
				string.IsNullOrWhiteSpace (CheckoutPinCodeError) &&
				HasEmailAvailabilityBeenVerified &&
				IsEmailAvailable) {
				isValid = true;
			}

			return isValid;
		}

		void VerifyFirstName ()
		{
			// Emptiness is checked before the letter rule, so a missing name reports the
			// must-have-value message rather than the letters message.
			if (string.IsNullOrEmpty (FirstName)) {
				FirstNameError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("FirstNameMustHaveValue"));
			} else if (!Validators.IsValidLetterString (FirstName)) {
				FirstNameError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("FirstNameMustContainLetters"));
			} else {
				FirstNameError = string.Empty;
			}
		}

		void VerifyLastName ()
		{
			if (string.IsNullOrEmpty (LastName)) {
				LastNameError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("LastNameMustHaveValue"));
			} else if (!Validators.IsValidLetterString (LastName)) {
				LastNameError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("LastNameMustContainLetters"));
			} else {
				LastNameError = string.Empty;
			}
		}

		void VerifyPassword ()
		{
			// A blank password passes because it means keep the current one; only a typed password
			// is checked by Validators.IsValidPassword.
			if (string.IsNullOrEmpty (Password) || Validators.IsValidPassword (Password)) {
				PasswordError = string.Empty;
			} else {
				PasswordError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("PasswordMustHave5Chars"));
			}
		}

		void VerifyEmail ()
		{
			if (!Validators.IsValidEmail (Email)) {
				EmailError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("EmailInvalid"));
			} else {
				EmailError = string.Empty;
			}
		}

		async Task VerifyEmailAvailability ()
		{
			// A blank or badly formed email is marked unverified without calling the service,
			// which blocks saving until a valid address has been checked.
			if (string.IsNullOrEmpty (Email) || !string.IsNullOrEmpty (EmailError)) {
				HasEmailAvailabilityBeenVerified = false;
			} else {
				var results = await EmailValidationService.ValidateEmail (Email);

				// A service error becomes the email error and leaves the address unverified; a
				// response with no error and no Result changes neither flag.
				if (results.IsError) {
					EmailError = results.ErrorMessage;
					HasEmailAvailabilityBeenVerified = false;
				} else if (results.Result != null) {

					IsEmailAvailable = results.Result.IsUsernameAvailable;
					HasEmailAvailabilityBeenVerified = true;
				}
			}

			// Set at the end whichever branch ran.
			ScreenNeedsUpdate = true;
		}

		void VerifyZip ()
		{
			if (!Validators.IsValidZip (Zip)) {
				ZipError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("ZipInvalid"));
			} else {
				ZipError = string.Empty;
			}
		}

		void VerifyPhoneNumber ()
		{
			if (!Validators.IsValidPhoneNumber (PhoneNumber)) {
				PhoneError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("PhoneInvalid"));
			} else {
				PhoneError = string.Empty;
			}
		}

		void VerifyCheckoutPinCode ()
		{
			// The pin code is optional: a blank value passes, and only a non-blank value must
			// satisfy IsValidDashPinCode.
			if (!string.IsNullOrEmpty (CheckoutPinCode) && !Validators.IsValidDashPinCode (CheckoutPinCode)) {
				CheckoutPinCodeError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("DashPinCodeInvalid"));
			} else {
				CheckoutPinCodeError = string.Empty;
			}
		}

		void VerifyCreditCard ()
		{
			// When the card is not being edited, its errors are cleared and no card data is
			// checked.
			if (!IsEditingCreditCard) {
				StripeNumberError = string.Empty;
				StripeExpirationError = string.Empty;
				StripeCvcError = string.Empty;
			} else {
				int expiryMonth = -1;
				int expiryYear = -1;

				// A parse failure skips every card check; the parser writes its own expiry message
				// where it reports one.
				if (ParseCreditCardExpiration (CreditCardExpiration, out expiryMonth, out expiryYear)) {
					var stripeProvider = Mvx.Resolve<IStripeDependency> ();

					// Each check gets all four card values. The three expiry checks share one
					// message, so any of them failing gives the same ExpiryDateInvalid text.
					if (!stripeProvider.VerifyCardNumber (CreditCardNumber, expiryMonth, expiryYear, Cvc)) {
						StripeNumberError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("CardNumberInvalid"));
					}

					if (!stripeProvider.VerifyExpiryMonth (CreditCardNumber, expiryMonth, expiryYear, Cvc)) {
						StripeExpirationError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("ExpiryDateInvalid"));
					}

					if (!stripeProvider.VerifyExpiryYear (CreditCardNumber, expiryMonth, expiryYear, Cvc)) {
						StripeExpirationError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("ExpiryDateInvalid"));
					}

					if (!stripeProvider.VerifyExpiration (CreditCardNumber, expiryMonth, expiryYear, Cvc)) {
						StripeExpirationError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("ExpiryDateInvalid"));
					}

					if (!stripeProvider.VerifyCvc (CreditCardNumber, expiryMonth, expiryYear, Cvc)) {
						StripeCvcError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("CvcInvalid"));
					}
				} 
			}
		}

		bool ParseCreditCardExpiration (string creditCardExpiration, out int expiryMonth, out int expiryYear)
		{
			// On iOS the month and year come from the separate integer properties, and the string
			// argument is ignored.
			if (VellelorAppContext.Instance.Platform == PlatformType.iOS) {
				if (CreditCardExpirationMonth < 1 || CreditCardExpirationMonth > 12) {
					StripeExpirationError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("ExpiryMonthNotValid"));
					expiryMonth = 0;
					expiryYear = 0;
					return false;
				}

				if (CreditCardExpirationYear < 1) {
					StripeExpirationError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("ExpiryYearNotValid"));
					expiryMonth = 0;
					expiryYear = 0;
					return false;
				}

				expiryMonth = CreditCardExpirationMonth;
				expiryYear = CreditCardExpirationYear;
				return true;
			}

			// These defaults are returned as they stand when the text has no slash; in that case
			// the method returns true and leaves the card verifier to judge -1 values.
			expiryMonth = -1;
			expiryYear = -1;

			bool isParsingSuccessful = true;

			// Null text fails without setting any error message.
			if (creditCardExpiration == null) {
				return false;
			}

			if (creditCardExpiration.Contains ("/")) {
				string[] split = creditCardExpiration.Split ('/');

				// Exactly one slash is required; "07/25/1" splits into three parts and reports
				// SelectExpiryMonthYear.
				if (split.Length != 2) {
					StripeExpirationError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("SelectExpiryMonthYear"));

					isParsingSuccessful = false;
				} else {
					var monthString = split [0];
					var yearString = split [1];

					// Month and year are parsed independently, so both can fail; the year message
					// is written last and replaces the month message.
					if (!int.TryParse (monthString, out expiryMonth)) {
						StripeExpirationError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("SelectExpiryMonth"));

						isParsingSuccessful = false;
					}

					if (!int.TryParse (yearString, out expiryYear)) {
						StripeExpirationError = string.Format ("{0}\r\n", AppResources.GetLocalizedString ("SelectExpiryYear"));

						isParsingSuccessful = false;
					} else {
						// Short years count from 2000: "07/25" gives month 7 and year 2025, while
						// "7/2026" keeps 2026.
						if (expiryYear < 2000) {
							expiryYear = 2000 + expiryYear;
						}
					}
				}
			}

			return isParsingSuccessful;
		}

		async Task<string> GenerateStripeTokenIfNecessary ()
		{
			string stripeToken = string.Empty;

			if (IsEditingCreditCard) {
				int expiryMonth = -1;
				int expiryYear = -1;

				// A parse failure returns an empty token without throwing, and the save then sends
				// no card change.
				if (ParseCreditCardExpiration (CreditCardExpiration, out expiryMonth, out expiryYear)) {
					stripeToken = await Mvx
						.Resolve<IStripeDependency> ()
						.GenerateToken (CreditCardNumber , expiryMonth, expiryYear, Cvc, Zip, FullName);

					// An empty token from the provider throws; UpdateProfileCommand catches it and
					// shows FailedUpdateProfile.
					if (string.IsNullOrEmpty (stripeToken)) {
						throw new Exception ("Failed to create new Stripe token from cardholder information.");
					}
				} 
			}

			return stripeToken;
		}
	}
}
