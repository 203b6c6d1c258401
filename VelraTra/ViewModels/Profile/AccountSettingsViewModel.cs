/*
 * Backs the account settings screen. Changing a notification preference or the language updates
 * the value on screen at once, then sends only that one change to the server on a background task.
 * If the call fails, the previous value is put back and its change notification is raised again.
 * LoadData seeds these values from the cached user by writing the fields directly, so loading
 * never sends anything to the server. RefreshAutomatically is stored only in local settings, and
 * IsLanguagesExpanded only toggles the language list.
 */
using MvvmCross.Core.ViewModels;
using System;
using System.Threading.Tasks;
using VelraTra.Models;
using VelraTra.Services.QuaraVel;
using VelraTra.Classes;

namespace VelraTra.ViewModels.Profile
{
	public class AccountSettingsViewModel : BaseViewModel
	{
		#region Fields

		Feedback _feedback;
		Boolean _sendPushNotifications;
		Boolean _sendEmailNotifications;
		Boolean _sendTextMessages;
		// Language
		Boolean _isLanguagesExpanded;

		#endregion

		#region Properties

		public Feedback Feedback
		{
			get
			{
				return _feedback;
			}
			set
			{
				_feedback = value;
				RaisePropertyChanged(() => Feedback);
			}
		}

		public Boolean SendPushNotifications
		{
			get
			{
				return _sendPushNotifications;
			}
			set
			{
				// The old value is kept so the error callback can restore it if the server rejects
				// the change.
				var previousValue = _sendPushNotifications;
				_sendPushNotifications = value;
				RaisePropertyChanged(() => SendPushNotifications);

				// The DTO sets only OptInPush, so this request carries this one preference alone.
				Task.Run(async delegate 
        {
          var dto = new UserPreferencesDto();
          dto.OptInPush = _sendPushNotifications;
          var result = await ServiceCaller.CallService(async () =>
          {
            return await UserPreferenceService.EditPreferencesAsync(dto);
          }, (error) =>
              {
                // Undoes the change shown on screen after a failed save, so the switch shows the
                // last value that was kept.
                _sendPushNotifications = previousValue;
                RaisePropertyChanged(() => SendPushNotifications);
              }
          );
        });
      }
		}

		public Boolean SendEmailNotifications
		{
			get
			{
				return _sendEmailNotifications;
			}
			set
			{
				var previousValue = _sendEmailNotifications;
				_sendEmailNotifications = value;
				RaisePropertyChanged(() => SendEmailNotifications);

				Task.Run(async delegate
				{
					var dto = new UserPreferencesDto();
					dto.OptInEmail = _sendEmailNotifications;
					var result = await ServiceCaller.CallService(async () =>
					{
						return await UserPreferenceService.EditPreferencesAsync(dto);
					}, (error) =>
					  {
						  _sendEmailNotifications = previousValue;
						  RaisePropertyChanged(() => SendEmailNotifications);
					  }
					);
				});
			}
		}

		public Boolean SendTextMessages
		{
			get
			{
				return _sendTextMessages;
			}
			set
			{
				var previousValue = _sendTextMessages;
				_sendTextMessages = value;
				RaisePropertyChanged(() => SendTextMessages);

				Task.Run(async delegate
				{
					var dto = new UserPreferencesDto();
					dto.OptInSms = _sendTextMessages;
					var result = await ServiceCaller.CallService(async () =>
					{
						return await UserPreferenceService.EditPreferencesAsync(dto);
					}, (error) =>
					  {
						  _sendTextMessages = previousValue;
						  RaisePropertyChanged(() => SendTextMessages);
					  }
					);
				});
			}
		}

		/// <summary>
		/// Stored only in local settings, with no server call.
		/// </summary>
		public Boolean RefreshAutomatically
		{
			get
			{
				return VellelorSettings.Instance.RefreshAutomatically;
			}
			set
			{
				VellelorSettings.Instance.RefreshAutomatically = value;
				RaisePropertyChanged(() => RefreshAutomatically);
			}
		}

		#region Languages

		public Boolean IsLanguageEnglish
		{
			get
			{
				return VellelorSettings.Instance.IsLanguageEnglish;
			}
			set
			{
				// The language is stored as a boolean in local settings and restored from
				// previousValue if the server call fails.
				var previousValue = VellelorSettings.Instance.IsLanguageEnglish;
				VellelorSettings.Instance.IsLanguageEnglish = value;
				RaisePropertyChanged(() => IsLanguageEnglish);

				Task.Run(async delegate
				{
					var dto = new EditAccountDto();
					// True is sent as "en" and false as "es".
					dto.Language = VellelorSettings.Instance.IsLanguageEnglish ? "en" : "es";
					var result = await ServiceCaller.CallService(async () =>
					{
						return await AccountService.EditAccountAsync(dto);
					}, (error) =>
					  {
						  VellelorSettings.Instance.IsLanguageEnglish = previousValue;
						  RaisePropertyChanged(() => IsLanguageEnglish);
					  }
					);
				});
			}
		}
		#endregion

		#endregion

		public IMvxCommand ExpandLanguagesCommand
		{
			get
			{
				// Flips IsLanguagesExpanded, so the setter raises its notification for the bound
				// language list.
				return new MvxCommand(() =>
				{
					IsLanguagesExpanded = !IsLanguagesExpanded;
				});
			}
		}

		public Boolean IsLanguagesExpanded
		{
			get
			{
				return _isLanguagesExpanded;
			}
			set
			{
				_isLanguagesExpanded = value;
				RaisePropertyChanged(() => IsLanguagesExpanded);
			}
		}

		#region Functions
		/// <summary>
		/// Does nothing when no user is cached, so the earlier values remain.
		/// </summary>
		public void LoadData()
		{
			UserModel user = VellelorSettings.Instance.CurrentUser;
			if (user != null)
			{
				// load from profile
				_sendEmailNotifications = user.OptInEmail;
				// The field is written directly and the notification raised by hand, which skips
				// the setter and its server call.
				RaisePropertyChanged(() => SendEmailNotifications);

				_sendPushNotifications= user.OptInPush;
				RaisePropertyChanged(() => SendPushNotifications);

				_sendTextMessages  = user.OptInSms;
				RaisePropertyChanged(() => SendTextMessages);

				// Only "en" counts as English. Any other language, including null, is treated as
				// Spanish and written to local settings without a server call.
				VellelorSettings.Instance.IsLanguageEnglish = (user.Language == "en");
				RaisePropertyChanged(() => IsLanguageEnglish);
			}
		}

		#endregion
	}
}
