/*
 * Lists pricing plans fetched from the GBFS system pricing plans service. Unless the screen is
 * only showing rates, a tapped plan is turned into a registration bundle with auto-renew options
 * from the membership plan service. The screen then navigates on to review or account creation and
 * closes itself. The incoming bundle's RegistrationType chooses rates mode (None) and the renewal
 * branch. Login or completed-renewal messages mark the page, and it closes on its next resume.
 */
using System;
using System.Linq;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using VelraTra.ViewModels;
using VelraTra.ViewModels.Profile;
using System.Linq.Expressions;
using VelraTra.Classes.Messages;
using VelraTra.Models;
using VelraTra.Services.QuaraVel;
using VelraTra.Classes;
using Skyline.Classic.Classes;
using VelraTra.Models.Gbfs;
using VelraTra.Services.Gbfs;
using VelraTra.Classes.Bundle;

namespace VelraTra.Profile
{
	public class MembershipPlanViewModel : BaseViewModel
	{
		MvxSubscriptionToken _loggedInMessageToken;
		MvxSubscriptionToken _completedRenewMembershipToken;
		/// <summary>
		/// This is the bundle passed to Init; it is reused and modified on selection, so the fields
		/// it already holds are carried forward.
		/// </summary>
		MembershipRegistrationBundle _originalMembershipRegistrationBundle;

		bool _isPageMarkedForRemoval;
		/// <summary>
		/// True when RegistrationType is None; plan taps are then ignored.
		/// </summary>
		bool _isViewingRates;

		FastObservableCollection<MembershipPlanOptionViewModel> _plans;
		public FastObservableCollection<MembershipPlanOptionViewModel> Plans {
			get {
				return _plans;
			}
			set {
				_plans = value;
				RaisePropertyChanged (() => Plans);
			}
		}

		RegistrationType _registrationType;
		public RegistrationType RegistrationType {
			get {
				return _registrationType;
			}
			set {
				_registrationType = value;
				RaisePropertyChanged (() => RegistrationType);
			}
		}

		public MembershipPlanViewModel(IMvxMessenger messenger)
		{
			_loggedInMessageToken = messenger.Subscribe<LoggedInMessage> ((locationMessage) => {
				_isPageMarkedForRemoval = true;
			});

			_completedRenewMembershipToken = messenger.Subscribe<CompleteRenewMembershipMessage> ((sender) => {
				_isPageMarkedForRemoval = true;
			});
		}

		public async void Init(MembershipRegistrationBundle bundle)
		{
			RegistrationType = bundle.RegistrationType;
			_originalMembershipRegistrationBundle = bundle;
			_isViewingRates = _originalMembershipRegistrationBundle.RegistrationType == RegistrationType.None;

			if(_isViewingRates)
				Title = AppResources.GetLocalizedString("Rates");
			else
				Title = AppResources.GetLocalizedString ("ChoosePlan");

			var gbfsApi = new GbfsApiService ();
			var pricingPlans = await ServiceCaller.CallService (gbfsApi.GetSystemPricingPlans);

			// Plans stays unset when the service returns null or an empty list.
			if (pricingPlans != null && pricingPlans.Plans.Any ())
			{
				// Blank descriptions are replaced with the localized NoDescription text.
				Plans = new FastObservableCollection<MembershipPlanOptionViewModel> (pricingPlans.Plans.Select (p => new MembershipPlanOptionViewModel {
					Description = String.IsNullOrWhiteSpace (p.Description) ? AppResources.GetLocalizedString ("NoDescription") : p.Description,
					IsTaxable = p.IsTaxable,
					Price = p.Price,
					Name = p.Name,
					PlanId = p.PlanId,
					Url = p.Url,
					Currency = p.Currency,
				}));
			}
		}

		public override void OnResume()
		{
			if (_isPageMarkedForRemoval)
				Close (this);
		}

		public IMvxCommand MembershipPlanSelectedCommand
		{
			get
			{
				return new MvxCommand<MembershipPlanOptionViewModel> (async (membership) => {
					if (_isViewingRates)
						return;

					var shouldAutoRenewalBeShown = false;
					var defaultAutoRenewSetting = false;

					var isSuccessful = true;

					// The error callback clears isSuccessful, and the false/false defaults are
					// then used for the auto-renew options.
					var autoRenewalInfo = await ServiceCaller.CallService (() => MembershipPlanService.GetMembershipPlanDetails (membership.PlanId), error => {
						isSuccessful = false;
					});

					if (isSuccessful)
					{
						shouldAutoRenewalBeShown = autoRenewalInfo.AllowAutoRenew;
						defaultAutoRenewSetting = autoRenewalInfo.AutoRenewDefault;

						// ForceAutoRenew overrides both values. For example, Allow=true,
						// Default=false and Force=true gives a hidden toggle with auto-renew on.
						if (autoRenewalInfo.ForceAutoRenew)
						{
							shouldAutoRenewalBeShown = false;
							defaultAutoRenewSetting = true;
						}
					}

					var bundle = _originalMembershipRegistrationBundle ?? new MembershipRegistrationBundle ();
					bundle.SubscriptionPlanId = membership.PlanId;
					bundle.SubscriptionName = membership.Name;
					bundle.SubscriptionPrice = membership.Price;
					bundle.AllowAutoRenewal = shouldAutoRenewalBeShown;
					bundle.IsAutoRenew = defaultAutoRenewSetting;

					// A renewal with Stripe goes to review. A renewal without Stripe copies the
					// current user's details into the bundle for account creation. Every other
					// type goes to account creation.
					if (bundle.RegistrationType == RegistrationType.Renewal)
					{
						if (VellelorSettings.Instance.CurrentUser.HasStripe)
						{
							ShowViewModel<ReviewMembershipViewModel> (bundle);
						}
						else
						{
							var userModel = VellelorSettings.Instance.CurrentUser;
							bundle.FirstName = userModel.FirstName;
							bundle.LastName = userModel.LastName;
							bundle.Phone = userModel.Phone;
							bundle.Email = userModel.Email;
							bundle.ZipCode = userModel.ZipCode;
							ShowViewModel<CreateAccountViewModel> (bundle);
						}
					}
					else
					{
						ShowViewModel<CreateAccountViewModel> (bundle);
					}

					// The page closes after navigating, whichever branch was taken.
					Close (this);
				});
			}
		}
	}
}
