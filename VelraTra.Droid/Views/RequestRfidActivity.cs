/*
 * Shows the RFID request form: a default toolbar, a US state spinner, and a submit button backed
 * by RequestRfidViewModel. The spinner writes the chosen state straight to the view model, while
 * SubmitCommand and ErrorMessage arrive through an MvvmCross binding set. The declared parent,
 * AccountDetailActivity, is where the toolbar back button returns.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.ExtensionMethods;
using MvvmCross.Core.ViewModels;
using VelraTra.Droid.Views.Base;
using VelraTra.Models;
using VelraTra.ViewModels.Profile;
using Android.Content.PM;

namespace VelraTra.Droid.Views
{
    [Activity(Label = "RequestRfidActivity", ScreenOrientation = ScreenOrientation.Portrait, ParentActivity = typeof(AccountDetailActivity))]
    public class RequestRfidActivity : BaseActivity<RequestRfidViewModel>
    {
        private string _errorMessage;

        public IMvxCommand SubmitCommand { get; set; }

        /// <summary>
        /// Blank values are dropped without replacing the stored message. Each non-blank value is
        /// stored and shown in an error dialog, even when it repeats.
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    ShowError(_errorMessage = value);
                }
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.request_rfid);
            SetDefaultToolbarLayout(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar), Resource.String.request_rfid);

            var usStateAdapter = new USStateSpinnerAdapter(this);
            var spinner = FindViewById<Spinner>(Resource.Id.state);
            spinner.Adapter = usStateAdapter;
            // A null adapter item gives a null State through the null-conditional.
            spinner.ItemSelected += (s, e) => ViewModel.State = usStateAdapter.GetItem(e.Position)?.ToString();

            // While SubmitCommand is null, the null-conditional skips Execute and CreateMask is
            // never called; otherwise a new mask goes along as the command parameter.
            FindViewById<Button>(Resource.Id.submit).Click += (s, e) => SubmitCommand?.Execute(CreateMask());

            var set = this.CreateBindingSet<RequestRfidActivity, RequestRfidViewModel>();
            set.Bind(this).For(a => a.SubmitCommand).To(vm => vm.SubmitCommand);
            set.Bind(this).For(a => a.ErrorMessage).To(vm => vm.ErrorMessage);

            // The bindings take effect only once Apply runs.
            set.Apply();
        }
    }
}
