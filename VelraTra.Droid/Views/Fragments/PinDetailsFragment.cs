/*
 * Base panel for map pin details, whose public properties are set by MvvmCross bindings, possibly
 * before the subclass has inflated its views. Each view-backed setter writes to the view when it
 * exists and otherwise buffers into a field. ResetActions reconciles the checkout and navigate
 * fabs, the distance text and the message wrapper with Action, SubAction and the two messages.
 * CheckoutError and ShouldShowCheckoutBikePrompt act as triggers that open dialogs when set, and
 * ActionClick maps a tap on the action message to a command.
 */
using Android.App;
using Android.OS;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Core.ViewModels;
using Android.Views;
using Android.Support.Design.Widget;
using Android.Widget;
using Android.Graphics;
using Android.Support.V4.Content;
using VelraTra.Droid.Classes;
using VelraTra.Classes;
using VelraTra.Dependencies;
using Android.Content;
using Mvx = MvvmCross.Platform.Mvx;

namespace VelraTra.Droid.Views.Fragments
{
    public abstract class PinDetailsFragment : MvxFragment
    {
        public IMvxCommand GetMembershipRegistrationCommand { get; set; }
        public IMvxCommand GetMembershipRenewalCommand { get; set; }
        public IMvxCommand ProfileSelectedCommand { get; set; }
        public IMvxCommand BikeCheckoutCancelledCommand { get; set; }
        public IMvxCommand NavigateSelectedCommand { get; set; }

        protected TextView _nameTv;
        /// <summary>
        /// -1 marks that no distance has been set; subclasses check for a positive value before
        /// showing it.
        /// </summary>
        protected double _distance = -1;
        protected TextView _distanceTv;
        protected TextView _messageTv;
        protected TextView _actionMessageTv;
        protected FloatingActionButton _checkoutFab;
        protected FloatingActionButton _navigateFab;
        protected LinearLayout _messageWrapper;

        private PinDetailAction _action;
        private PinDetailAction _subAction;
        private BikeCheckoutError _checkoutError;
        private bool _shouldShowCheckoutBikePrompt;

        protected string _name;
        protected string _message;
        protected string _actionMessage;

        public PinDetailAction Action
        {
            get { return _action; }
            set
            {
                _action = value;
                ResetActions();
            }
        }

        public PinDetailAction SubAction
        {
            get { return _subAction; }
            set
            {
                _subAction = value;
                ResetActions();
            }
        }

        /// <summary>
        /// Null views are skipped, so it can run before OnCreateView. CheckoutBike in either Action
        /// or SubAction takes priority over the distance and puts the checkout label in its slot.
        /// </summary>
        protected void ResetActions()
        {
            if (_checkoutFab != null)
            {
                if (Action == PinDetailAction.CheckoutBike || SubAction == PinDetailAction.CheckoutBike)
                {
                    _checkoutFab.Show();
                    // Forces Visible when the view is still Gone after Show.
                    if (_checkoutFab.Visibility == ViewStates.Gone)
                    {
                        _checkoutFab.Visibility = ViewStates.Visible;
                    }

                    if (_distanceTv != null)
                    {
                        _distanceTv.Text = GetCheckoutBikeFabLabel();
                    }
                }
                else
                {
                    _checkoutFab.Hide();

                    if (_distanceTv != null)
                    {
                        // For example, 1.5 gives "1.5 mi"; the unit here is fixed text, whereas
                        // the Distance setter reads it from resources.
                        var distanceString = _distance.ToString("0.##");
                        if (string.IsNullOrWhiteSpace(distanceString)) { distanceString = "0.0"; }
                        _distanceTv.Text = $"{distanceString} mi";
                    }
                }
            }

            if (_navigateFab != null)
            {
                if (Action == PinDetailAction.Navigate || SubAction == PinDetailAction.Navigate)
                {
                    _navigateFab.Show();
                    if (_navigateFab.Visibility == ViewStates.Gone)
                    {
                        _navigateFab.Visibility = ViewStates.Visible;
                    }
                }
                else
                {
                    _navigateFab.Hide();
                }
            }

            if (_messageWrapper != null)
            {
                // Shown when either text is non-blank, whatever the Action.
                if (string.IsNullOrWhiteSpace(Message) && string.IsNullOrWhiteSpace(ActionMessage))
                {
                    _messageWrapper.Visibility = ViewStates.Gone;
                }
                else
                {
                    _messageWrapper.Visibility = ViewStates.Visible;
                }
            }
        }

        public IMvxCommand AttemptBikeCheckoutCommand { get; set; }
        /// <summary>
        /// Setting null clears the error without a dialog. A retryable error reopens the checkout
        /// prompt, and any other error opens a dialog whose OK leads to the account screen.
        /// </summary>
        public BikeCheckoutError CheckoutError
        {
            get { return _checkoutError; }
            set
            {
                _checkoutError = value;
                if (_checkoutError != null)
                {
                    if (_checkoutError.IsTryAgain)
                    {
                        CreateBikeCheckoutAlert(_checkoutError.Error);
                    }
                    else
                    {
                        CreateErrorAlert(_checkoutError.Error);
                    }
                }
            }
        }
        /// <summary>
        /// Works as a one-shot trigger: true opens the prompt and resets the flag to false, so the
        /// next true opens it again.
        /// </summary>
        public bool ShouldShowCheckoutBikePrompt
        {
            get { return _shouldShowCheckoutBikePrompt; }
            set
            {
                _shouldShowCheckoutBikePrompt = value;
                if (_shouldShowCheckoutBikePrompt)
                {
                    CreateBikeCheckoutAlert();
                    _shouldShowCheckoutBikePrompt = false;
                }
            }
        }
        /// <summary>
        /// Resolves the prompter from the MvvmCross container on every call. With dash bikes
        /// enabled it asks the user to check parking, with an empty message and a proceed button;
        /// otherwise it shows the failure title and message with try again. The attempt and
        /// cancelled commands are handed to the prompter.
        /// </summary>
        protected void CreateBikeCheckoutAlert(string error = null)
        {
            Mvx.Resolve<ICheckoutPrompterDependency>().Prompt(Resources.GetString(VellelorSettings.Instance.AreDashBikesEnabled ? Resource.String.bike_checkout_check_parking : Resource.String.bike_checkout_failed), VellelorSettings.Instance.AreDashBikesEnabled ? string.Empty : Resources.GetString(Resource.String.bike_checkout_failed), Resources.GetString(VellelorSettings.Instance.AreDashBikesEnabled ? Resource.String.bike_checkout_proceed : Resource.String.try_again), AttemptBikeCheckoutCommand, BikeCheckoutCancelledCommand, null);
        }
        /// <summary>
        /// OK opens AccountDetailActivity; the window's soft input mode is set before Show.
        /// </summary>
        protected void CreateErrorAlert(string error)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetTitle(Resource.String.bike_checkout_failed);
            builder.SetMessage(error);
            builder.SetPositiveButton(Resource.String.ok, (o, e) =>
            {
                Intent intent = new Intent(Activity, typeof(AccountDetailActivity));
                Activity.StartActivity(intent);
            });
            AlertDialog dialog = builder.Create();
            dialog.Window.SetSoftInputMode(SoftInput.StateVisible);
            dialog.Show();
        }

        /// <summary>
        /// Actions without a case here, such as CheckoutBike or Navigate, do nothing on tap, and a
        /// missing command is skipped.
        /// </summary>
        protected void ActionClick(object sender, System.EventArgs e)
        {
            if (Action == PinDetailAction.QRCode)
            {
                ProfileSelectedCommand?.Execute();
            }
            else if (Action == PinDetailAction.RegisterMembership)
            {
                GetMembershipRegistrationCommand?.Execute();
            }
            else if (Action == PinDetailAction.RenewMembership)
            {
                GetMembershipRenewalCommand?.Execute();
            }
            else if (Action == PinDetailAction.Locate)
            {
                LocationHelper.Instance.ShowEnableLocationServicesPrompt(Activity, null, null);
            }
        }

        /// <summary>
        /// After this the text-view fields are null, so Name, Message and ActionMessage fall back
        /// to their buffered fields.
        /// </summary>
        public override void OnDestroy()
        {
            _actionMessageTv = null;
            _distanceTv = null;
            _messageTv = null;
            _nameTv = null;
            base.OnDestroy();
        }

        /// <summary>
        /// Before the view exists, the value goes to _name, and a subclass has to copy it into the
        /// label itself.
        /// </summary>
        public string Name
        {
            get
            {
                if (_nameTv == null) { return _name; }
                return _nameTv.Text;
            }
            set
            {
                if (_nameTv == null)
                {
                    _name = value;
                }
                else
                {
                    _nameTv.Text = value;
                }
            }
        }

        public double Distance
        {
            get
            {
                return 0; //this is write-only
            }
            // Always stores the value for ResetActions, but the text changes only when the view
            // exists. With checkout active the slot shows the checkout label and 0 clears it;
            // otherwise 3.456, for example, shows as "3.46" plus the miles string.
            set
            {
                _distance = value;

                if (_distanceTv == null)
                {
                    return;
                }

                if (Action == PinDetailAction.CheckoutBike || SubAction == PinDetailAction.CheckoutBike)
                {
                    _distanceTv.Text = GetCheckoutBikeFabLabel();
                }
                else
                {
                    if (value == 0)
                    {
                        _distanceTv.Text = string.Empty;
                    }
                    else
                    {
                        var distanceString = value.ToString("0.##");
                        if (string.IsNullOrWhiteSpace(distanceString)) { distanceString = "0.0"; }
                        _distanceTv.Text = $"{distanceString} {Activity.Resources.GetString(Resource.String.miles)}";
                    }
                }
            }
        }

        /// <summary>
        /// The setter touches the views only when both the text and its wrapper exist. The text is
        /// then written even when hidden, and ResetActions runs afterwards, so the final wrapper
        /// visibility follows Message and ActionMessage alone.
        /// </summary>
        public string Message
        {
            get
            {
                if (_messageTv == null) { return _message; }
                return _messageTv.Text;
            }
            set
            {
                _message = value;
                if (_messageTv != null && _messageWrapper != null)
                {
                    if (!string.IsNullOrWhiteSpace(_message) && Action != PinDetailAction.CheckoutBike)
                    {
                        _messageTv.Text = _message;
                        _messageWrapper.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        _messageWrapper.Visibility = ViewStates.Gone;
                    }
                    _messageTv.Text = value;

                    ResetActions();
                }
            }
        }

        /// <summary>
        /// Unlike Message, this runs ResetActions on every set, which only has an effect once the
        /// views exist.
        /// </summary>
        public string ActionMessage
        {
            get
            {
                if (_actionMessageTv == null) { return _actionMessage; }
                return _actionMessageTv.Text;
            }
            set
            {
                if (_actionMessageTv == null)
                {
                    _actionMessage = value;
                }
                else
                {
                    _actionMessageTv.Text = value;
                }
                ResetActions();
            }
        }

        /// <summary>
        /// Text shown in the distance slot while checkout is active; subclasses may override it.
        /// </summary>
        protected virtual string GetCheckoutBikeFabLabel()
        {
            return Context.Resources.GetString(Resource.String.checkout_bike);
        }
    }
}
