/*
 * Shows the details panel for a free bike pin, building on PinDetailsFragment's buffered
 * properties. Values bound before the view exists wait in fields and are copied into the inflated
 * views in OnCreateView; after that, the property setters write straight to the views. Each fab
 * starts shown or hidden according to Action alone. The closing ResetActions call then reconciles
 * the fabs, the distance text and the message visibility with both Action and SubAction.
 */
using VelraTra.Classes;
using VelraTra.Droid.Classes;
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using MvvmCross.Core.ViewModels;

namespace VelraTra.Droid.Views.Fragments
{
    public class FreeBikeDetailsFragment : PinDetailsFragment
    {
        private string _freeBikeDisplayText;
        /// <summary>
        /// Shares _nameTv with Name once the view exists, but before that it buffers into its own
        /// field, which OnCreateView copies into the label.
        /// </summary>
        public string FreeBikeDisplayText
        {
            get
            {
                if (_nameTv == null) { return _freeBikeDisplayText; }
                return _nameTv.Text;
            }
            set
            {
                if (_nameTv == null)
                {
                    _freeBikeDisplayText = value;
                }
                else
                {
                    _nameTv.Text = value;
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                View view = inflater.Inflate(Resource.Layout.free_bike_details, container, false);

                _nameTv = view.FindViewById<TextView>(Resource.Id.name);
                if (!string.IsNullOrWhiteSpace(_freeBikeDisplayText))
                {
                    _nameTv.Text = _freeBikeDisplayText;
                }

                _distanceTv = view.FindViewById<TextView>(Resource.Id.distance);
                // _distance starts at -1, so this is skipped unless a positive distance was set;
                // 2.46 becomes "2.5" plus the miles string here. ResetActions at the end rewrites
                // the text, to the reserve label when checkout is active and otherwise to "2.46
                // mi".
                if (_distance > 0)
                {
                    var distanceString = _distance.ToString("0.#");
                    if (string.IsNullOrWhiteSpace(distanceString)) { distanceString = "0.0"; }
                    _distanceTv.Text = $"{distanceString} {Activity.Resources.GetString(Resource.String.miles)}";
                }

                _messageTv = view.FindViewById<TextView>(Resource.Id.message);
                _actionMessageTv = view.FindViewById<TextView>(Resource.Id.action_message);
                // Taps on the action message go to ActionClick, which picks a command based on
                // Action.
                _actionMessageTv.Click += ActionClick;

                _messageWrapper = view.FindViewById<LinearLayout>(Resource.Id.message_wrapper);
                if (!string.IsNullOrWhiteSpace(_actionMessage))
                {
                    _actionMessageTv.Text = _actionMessage;
                }

                // The message is hidden while checkout is the main action, but ResetActions below
                // then sets the wrapper from Message and ActionMessage alone.
                if (!string.IsNullOrWhiteSpace(Message) && Action != PinDetailAction.CheckoutBike)
                {
                    _messageTv.Text = Message;
                    _messageWrapper.Visibility = ViewStates.Visible;
                }
                else
                {
                    _messageWrapper.Visibility = ViewStates.Gone;
                }
                _checkoutFab = view.FindViewById<FloatingActionButton>(Resource.Id.checkout);
                _checkoutFab.BackgroundTintList = ContextCompat.GetColorStateList(Activity, Resource.Color.lightOrange);
                // Only Action is checked here; a SubAction of CheckoutBike brings the fab back in
                // ResetActions.
                if (Action != PinDetailAction.CheckoutBike)
                {
                    _checkoutFab.Hide();
                }
                // The click re-checks Action and SubAction, so a fab shown because of either opens
                // the prompt.
                _checkoutFab.Click += (s, e) =>
                {
                    if (Action == PinDetailAction.CheckoutBike || SubAction == PinDetailAction.CheckoutBike)
                    {
                        CreateBikeCheckoutAlert();
                    }
                };

                _navigateFab = view.FindViewById<FloatingActionButton>(Resource.Id.navigate);
                _navigateFab.BackgroundTintList = ContextCompat.GetColorStateList(Activity, Resource.Color.lightOrange);
                if (Action != PinDetailAction.Navigate)
                {
                    _navigateFab.Hide();
                }
                _navigateFab.Click += (s, e) =>
                {
                    // Passes Name, which reads the shown label once the view exists.
                    NavigateSelectedCommand?.Execute(Name);
                };

                // Below API 21 the bottom spacer grows by 20dp, converted to pixels with the
                // screen density (at density 2 that is 40 pixels).
                if ((int)Build.VERSION.SdkInt < 21)
                {
                    var bottomPadding = view.FindViewById(Resource.Id.bottom_padding);
                    var padParams = new LinearLayout.LayoutParams(bottomPadding.LayoutParameters);
                    padParams.Height += (int)(20 * Resources.DisplayMetrics.Density);
                    bottomPadding.LayoutParameters = padParams;
                }

                // Must run after every view is found, because it skips any view that is still
                // null.
                ResetActions();

                return view;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Puts the reserve text in the distance slot instead of the default checkout label.
        /// </summary>
        protected override string GetCheckoutBikeFabLabel()
        {
            return Context.Resources.GetString(Resource.String.reserve_bike);
        }
    }
}
