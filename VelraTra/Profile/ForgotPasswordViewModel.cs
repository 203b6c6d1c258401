/*
 * Drives a reset-password screen. The user enters a username or email and picks a membership
 * location on a separate location list, whose choice comes back as a LocationMessage carrying a
 * name and a tenant. The reset command checks both inputs, calls the account service with that
 * tenant, and reports the outcome through Feedback. A ForgotPasswordMessage marks the page, and it
 * closes on its next resume. Commands also lead to account creation, support or closing.
 */
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using VelraTra.ViewModels;
using VelraTra.ViewModels.Profile;
using System.Linq.Expressions;
using VelraTra.Models;
using VelraTra.Services.QuaraVel;
using VelraTra.Classes.Messages;
using VelraTra.Classes;
using VelraTra.ViewModels.Locations;
using VelraTra.Classes.Bundle;
using VelraTra.ViewModels.Support;

namespace VelraTra.Profile
{
    public class ForgotPasswordViewModel : BaseViewModel
    {
		/// <summary>
		/// The tokens are kept in fields so that the messenger subscriptions stay alive.
		/// </summary>
		MvxSubscriptionToken _forgotPasswordMessage;
		MvxSubscriptionToken _locationToken;
		bool _isMarkedForDeletion;

        string _username { get; set; }
        public string Username {
            get {
                return _username;
            }
            set {
                _username = value;
                RaisePropertyChanged (() => Username);
            }
        }

        /// <summary>
        /// The tenant from the last LocationMessage is never displayed but is required by the reset
        /// call; it stays null until a location is chosen.
        /// </summary>
        string _selectedTenant;

        private string _helperText;
        public string HelperText {
            get {
                return _helperText;
            }
            set {
                _helperText = value;
                RaisePropertyChanged (() => HelperText);
            }
        }

        string _selectedLocation;
        public string SelectedLocation {
            get {
                return _selectedLocation;
            }
            // IsLocationSelected and SelectMembershipLocationText are derived from this value, so
            // their change notifications are raised here as well.
            set {
                _selectedLocation = value;
                RaisePropertyChanged (() => SelectedLocation);
                RaisePropertyChanged (() => IsLocationSelected);
                RaisePropertyChanged (() => SelectMembershipLocationText);
            }
        }

        public bool IsLocationSelected {
            get {
                return !String.IsNullOrWhiteSpace (_selectedLocation);
            }
        }

        /// <summary>
        /// On iOS the short Select or Change texts are used, and on other platforms the longer
        /// membership-location texts. For example, on Android with no location chosen,
        /// SelectMembershipLocation is returned.
        /// </summary>
        public string SelectMembershipLocationText {
            get {
                if (VellelorAppContext.Instance.Platform == DevicePlatform.iOS)
                {
                    if (!IsLocationSelected)
                    {
                        return AppResources.GetLocalizedString ("Select");
                    }
                    else
                    {
                        return AppResources.GetLocalizedString ("Change");
                    }
                }
                else
                {
                    if (!IsLocationSelected)
                    {
                        return AppResources.GetLocalizedString ("SelectMembershipLocation");
                    }
                    else
                    {
                        return AppResources.GetLocalizedString ("ChangeMembershipLocation");
                    }
                }
            }
        }

        /// <summary>
        /// A new Feedback object is assigned after each reset attempt, so bindings see one change
        /// per attempt.
        /// </summary>
        Feedback _feedback;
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

		public ForgotPasswordViewModel(IMvxMessenger messenger)
		{
            Title = AppResources.GetLocalizedString ("ResetPassword");
            HelperText = AppResources.GetLocalizedString ("ResetPasswordMessage");

			_forgotPasswordMessage = messenger.Subscribe<ForgotPasswordMessage>((forgotPasswordMessage) =>
			{
				_isMarkedForDeletion = true;
			});

			// The name feeds the displayed location, and the tenant is kept for the service call.
			_locationToken = messenger.Subscribe<LocationMessage>((locationMessage) =>
			{
				SelectedLocation = locationMessage.Name;
                _selectedTenant = locationMessage.Tenant;
			});
		}

		public override void OnResume()
		{
			if(_isMarkedForDeletion)
			{
				Close (this);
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

		/// <summary>
		/// The payment setting decides whether the user goes straight to account creation or first
		/// sees membership info.
		/// </summary>
		public IMvxCommand CreateAccountCommand {
			get {
				return new MvxCommand(() => {
                    if (VellelorSettings.Instance.IsPaymentEnabled)
                    {
						ShowViewModel<CreateAccountViewModel>();
                    }
                    else
                    {
						ShowViewModel<MembershipInfoViewModel>();
                    }
				});	
			}
		}

        public IMvxCommand CustomerServiceCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					ShowViewModel<SupportViewModel>();
				});
			}
		}

		/// <summary>
		/// Username is checked before tenant, so only one error shows at a time. With both empty,
		/// the message is EnterUsernameOrEmail.
		/// </summary>
		public IMvxCommand ResetPasswordCommand
		{
			get
			{
				return new MvxCommand(async () =>
				{
                    Feedback feedback = new Feedback();

					if(String.IsNullOrWhiteSpace(Username))
					{
		                feedback.Title = AppResources.GetLocalizedString ("ResetPasswordError");
		                feedback.IsError = true;
                        feedback.Message = AppResources.GetLocalizedString ("EnterUsernameOrEmail");
					}
					else if (String.IsNullOrWhiteSpace (_selectedTenant))
					{
		                feedback.Title = AppResources.GetLocalizedString ("ResetPasswordError");
		                feedback.IsError = true;
                        feedback.Message = AppResources.GetLocalizedString ("SelectMembershipLocation");
					}
		            else
		            {
						// The loading flag covers only the service call, not the validation paths.
						IsLoading = true;

						var dto = new ResetPasswordDto ();

						if (Username.Contains ("@"))
						{
							dto.Email = Username;
						}
						else
						{
							dto.UserName = Username;
						}

						// A false result is reported with the FailedSubmitResetPassword message.
						var success = await ServiceCaller.CallService<bool> (() => AccountService.ResetPasswordAsync (dto, _selectedTenant), null, true);

						if (success)
						{
							feedback.Title = AppResources.GetLocalizedString ("ResetPasswordConfirmation");
							feedback.IsError = false;
							feedback.Message = AppResources.GetLocalizedString ("ResetPasswordConfirmationMessage");
						}
						else
						{
							feedback.Title = AppResources.GetLocalizedString ("ResetPasswordError");
							feedback.IsError = true;
							feedback.Message = AppResources.GetLocalizedString ("FailedSubmitResetPassword");
						}

						IsLoading = false;
					}

                    // Feedback is assigned on every path, validation errors included.
                    Feedback = feedback;
				});
			}
		}

        /// <summary>
        /// The chosen location comes back through the LocationMessage subscription.
        /// </summary>
        public IMvxCommand MembershipLocationClickCommand
        {
            get
            {
                return new MvxCommand (() => {
                    ShowViewModel<LocationListViewModel>();
                });
            }
        }
    }
}
