/*
 * Loads the terms and conditions text for display. The constructor starts Initialize on the thread
 * pool without waiting, so the view model exists before the text arrives. TermsConditions raises a
 * change notification once it is set.
 */
using VelraTra.Classes;
using VelraTra.Models;
using VelraTra.Services.QuaraVel;
using MvvmCross.Platform;
using System;
using System.Threading.Tasks;

namespace VelraTra.ViewModels.Profile
{
	public class TermsConditionsViewModel : BaseViewModel
	{
		private string _termsConditions;

		public string TermsConditions
		{
			get { return _termsConditions; }
			set
			{
				_termsConditions = value;
				RaisePropertyChanged(() => TermsConditions);
			}
		}

		public TermsConditionsViewModel()
		{
			Task.Run(async () =>
			{
				await Initialize();
			});
		}

		private async Task Initialize()
		{
			Title = AppResources.GetLocalizedString("TermsAndConditions");
			var result = await ServiceCaller.CallService<TermsAndConditionsModel>(EulaService.GetTermsAndConditions, null, true);
			TermsConditions = result.EulaText;
		}
	}
}
