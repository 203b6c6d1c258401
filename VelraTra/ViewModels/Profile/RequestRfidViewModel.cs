/*
 * Collects a mailing address and submits a member card request. SubmitCommand runs ExecuteSubmit
 * off the UI thread, which validates the fields and calls
 * AccountService.PutMemberCardRequestAsync. The result is then shown either as a toast or as an
 * inline ErrorMessage. IsLoading is set while the request runs and cleared on every exit path,
 * including validation failure and exceptions.
 */
using VelraTra.Classes;
using VelraTra.Models;
using VelraTra.Services.QuaraVel;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System;
using System.Threading.Tasks;
using VelraTra.Classes.Messages;
using VelraTra.Classes.Utility;

namespace VelraTra.ViewModels.Profile
{
	public class RequestRfidViewModel : BaseViewModel
	{
		private readonly IMvxMessenger _messenger;
		private string _street;
		private string _apartmentNumber;
		private string _city;
		private string _state;
		private string _zip;
		private string _errorMessage;

		public RequestRfidViewModel(IMvxMessenger messenger)
		{
			_messenger = messenger;
		}

		public string Street
		{
			get { return _street; }
			set
			{
				_street = value;
				RaisePropertyChanged(() => Street);
			}
		}

		public string ApartmentNumber
		{
			get { return _apartmentNumber; }
			set
			{
				_apartmentNumber = value;
				RaisePropertyChanged(() => ApartmentNumber);
			}
		}

		public string City
		{
			get { return _city; }
			set
			{
				_city = value;
				RaisePropertyChanged(() => City);
			}
		}

		public string State
		{
			get { return _state; }
			set
			{
				_state = value;
				RaisePropertyChanged(() => State);
			}
		}

		public string Zip
		{
			get { return _zip; }
			set
			{
				_zip = value;
				RaisePropertyChanged(() => Zip);
			}
		}

		public string ErrorMessage
		{
			get { return _errorMessage; }
			set
			{
				_errorMessage = value;
				RaisePropertyChanged(() => ErrorMessage);
			}
		}

		public IMvxCommand SubmitCommand
		{
			get
			{
				// The command parameter is an IDisposable supplied by the caller; the using block
				// disposes it only after the submission task completes.
				return new MvxCommand<IDisposable>(async (IDisposable mask) =>
				{
					using (mask)
					{
						await Task.Run(ExecuteSubmit);
					}
				});
			}
		}

		private async Task ExecuteSubmit()
		{
			try
			{
				// Clears any earlier error before validating, so a stale message does not stay on
				// screen if this attempt succeeds.
				ErrorMessage = null;
				IsLoading = true;

				if(!Validate())
				{
					IsLoading = false;
					return;
				}

				var result = await AccountService.PutMemberCardRequestAsync(new MemberCardPutRequest
				{
					AddressStreet = Street,
					AddressStreet2 = ApartmentNumber,
					AddressCity = City,
					AddressState = State,
					AddressZipCode = Zip
				}).WithTimeout(20000);
					
				// Succeeded shows the localized success text, and an active card or invalid
				// membership type shows the server's ErrorMessage. Failed and any other value
				// leave status empty.
				var status = string.Empty;
				switch (result.Result)
				{
					case MemberCardPutResult.Succeeded:
						status = AppResources.GetLocalizedString("RequestRfidSuccess");
						break;
					case MemberCardPutResult.UserHasAnActiveCard:
					case MemberCardPutResult.InvalidMembershipType:
						status = result.ErrorMessage;
						break;
					case MemberCardPutResult.Failed:
					default:
						break;
				}

				// A non-blank status clears the navigation stack and is shown as a toast. An empty
				// status, including a blank server message, puts the server's message inline
				// instead.
				if(!string.IsNullOrWhiteSpace(status))
				{
					ChangePresentation(new ClearNavigationStackHint());
					_messenger.Publish(new ToastMessage(this, status));
				}
				else
				{
					ErrorMessage = result.ErrorMessage;
				}
				IsLoading = false;
			}
			catch
			{
				// Any exception from validation, the service call or the result handling ends here
				// with a generic localized message.
				ErrorMessage = AppResources.GetLocalizedString("UnknownErrorOccurred");
				IsLoading = false;
			}
		}

		/// <summary>
		/// Checks fields in a fixed order and stops at the first problem, storing its localized
		/// message in ErrorMessage; it returns true only when every check passes. Street, City,
		/// State and Zip are required, while ApartmentNumber is checked only when it is non-blank.
		/// </summary>
		private bool Validate()
		{
			if (string.IsNullOrWhiteSpace(Street))
			{
				ErrorMessage = AppResources.GetLocalizedString("RequestRfidBlankStreet");
			}
			else if (!Validators.IsValidStreet(Street))
			{
				ErrorMessage = AppResources.GetLocalizedString("RequestRfidNoRegexMatchStreet");
			}
			else if (!string.IsNullOrWhiteSpace(ApartmentNumber) && !Validators.IsValidApartmentNumber(ApartmentNumber))
			{
				ErrorMessage = AppResources.GetLocalizedString("RequestRfidNoRegexMatchApartmentNumber");
			}
			else if (string.IsNullOrWhiteSpace(City))
			{
				ErrorMessage = AppResources.GetLocalizedString("RequestRfidBlankCity");
			}
			else if (!Validators.IsValidCity(City))
			{
				ErrorMessage = AppResources.GetLocalizedString("RequestRfidNoRegexMatchCity");
			}
			else if (string.IsNullOrWhiteSpace(State))
			{
				ErrorMessage = AppResources.GetLocalizedString("RequestRfidBlankState");
			}
			else if (!Validators.IsValidName(State))
			{
				ErrorMessage = AppResources.GetLocalizedString("RequestRfidNoRegexMatchState");
			}
			else if (string.IsNullOrWhiteSpace(Zip))
			{
				ErrorMessage = AppResources.GetLocalizedString("RequestRfidBlankZip");
			}
			else if (!Validators.IsValidZip(Zip))
			{
				ErrorMessage = AppResources.GetLocalizedString("RequestRfidNoRegexMatchZip");
			}
			else
			{
				return true;
			}
			return false;
		}
	}
}
