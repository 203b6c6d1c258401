/*
 * Lets a user create an account or edit a profile: it finds the form's text fields, binds them to
 * CreateAccountViewModel, and shows the view model's per-field validation messages on those
 * fields. When OnCreate runs, the views are looked up first, then the binding set is applied, so
 * each bound error setter can write to a field that already exists. After binding, focus goes to
 * the first empty field in a fixed order, and a cancel-prompt button is added to the toolbar.
 * Toolbar Home finishes the activity.
 */
using Android.App;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using VelraTra.ViewModels.Profile;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Binding.BindingContext;
using VelraTra.Droid.Views.Base;
using VelraTra.Core.Helpers;
using MvvmCross.Platform.Droid.Platform;
using Android.Views.InputMethods;
using Android.Graphics;
using VelraTra.Droid.Classes;
using Android.Content;
using Android.Content.PM;
using System;
using Android.OS;
using Android.Widget;
using Android.Graphics.Drawables;
using VelraTra.Core.Resources;

namespace VelraTra.Droid.Views
{
    [Activity(Label = "CreateAccountActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CreateAccountActivity : BaseActivity
    {
        /// <summary>
        /// These field references are filled in OnCreate and used by the error setters below, so
        /// they are null until OnCreate has run.
        /// </summary>
        private EditText _firstNameEditText;
        private EditText _lastNameEditText;
        private EditText _phoneEditText;
        private EditText _passwordEditText;
        private EditText _emailEditText;
        private EditText _stripeNumberEditText;
        private EditText _stripeExpirationEditText;
        private EditText _stripeCvcEditText;
        private EditText _zipEditText;
        private EditText _dashPinCodeEditText;
        /// <summary>
        /// Shows or hides the soft keyboard in SetFocus and CheckAndClearFocus, and is fetched in
        /// OnCreate before focus is set.
        /// </summary>
        private InputMethodManager _inputMethodManager;

        /// <summary>
        /// Backing values for the bound error properties, kept so the getters return exactly what
        /// the view model last set, including blank strings.
        /// </summary>
        private string _firstNameError;
        private string _lastNameError;
        private string _phoneError;
        private string _passwordError;
        private string _emailError;
        private bool _isEmailAvailable;
        private string _creditCardNumberError;
        private string _creditExpirationError;
        private string _cvcError;
        private string _zipError;
        private string _dashPinCodeError;

        public string FirstNameError
        {
            get => _firstNameError;
            set
            {
                _firstNameError = value;
                // A null or whitespace message sets Error to null, which removes the error icon
                // instead of showing an empty popup.
                _firstNameEditText.Error = string.IsNullOrWhiteSpace(value) ? null : value;
            }
        }

        public string LastNameError
        {
            get => _lastNameError;
            set
            {
                _lastNameError = value;
                _lastNameEditText.Error = string.IsNullOrWhiteSpace(value) ? null : value;
            }
        }

        public string PhoneError
        {
            get => _phoneError;
            set
            {
                _phoneError = value;
                _phoneEditText.Error = string.IsNullOrWhiteSpace(value) ? null : value;
            }
        }

        public string PasswordError
        {
            get => _passwordError;
            set
            {
                _passwordError = value;
                _passwordEditText.Error = string.IsNullOrWhiteSpace(value) ? null : value;
            }
        }

        public string EmailError
        {
            get => _emailError;
            set
            {
                _emailError = value;
                _emailEditText.Error = string.IsNullOrWhiteSpace(value) ? null : value;
            }
        }

        /// <summary>
        /// Receives the view model's email availability result and shows it on the email field, as
        /// a failure message or as a success mark.
        /// </summary>
        public bool IsEmailAvailable
        {
            get => _isEmailAvailable;
            set
            {
                _isEmailAvailable = value;

                // An empty email field shows nothing, and any error it already has is left in
                // place; the value is still stored above.
                if (string.IsNullOrWhiteSpace(_emailEditText.Text))
                    return;

                if (!value)
                {
                    // Show error message
                    _emailEditText.Error = Application.Context.Resources.GetString(Resource.String.inactiveAccountError);
                    // Unavailable stops here, so the success icon below is only shown for true.
                    return;
                }

                // Show success message
                var icon = Android.Support.V4.Content.ContextCompat.GetDrawable(Application.Context, Resource.Drawable.icon_check_circle_16dp_positive);
                // SetError with a drawable does not size the icon itself, so the bounds are set to
                // the icon's own size first.
                icon.SetBounds(0, 0, icon.IntrinsicWidth, icon.IntrinsicHeight);
                // Uses the same Error slot as EmailError, so whichever of the two bound properties
                // updates last decides what the email field shows.
                _emailEditText.SetError("Available", icon);
            }
        }

        public string CreditCardNumberError 
        {
            get => _creditCardNumberError;
            set
            {
                _creditCardNumberError = value;
                _stripeNumberEditText.Error = string.IsNullOrWhiteSpace(value) ? null : value;
            }
        }

        public string CreditExpirationError
        {
            get => _creditExpirationError;
            set
            {
                _creditExpirationError = value;
                _stripeExpirationEditText.Error = string.IsNullOrWhiteSpace(value) ? null : value;
            }
        }

        public string CvcError
        {
            get => _cvcError;
            set
            {
                _cvcError = value;
                _stripeCvcEditText.Error = string.IsNullOrWhiteSpace(value) ? null : value;
            }
        }

        public string ZipError
        {
            get => _zipError;
            set
            {
                _zipError = value;
                _zipEditText.Error = string.IsNullOrWhiteSpace(value) ? null : value;
            }
        }

        public string DashPinCodeError
        {
            get => _dashPinCodeError;
            set
            {
                _dashPinCodeError = value;
                _dashPinCodeEditText.Error = string.IsNullOrWhiteSpace(value) ? null : value;
            }
        }

        /// <summary>
        /// The order matters: the layout must be set before views are found, and the views must be
        /// found before set.Apply(), because applying the binding pushes the current view model
        /// values into the error setters.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_create_account);

            // On API 21 and above the window colours the status bar itself with an opaque fixed
            // colour, so the layout's status_bar_background view is hidden.
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(Color.Argb(255, 32, 55, 79));
                FindViewById<View>(Resource.Id.status_bar_background).Visibility = ViewStates.Gone;
            }

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.create_account_toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetTitle(Resource.String.createAccountTitle);

            _firstNameEditText = FindViewById<EditText>(Resource.Id.createAccountActivity_firstName);
            _lastNameEditText = FindViewById<EditText>(Resource.Id.createAccountActivity_lastName);
            _phoneEditText = FindViewById<EditText>(Resource.Id.createAccountActivity_phone);
            _emailEditText = FindViewById<EditText>(Resource.Id.createAccountActivity_email);
            _passwordEditText = FindViewById<EditText>(Resource.Id.createAccountActivity_password);
            // The password and PIN fields get their own touch listener, which is attached here
            // before binding.
            _passwordEditText.SetOnTouchListener(new OnTouchListener());

            _stripeNumberEditText = FindViewById<EditText>(Resource.Id.createAccountActivity_stripeCardNumber);
            _stripeExpirationEditText = FindViewById<EditText>(Resource.Id.createAccountActivity_stripeCardExpiration);
            _stripeCvcEditText = FindViewById<EditText>(Resource.Id.createAccountActivity_stripeCvc);
            _zipEditText = FindViewById<EditText>(Resource.Id.createAccountActivity_zip);
            _dashPinCodeEditText = FindViewById<EditText>(Resource.Id.createAccountActivity_dashPin);
            _dashPinCodeEditText.SetOnTouchListener(new OnTouchListener());

            _inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);

            // The error properties are bound on the activity itself, and the three card fields
            // have their Text bound to the view model.
            var set = this.CreateBindingSet<CreateAccountActivity, CreateAccountViewModel>();
            set.Bind(this).For(a => a.FirstNameError).To(vm => vm.FirstNameError);
            set.Bind(this).For(a => a.LastNameError).To(vm => vm.LastNameError);
            set.Bind(this).For(a => a.PhoneError).To(vm => vm.PhoneError);
            set.Bind(this).For(a => a.PasswordError).To(vm => vm.PasswordError);
            set.Bind(this).For(a => a.EmailError).To(vm => vm.EmailError);
            set.Bind(this).For(a => a.IsEmailAvailable).To(vm => vm.IsEmailAvailable);
            set.Bind(this).For(a => a.CreditCardNumberError).To(vm => vm.CreditCardNumberError);
            set.Bind(this).For(a => a.CreditExpirationError).To(vm => vm.CreditExpirationError);
            set.Bind(this).For(a => a.CvcError).To(vm => vm.CvcError);
            set.Bind(this).For(a => a.ZipError).To(vm => vm.ZipError);
            set.Bind(this).For(a => a.DashPinCodeError).To(vm => vm.DashPinCodeError);

            set.Bind(_stripeNumberEditText).For(v => v.Text).To(vm => vm.CreditCardNumber);
            set.Bind(_stripeExpirationEditText).For(v => v.Text).To(vm => vm.CreditCardExpiration);
            set.Bind(_stripeCvcEditText).For(v => v.Text).To(vm => vm.Cvc);
            set.Apply();

            // Set focus
            if (_firstNameEditText.Text.Length == 0)
                SetFocus(_firstNameEditText);
            else if (_lastNameEditText.Text.Length == 0)
                SetFocus(_lastNameEditText);
            else if (_phoneEditText.Text.Length == 0)
                SetFocus(_phoneEditText);
            else if (_emailEditText.Text.Length == 0)
                SetFocus(_emailEditText);
            else if (_zipEditText.Text.Length == 0)
                SetFocus(_zipEditText);
            else if (_dashPinCodeEditText.Text.Length == 0)
                SetFocus(_dashPinCodeEditText);
            else if (_stripeNumberEditText.Text.Length == 0)
                SetFocus(_stripeNumberEditText);
            else
                CheckAndClearFocus(_stripeCvcEditText);

            // This is true when the view model is missing or its IsNewRegistration is false, and
            // then the edit-profile cancel strings are used; otherwise the exit-create-account
            // strings are used.
            var isNewRegistration = !((ViewModel as CreateAccountViewModel)?.IsNewRegistration ?? false);
            var resources = Application.Context.Resources;
            var closePromptButton = CreateCancelPromptButton(resources.GetString(isNewRegistration ? Resource.String.editProfileCancelTitle : Resource.String.exitCreateAccountTitle),
                                                             resources.GetString(isNewRegistration ? Resource.String.editProfileCancelWarning : Resource.String.exitCreateAccountWarning));
            // The prompt button is placed at the right end of the toolbar, 75 by 75 pixels with a
            // 20-pixel right margin.
            toolbar.AddView(closePromptButton, new Android.Support.V7.Widget.Toolbar.LayoutParams(75, 75, (int)GravityFlags.Right) { RightMargin = 20 });
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toolbar's Home item closes the activity directly, without showing the cancel
            // prompt.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// The keyboard is only requested when RequestFocus reports that the field actually took
        /// focus.
        /// </summary>
        private void SetFocus(EditText textbox)
        {
            if (textbox.RequestFocus())
                _inputMethodManager.ShowSoftInputFromInputMethod(textbox.WindowToken, 0);
        }

        /// <summary>
        /// Does nothing unless the field currently has focus; otherwise it clears focus and hides
        /// the keyboard for that field's window.
        /// </summary>
        private void CheckAndClearFocus(EditText textbox)
        {
            if (textbox.HasFocus)
            {
                textbox.ClearFocus();
                _inputMethodManager.HideSoftInputFromWindow(textbox.WindowToken, HideSoftInputFlags.None);
            }
        }
    }
}
