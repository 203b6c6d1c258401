/*
 * Inflates the account settings layout with MvvmCross bindings and has no other logic.
 */
using Android.App;
using Android.OS;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Views;

namespace VelraTra.Droid.Views.Fragments
{
    public class AccountSettingsFragment : MvxFragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // A null root leaves attaching the view to the fragment host.
            var view = this.BindingInflate(Resource.Layout.account_settings, null);
            return view;
        }
    }
}
