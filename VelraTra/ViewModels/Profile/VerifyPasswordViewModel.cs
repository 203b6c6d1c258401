/*
 * Gates account editing and membership renewal behind a password check: Init stores which screen
 * to open next, and VerifiedCommand opens it. Init also clears cookies and, when the user is
 * already signed in, runs VerifiedCommand at once. Cancel or success messages from the edit flow
 * only set a flag. OnResume then closes this screen and publishes a CancelAccountDetailMessage.
 */
using VelraTra.Classes;
using VelraTra.Classes.Messages;
using VelraTra.Dependencies;
using VelraTra.Profile;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System;

namespace VelraTra.ViewModels.Profile
{
	public class VerifyPasswordViewModel : BaseViewModel
	{
		private readonly IMvxMessenger _messenger;
		private MvxSubscriptionToken _cancelEditAccountToken;
		private MvxSubscriptionToken _successEditAccountToken;
		private bool _isPageMarkedForRemoval;
		private VerifiedLanding _verifiedLanding;

		public VerifyPasswordViewModel(IMvxMessenger messenger)
		{
			_messenger = messenger;

			_cancelEditAccountToken = messenger.Subscribe<CancelEditAccountMessage>(message => {
				_isPageMarkedForRemoval = true;
			});

			_successEditAccountToken = messenger.Subscribe<SuccessEditAccountMessage>(message => {
				_isPageMarkedForRemoval = true;
			});
		}

		public string HeaderText 
		{
			get {
				// Any landing other than EditAccount or MembershipPlan yields an empty header, and
				// VerifiedCommand does nothing for it.
				switch (_verifiedLanding) {
					case VerifiedLanding.EditAccount:
						return AppResources.GetLocalizedString("EditAccountDetails");
					case VerifiedLanding.MembershipPlan:
						return AppResources.GetLocalizedString("RenewMembership");
					default:
						return string.Empty;
				}
			}
		}

		public IMvxCommand VerifiedCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					switch (_verifiedLanding)
					{
						case VerifiedLanding.EditAccount:
							ShowViewModel<EditAccountViewModel>();
							break;
						case VerifiedLanding.MembershipPlan:
							// Renewal opens the plan screen with the terms already marked as
							// accepted.
							var registrationBundle = new MembershipRegistrationBundle
							{
								RegistrationType = RegistrationType.Renewal,
								AcceptedEula = true
							};
							ShowViewModel<MembershipPlanViewModel>(registrationBundle);
							break;
					}
				});
			}
		}

		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					Close(this);
				});
			}
		}

		public void Init(VerifyPasswordMessage verifyPasswordMessage)
		{
			// A null message is logged and rejected with ArgumentNullException before any state
			// changes.
			if(verifyPasswordMessage == null)
			{
                VellelorAnswers.LogErrorMessage("ArgumentNullException: VerifyPasswordViewModel-verifyPasswordMessage");
				throw new ArgumentNullException("verifyPasswordMessage");
			}
			_verifiedLanding = verifyPasswordMessage.VerifiedLanding;
			// HeaderText is computed from _verifiedLanding, so it must be announced again after
			// the field changes.
			RaisePropertyChanged(() => HeaderText);
			Mvx.Resolve<IDeviceInteractionDependency>().ClearCookies();
			if (VellelorAppContext.Instance.Auth.UserModify.IsSignedIn)
			{
				VerifiedCommand?.Execute();
			}
		}

		public override void OnResume()
		{
			if(_isPageMarkedForRemoval)
			{
				Close(this);
				var cancelMessage = new CancelAccountDetailMessage(this);
				_messenger.Publish(cancelMessage);
            }
		}
	}
}
