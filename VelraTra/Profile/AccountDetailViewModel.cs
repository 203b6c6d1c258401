/*
 * Backs the account screen by composing three child view models for info, settings and trips, and
 * routing the info child's sign-out, renew and RFID events into closing this page. Four messenger
 * messages only set a removal flag; the page actually closes on its next OnResume, so it goes away
 * once it returns to the foreground. Init loads the info data first and then the settings data,
 * and the pause and resume hooks are forwarded to the info child.
 */
using System;
using VelraTra.ViewModels.Profile;
using VelraTra.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using VelraTra.Classes.Messages;
using VelraTra.Classes;

namespace VelraTra.Profile
{
	public class AccountDetailViewModel : BaseViewModel
	{
		/// <summary>
		/// The tokens are kept in fields because MvvmCross drops a messenger subscription once its
		/// token is garbage collected.
		/// </summary>
		IMvxMessenger _messenger;
		MvxSubscriptionToken _cancelAccountDetailToken;
		MvxSubscriptionToken _successEditAccountToken;
		MvxSubscriptionToken _cancelEditAccountToken;
		MvxSubscriptionToken _completedRenewMembershipToken;

		/// <summary>
		/// Set by any of the four subscribed messages, and checked only in OnResume, so closing
		/// waits until this page is shown again.
		/// </summary>
		bool _isPageMarkedForRemoval;

		public bool IsFromPush { get; set; }

		public AccountInfoViewModel AccountInfoVm { get; set; }

		public AccountSettingsViewModel AccountSettingsVm { get; set; }

		public AccountTripsViewModel AccountTripsVm { get; set; }

		public AccountDetailViewModel (IMvxMessenger messenger)
		{
			_messenger = messenger;

			_cancelAccountDetailToken = messenger.Subscribe<CancelAccountDetailMessage> ((message) => {
				_isPageMarkedForRemoval = true;
			});

			_successEditAccountToken = messenger.Subscribe<SuccessEditAccountMessage> ((message) => {
				_isPageMarkedForRemoval = true;
			});

			_cancelEditAccountToken = messenger.Subscribe<CancelEditAccountMessage> ((message) => {
				_isPageMarkedForRemoval = true;
			});

			_completedRenewMembershipToken = messenger.Subscribe<CompleteRenewMembershipMessage> ((sender) => {
				_isPageMarkedForRemoval = true;
			});

			// The info child is built through the IoC container so that its constructor
			// dependencies are resolved; the settings and trips children are created directly.
			AccountInfoVm = Mvx.IocConstruct<AccountInfoViewModel> ();
			AccountInfoVm.OnSignOut += AccountInfoVm_OnSignOut;
			AccountInfoVm.OnRenewMembership += AccountInfoVm_OnRenewMembership;
			AccountInfoVm.OnMyStatements += AccountInfoVm_OnMyStatements;
			AccountInfoVm.OnRequestRfid += AccountInfoVm_OnRequestRfid;

			AccountSettingsVm = new AccountSettingsViewModel ();
			AccountTripsVm = new AccountTripsViewModel ();
		}

		/// <summary>
		/// Signs out first, then closes this page, then publishes a toast with the localized
		/// logged-out text.
		/// </summary>
		private void AccountInfoVm_OnSignOut(object sender, EventArgs e)
		{
			Helpers.Instance.SignOut ();
			Close (this);

			_messenger.Publish (new ToastMessage (this, AppResources.GetLocalizedString ("SuccessfullyLoggedOut")));
		}

		private void AccountInfoVm_OnRenewMembership(object sender, EventArgs e)
		{
			Close (this);
		}

		private void AccountInfoVm_OnMyStatements(object sender, EventArgs e)
		{
		}

		private void AccountInfoVm_OnRequestRfid(object sender, EventArgs e)
		{
			Close (this);
		}

		/// <summary>
		/// The flag arrives as an int, so only 1 counts as from push and every other value, 0
		/// included, is false. Settings load starts only after the info load has completed.
		/// </summary>
		public async void Init(int isFromPush)
		{
			IsFromPush = isFromPush == 1;
			await AccountInfoVm.LoadData ();

            AccountSettingsVm.LoadData ();
		}

		public override void OnPause()
		{
			base.OnPause ();

			AccountInfoVm.OnPause ();
		}

		/// <summary>
		/// Each get builds a new command. Editing goes through password verification, with
		/// EditAccount as the landing target once it passes.
		/// </summary>
		public IMvxCommand EditAccountCommand {
			get {
				return new MvxCommand (() => {
					var verifyPasswordMessage = new VerifyPasswordMessage { VerifiedLanding = VerifiedLanding.EditAccount };

					ShowViewModel<VerifyPasswordViewModel> (verifyPasswordMessage);
				});
			}
		}

		// Close this out
		public IMvxCommand CloseCommand {
			get {
				return new MvxCommand (() => {
					Close (this);
				});
			}
		}

		/// <summary>
		/// Even when the page closes here, the info child still receives OnResume.
		/// </summary>
		public override void OnResume()
		{
			if (_isPageMarkedForRemoval)
				Close (this);

			AccountInfoVm.OnResume ();
		}
	}
}
