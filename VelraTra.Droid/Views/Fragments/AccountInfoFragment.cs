/*
 * Inflates the bound account info layout, hides the payment card section when dash bikes are
 * enabled in VellelorSettings, and shows it otherwise.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Views;
using VelraTra.Classes;

namespace VelraTra.Droid.Views.Fragments
{
    public class AccountInfoFragment : MvxFragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // BindingInflate wires the layout's bindings to this fragment's binding context; no
            // root is given, so the view is not attached here.
            var view = this.BindingInflate(Resource.Layout.account_info, null);

            view.FindViewById<LinearLayout>(Resource.Id.paymentCardInfo).Visibility = VellelorSettings.Instance.AreDashBikesEnabled ? ViewStates.Gone : ViewStates.Visible;
            
            return view;
        }
    }
}
