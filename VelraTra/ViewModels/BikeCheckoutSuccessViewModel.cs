/*
 * Shows the result screen after a bike checkout and offers checking out another. The constructor
 * fills the fixed lock and fee texts, choosing the lock text by whether dash bikes are enabled.
 * Init then fills the dock and more-bikes texts from the navigation bundle. The command closes
 * this screen and publishes a FinishBikeCheckoutMessage carrying the user's choice, leaving the
 * next step to subscribers.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using VelraTra.Classes;
using VelraTra.Classes.Messages;

namespace VelraTra.ViewModels
{
    public class BikeCheckoutSuccessViewModel : BaseViewModel
    {        
        IMvxMessenger _messenger;

        string _lockWillCloseText;
        public string LockWillCloseText
        {
            get { return _lockWillCloseText; }
            set
            {
                _lockWillCloseText = value;
                RaisePropertyChanged(() => LockWillCloseText);
            }
        }

        string _dockNumberText;
        public string DockNumberText
        {
            get { return _dockNumberText; }
            set
            {
                _dockNumberText = value;
                RaisePropertyChanged(() => DockNumberText);
            }
        }

        string _reminderText;
        public string ReminderText
        {
            get { return _reminderText; }
            set
            {
                _reminderText = value;
            }
        }

        bool _canCheckoutMoreBikes;
        public bool CanCheckoutMoreBikes
        {
            get { return _canCheckoutMoreBikes; }
            set
            {
                _canCheckoutMoreBikes = value;
                RaisePropertyChanged(() => CanCheckoutMoreBikes);
            }
        }

        string _moreBikesText;
        public string MoreBikesText
        {
            get { return _moreBikesText; }
            set
            {
                _moreBikesText = value;
                RaisePropertyChanged(() => MoreBikesText);
            }
        }

        public IMvxCommand CheckoutAnotherBikeCommand
        {
            get
            {
                // Closes before publishing. The bool parameter is passed through unchanged as the
                // message's choice of another checkout.
                return new MvxCommand<bool>((bool another) =>
                {
                    Close(this);

                    _messenger.Publish(new FinishBikeCheckoutMessage(this, another));
                });
            }
        }

        public void Init(BikeCheckoutSuccessBundle bundle)
        {
            // With dash bikes enabled the dock line is left empty; otherwise the dock number is
            // formatted into the localized sentence.
            DockNumberText = VellelorSettings.Instance.AreDashBikesEnabled ? string.Empty :
                             string.Format(AppResources.GetLocalizedString("YourBikeIsAtDockNumber_"), bundle.DockNumber);
            // More checkouts are offered only when at least one remains and payment is enabled.
            // For example, 2 remaining with payment off gives false.
            CanCheckoutMoreBikes = bundle.CheckoutsRemaining > 0;

            if (!VellelorSettings.Instance.IsPaymentEnabled)
            {
                CanCheckoutMoreBikes = false;
            }

            if (CanCheckoutMoreBikes)
            {
                // Exactly 1 remaining picks the singular word and any other count the plural. The
                // format receives count, word and next price in that order, e.g. 3, the plural
                // word, then the price.
                var whichBikes = bundle.CheckoutsRemaining == 1? AppResources.GetLocalizedString("Bike") : AppResources.GetLocalizedString("Bikes");
                MoreBikesText = string.Format(AppResources.GetLocalizedString("WantToCheckoutMoreBikes"), bundle.CheckoutsRemaining, whichBikes, bundle.NextCheckoutPrice);
            }
            else
            {
                MoreBikesText = string.Empty;
            }
        }


        public BikeCheckoutSuccessViewModel(IMvxMessenger messenger)
        {
            _messenger = messenger;

            LockWillCloseText = AppResources.GetLocalizedString(VellelorSettings.Instance.AreDashBikesEnabled ? "LockWillCloseAfter10" : "LockWillCloseAfter30");
            ReminderText = AppResources.GetLocalizedString("FeesApplyAfter30Min");

        }
    }
}
