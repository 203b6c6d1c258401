/*
 * Shows the reset-password screen and reports its outcome in alert dialogs. OnCreate sets the
 * layout and toolbar, then binds CloseCommand and Feedback to ForgotPasswordViewModel. From then
 * on, each non-null Feedback the view model pushes opens a dialog through CreatePrompt. Pressing
 * OK on a non-error dialog runs the bound CloseCommand, while the toolbar close icon finishes the
 * activity without it.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Graphics.Drawables;
using Android.Support.V4.Content.Res;
using Android.Support.V7.App;
using VelraTra.Droid.Views.Base;
using Android.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using VelraTra.Profile;
using Pop;
using Android.Content;

namespace VelraTra.Droid.Views {
    [Activity(Label = "ForgotPasswordActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ForgotPasswordActivity : BaseActivity {
        /// <summary>
        /// Filled by the binding in OnCreate and null until then, which the null-conditional call
        /// in CreatePrompt tolerates.
        /// </summary>
        public IMvxCommand CloseCommand { get; set; }
        private Feedback _feedback;
        public Feedback Feedback {
            get { return _feedback; }
            // Setting null only clears the field; any other value opens a new dialog, so two
            // assignments in a row give two dialogs.
            set {
                _feedback = value;
                if (_feedback != null) {
                    CreatePrompt(_feedback.Title, _feedback.Message);
                }
            }
        }

        private void CreatePrompt(string title, string message) {
            var builder = new Android.App.AlertDialog.Builder(this);
            builder.SetTitle(title);
            builder.SetMessage(message);
            builder.SetPositiveButton(Resource.String.ok, (o, e) => {
                // The field is read when OK is pressed, not when the dialog was built; error
                // feedback only dismisses the dialog and keeps the screen open.
                if (!_feedback.IsError) {
                    CloseCommand?.Execute();
                }
            });
            builder.Show();
        }

        protected override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ResetPassword);
            // Window.SetStatusBarColor exists from API 21; on those versions the window colors the
            // status bar itself and the ToolbarSpace view is hidden.
            if ((int)Build.VERSION.SdkInt >= 21) {
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(Android.Graphics.Color.Argb(255, 32, 55, 79));
                FindViewById<View>(Resource.Id.ToolbarSpace).Visibility = ViewStates.Gone;
            }
            var toolbar = FindViewById<Toolbar>(Resource.Id.Toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetTitle(Resource.String.TitleResetPassword);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            // Replaces the default up arrow with a close icon tinted white; pressing it still
            // arrives as Android.Resource.Id.Home in OnOptionsItemSelected.
            var upArrow = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.ic_close_white, null);
            upArrow.SetColorFilter(Android.Graphics.Color.White, Android.Graphics.PorterDuff.Mode.SrcAtop);
            SupportActionBar.SetHomeAsUpIndicator(upArrow);

            this.CreateBinding().For(a => a.CloseCommand).To<ForgotPasswordViewModel>(vm => vm.CloseCommand).Apply();
            this.CreateBinding().For(a => a.Feedback).To<ForgotPasswordViewModel>(vm => vm.Feedback).Apply();
        }

        public override bool OnOptionsItemSelected(IMenuItem item) {
            var id = item.ItemId;
            if (id == Android.Resource.Id.Home) {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
