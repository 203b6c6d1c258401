/*
 * Backs the account screen. LoadData copies the cached user into bindable properties, asks the
 * server for the user, and then copies the cached user again; a failed request closes the screen.
 * OnResume and OnPause bracket a messenger subscription that re-runs UpdateIsRiding whenever a
 * NotificationReceivedMessage arrives. UpdateIsRiding shows the cached ride status first, then
 * replaces it with a fresh status from the server and saves that status back to settings. Derived
 * properties such as FullName, FormattedPhone, CardTypeName and MaskedCardNumber are recomputed on
 * each read, and the setters they depend on raise their change notifications.
 */
using MvvmCross.Core.ViewModels;
using System;
using System.Threading.Tasks;
using VelraTra.Classes;
using Plugin.Settings;
using MvvmCross.Plugins.Messenger;
using System.Text.RegularExpressions;
using VelraTra.Models;
using VelraTra.Classes.Messages;
using VelraTra.Services.QuaraVel;

namespace VelraTra.ViewModels.Profile
{
    /// <summary>
    /// Account screen state: profile, payment card, membership plan and renewal, and whether a bike
    /// is out. Fields are filled from VellelorSettings.Instance.CurrentUser and UserStatus, then
    /// refreshed from the server.
    /// </summary>
    public class AccountInfoViewModel : BaseViewModel
    {
        #region Fields

        // Card Types
        private const short CardTypeVisa = 0;
        private const short CardTypeMasterCard = 1;
        private const short CardTypeAmericanExpress = 2;
        private const short CardTypeDiscover = 3;
        /// <summary>
        /// Display names for the card codes above. CardTypeName pairs each code with the name
        /// declared in the same position.
        /// </summary>
        private const string CardTypeNameVisa = "Visa";
        private const string CardTypeNameMasterCard = "Master Card";
        private const string CardTypeNameAmericanExpress = "American Express";
        private const string CardTypeNameDiscover = "Discover";

        /// <summary>
        /// Holds the subscription made in OnResume so that OnPause can remove it.
        /// </summary>
        private MvxSubscriptionToken _notificationReceivedToken;
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Set to true after every UpdateUser pass, so a bound view gets a signal each time the
        /// profile fields have been refilled.
        /// </summary>
        private bool _screenNeedsUpdate;
        private string _firstName;
        private string _lastName;
        private string _email;
        private string _phone;
        private string _checkoutId;
        private short? _cardType;
        private string _cardLastFour;
        private string _subscription;
        private string _subscriptionStatus;
        private bool _isAutoRenew;
        private string _membershipExpirationMessage;
        private bool _isRiding;
        private string _rideStartTimeMessage;
        /// <summary>
        /// Copied from VellelorSettings.IsPaymentEnabled at the start of LoadData, so it keeps that
        /// value until the next load.
        /// </summary>
        private bool _allowRenewMembership;

        #endregion

        #region Constructor
        public AccountInfoViewModel(IMvxMessenger messenger)
        {
            this._messenger = messenger;
        }
        #endregion

        #region Events

        /// <summary>
        /// Each event is raised with null EventArgs by its matching command. The three navigation
        /// commands raise their event after calling ShowViewModel.
        /// </summary>
        public event EventHandler OnSignOut;
        public event EventHandler OnRenewMembership;
        public event EventHandler OnMyStatements;
        public event EventHandler OnRequestRfid;

        #endregion

        #region Functions

        /// <summary>
        /// Fills the screen twice: once straight away from the cached user, and once after the
        /// server request has finished.
        /// </summary>
        public async Task LoadData()
        {
			AllowRenewMembership = VellelorSettings.Instance.IsPaymentEnabled;

            UpdateUser();

			// The value returned by GetUserAsync is not used here. Only the settings read by the
			// second UpdateUser pass reach the screen.
			await ServiceCaller.CallService(
				async () => { return await AccountService.GetUserAsync(); },
				(error) =>
				{
					// If the user request reports an error, the account screen is closed rather
					// than left showing the cached data.
					Close(this);
				},
				true
			);

            // Reads CurrentUser again now that the request has finished, so the screen matches the
            // settings as they stand after the call.
            UpdateUser();
        }

        /// <summary>
        /// Copies every profile field from the cached user through the property setters, so each
        /// one raises its own change notification along with any derived ones.
        /// </summary>
        private void UpdateUser()
        {
            UserModel user = VellelorSettings.Instance.CurrentUser;
            // With no cached user, no field is changed, but ScreenNeedsUpdate is still set below.
            if (user != null)
            {
                FirstName = user.FirstName;
                LastName = user.LastName;
                Email = user.Email;
                Phone = user.Phone;
                CheckoutId = user.CheckoutId;
                CardType = user.CardType;
                CardLastFour = user.CardLastFour;
                Subscription = user.SubscriptionName;
                SubscriptionStatus = user.SubscriptionStatus;
                IsAutoRenew = user.IsAutoRenew;

                // When the expiration date is null, the earlier message is kept rather than
                // cleared. The date is converted to local time and printed in the short date
                // pattern of the current culture.
                if (user.MembershipExpirationDate != null)
                    MembershipExpirationMessage = string.Format(
                        "{0} {1}",
                        AppResources.GetLocalizedString("MembershipEnds"),
                        user.MembershipExpirationDate?.ToLocalTime().Date.ToString("d"));
            }

            // Raised even when no user was cached.
            ScreenNeedsUpdate = true;
        }

        #endregion

        #region Properties

        public bool ScreenNeedsUpdate
        {
            get
            {
                return _screenNeedsUpdate;
            }
            set
            {
                _screenNeedsUpdate = value;
                RaisePropertyChanged(() => ScreenNeedsUpdate);
            }
        }

        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                _firstName = value;

                RaisePropertyChanged(() => FirstName);
                // FullName has no field of its own, so its notification is raised here and in
                // LastName.
                RaisePropertyChanged(() => FullName);
            }
        }

        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                _lastName = value;

                RaisePropertyChanged(() => LastName);
                RaisePropertyChanged(() => FullName);
            }
        }

        public string FullName
        {
            get
            {
                // Null parts format as empty strings. For example, "Ana" with a null last name
                // gives "Ana " and two nulls give a single space.
                return String.Format("{0} {1}", FirstName, LastName);
            }
        }

        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;

                RaisePropertyChanged(() => Email);
            }
        }

        public string Phone
        {
            get
            {
                return _phone;
            }
            set
            {
                _phone = value;

                RaisePropertyChanged(() => Phone);
                RaisePropertyChanged(() => FormattedPhone);
            }
        }

        public string FormattedPhone
        {
            get
            {
                // Removes every non-digit, then groups the digits as 3, 3 and 4. For example,
                // "555.123.4567" becomes "5551234567" and then "(555)-123-4567". An empty or null
                // phone gives an empty string, because the pattern needs at least one digit to
                // match.
                return Regex.Replace(Regex.Replace(Phone ?? string.Empty, "[^\\d]", string.Empty), "(\\d{1,3})(\\d{0,3})(\\d{0,4})", "($1)-$2-$3");
            }
        }

        public string CheckoutId
        {
            get
            {
                return _checkoutId;
            }
            set
            {
                _checkoutId = value;

                RaisePropertyChanged(() => CheckoutId);
            }
        }

        public short? CardType
        {
            get
            {
                return _cardType;
            }
            set
            {
                _cardType = value;

                RaisePropertyChanged(() => CardType);
                RaisePropertyChanged(() => CardTypeName);
            }
        }

        /// <summary>
        /// Turns the stored card code into a display name. A null code, or a value other than 0 to
        /// 3, gives an empty string.
        /// </summary>
        public string CardTypeName
        {
            get
            {
                var value = string.Empty;
                if (_cardType.HasValue)
                {
                    switch (_cardType.Value)
                    {
                        case CardTypeVisa:
                            value = CardTypeNameVisa;
                            break;
                        case CardTypeMasterCard:
                            value = CardTypeNameMasterCard;
                            break;
                        case CardTypeAmericanExpress:
                            value = CardTypeNameAmericanExpress;
                            break;
                        case CardTypeDiscover:
                            value = CardTypeNameDiscover;
                            break;
                    }
                }
                return value;
            }
        }

        public string CardLastFour
        {
            get
            {
                return _cardLastFour;
            }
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
                // For example, "1234" is shown as "(****1234)". A null or empty value gives an
                // empty string, not a bare mask.
                return !string.IsNullOrEmpty(_cardLastFour) ? string.Format("(****{0})", _cardLastFour) : string.Empty;
            }
        }

        public string Subscription
        {
            get
            {
                return _subscription;
            }
            set
            {
                _subscription = value;

                RaisePropertyChanged(() => Subscription);
            }
        }

        public string SubscriptionStatus
        {
            get
            {
                return _subscriptionStatus;
            }
            set
            {
                _subscriptionStatus = value;

                RaisePropertyChanged(() => SubscriptionStatus);
            }
        }

        public bool IsAutoRenew
        {
            get
            {
                return _isAutoRenew;
            }
            set
            {
                _isAutoRenew = value;

                RaisePropertyChanged(() => IsAutoRenew);
                RaisePropertyChanged(() => AutoRenewString);
            }
        }

        public string MembershipExpirationMessage
        {
            get
            {
                return _membershipExpirationMessage;
            }
            set
            {
                _membershipExpirationMessage = value;

                RaisePropertyChanged(() => MembershipExpirationMessage);
            }
        }

        #region Calculated Properties

        public string AutoRenewString
        {
            get
            {
                // Recomputed on each read. The IsAutoRenew setter raises the notification for this
                // property.
                return IsAutoRenew ? AppResources.GetLocalizedString("AutoRenewOn") : AppResources.GetLocalizedString("AutoRenewOff");
            }
        }

        /// <summary>
        /// Reads the setting live each time, and no change notification is ever raised for it.
        /// </summary>
        public bool IsPaymentEnabled
        {
            get
            {
				return VellelorSettings.Instance.IsPaymentEnabled;
            }
        }

        public bool IsRiding
        {
            get
            {
                return _isRiding;
            }
            set
            {
                _isRiding = value;

                RaisePropertyChanged(() => IsRiding);
            }
        }

        public string RideStartTimeMessage
        {
            get
            {
                return _rideStartTimeMessage;
            }

            set
            {
                _rideStartTimeMessage = value;

                RaisePropertyChanged(() => RideStartTimeMessage);
            }
        }

        public bool AllowRenewMembership
        {
            get
            {
                return _allowRenewMembership;
            }
            set
            {
                _allowRenewMembership = value;

                RaisePropertyChanged(() => AllowRenewMembership);
            }
        }

        #endregion

        /// <summary>
        /// Works out whether a trip is open and builds the message with the trip start time.
        /// </summary>
        private async Task UpdateIsRiding()
        {
            // With the UI-test fake checkout switched on, the server is skipped and the current
            // time is shown as the start time.
            if (VellelorAppContext.Instance.UiTestSettings.IsFakeCheckoutEnabled)
            {
                this.IsRiding = true;
                this.RideStartTimeMessage = string.Format(AppResources.GetLocalizedString("BikeCheckedOutWithTime"), System.DateTime.Now.ToString("h:mm tt"));
                return;
            }

            if (VellelorSettings.Instance.IsUserLoggedIn)
            {
                // Shows the cached status right away. A missing status, or HasOpenTrip not equal
                // to true, counts as not riding.
                this.IsRiding = (VellelorSettings.Instance.UserStatus != null) && (VellelorSettings.Instance.UserStatus.HasOpenTrip == true);
                this.RideStartTimeMessage = (VellelorSettings.Instance.UserStatus?.TripStart != null) ?
                    string.Format(AppResources.GetLocalizedString("BikeCheckedOutWithTime"), VellelorSettings.Instance.UserStatus?.TripStart?.ToLocalTime().ToString("h:mm tt")) :
                    AppResources.GetLocalizedString("BikeCheckedOutWithoutTime");

                // The error callback is null, so a failed request only leaves the cached values on
                // screen.
                UserStatus taskReturn = await ServiceCaller.CallService(async () => { return await AccountService.GetUserStatus(); }, null, true);

                if (taskReturn != null)
                {
                    this.IsRiding = taskReturn.HasOpenTrip;
                    this.RideStartTimeMessage = (taskReturn.TripStart != null) ?
                        string.Format(AppResources.GetLocalizedString("BikeCheckedOutWithTime"), taskReturn.TripStart?.ToLocalTime().ToString("h:mm tt")) :
                        AppResources.GetLocalizedString("BikeCheckedOutWithoutTime");

                    // Stores the fresh status, so the next cached read shows it.
                    VellelorSettings.Instance.UserStatus = taskReturn;
                }
            }
            else
            {
                // When the user is logged out, only IsRiding is reset and the previous start-time
                // message is kept.
                this.IsRiding = false;
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // Not awaited, so OnResume returns before the status request finishes.
            UpdateIsRiding();

            // Each notification starts another UpdateIsRiding pass, and that task is not awaited
            // either.
            this._notificationReceivedToken = this._messenger.Subscribe<NotificationReceivedMessage>(message => this.UpdateIsRiding());
        }

        /// <summary>
        /// Removes the subscription made in OnResume, using the token saved there.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();

            this._messenger.Unsubscribe<NotificationReceivedMessage>(this._notificationReceivedToken);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each read of a command property builds a new MvxCommand instance.
        /// </summary>
        public IMvxCommand SignOutCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    OnSignOut?.Invoke(this, null);
                });
            }
        }

        public IMvxCommand RenewMembershipCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Password verification comes first, and the landing value sends the user on
                    // to the membership plan afterwards.
                    ShowViewModel<VerifyPasswordViewModel>(new VerifyPasswordMessage() { VerifiedLanding = VerifiedLanding.MembershipPlan });

                    OnRenewMembership?.Invoke(this, null);
                });
            }
        }

        public IMvxCommand MyStatementsCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    ShowViewModel<UserStatementsViewModel>();

                    OnMyStatements?.Invoke(this, null);
                });
            }
        }

        public IMvxCommand RequestRfidCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    ShowViewModel<RequestRfidViewModel>();

                    OnRequestRfid?.Invoke(this, null);
                });
            }
        }

        #endregion
    }
}
