/*
 * Backs the login screen, exposing Email and Password for binding. Its commands close the screen,
 * finish a login, or open the account-creation and forgot-password screens. A LoggedInMessage from
 * the messenger only sets a flag, and the screen closes itself on its next OnResume. This way a
 * login finished on another screen removes this one once it is back in front.
 */
using System;
using VelraTra.Classes;
using VelraTra.Classes.Messages;
using VelraTra.Profile;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using VelraTra.Classes.Utility;

namespace VelraTra.ViewModels.Profile
{
	public class LoginViewModel : BaseViewModel
    {
        private bool _isMarkedForDeletion;
        private string _email;
        private string _password;
        /// <summary>
        /// Kept in a field so the messenger subscription stays alive as long as this view model.
        /// </summary>
        private MvxSubscriptionToken _token;
        private readonly IMvxMessenger _messenger;

        public LoginViewModel(IMvxMessenger messenger)
        {
            _messenger = messenger;
            _token = messenger.Subscribe<LoggedInMessage>(locationMessage =>
            {
                _isMarkedForDeletion = true;
            });

            Title = "Login";
        }

        public override void OnResume()
        {
            if (_isMarkedForDeletion)
            {
                Close(this);
            }
        }

        #region Bindings

        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                RaisePropertyChanged(() => Email);
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                RaisePropertyChanged(() => Password);
            }
        }

        #endregion

        #region Commands

        public IMvxCommand CloseCommand
        {
            get
            {
                // Each read of a command property creates a new MvxCommand.
                return new MvxCommand(() =>
                {
                    Close(this);
                });
            }
        }

        public IMvxCommand LoggedInCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Closes the screen first, then shows a success toast through the messenger,
                    // registers for push notifications and logs the login.
                    Close(this);
                    var toastMessage = new ToastMessage(this, AppResources.GetLocalizedString("SuccessfullyLoggedIn"));
                    _messenger.Publish(toastMessage);
                    Mvx.Resolve<IPushNotificationDependency>().Register();
					VellelorAnswers.LogLogin("LoggedInCommand", true);
                });
            }
        }

        public IMvxCommand CreateAccountCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // With payment disabled the user goes to the membership info screen; otherwise
                    // straight to plan selection.
                    if ((!VellelorSettings.Instance.IsPaymentEnabled))
                    {
                        ShowViewModel<MembershipInfoViewModel>();
                        return;
                    }
                    ShowViewModel<MembershipPlanViewModel>();
                });
            }
        }

        public IMvxCommand ForgotPasswordCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    ShowViewModel<ForgotPasswordViewModel>();
                });
            }
        }

        #endregion
    }
}
