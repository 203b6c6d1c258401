/*
 * Loads repair issue types for the selected system's tenant, shows them as checkable options,
 * validates the form and submits one repair request. GetRepairOptions fills RepairOptions first.
 * SubmitRepairRequest then reads the checked options, BikeNumber and Notes, builds bike line items
 * and posts them with the manager's tenant. Failures at each stage show a localized alert through
 * the alert service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using VelraTra.API.Interfaces;
using VelraTra.Core.Services;
using VelraTra.ViewModels.Managers;
using VelraTra.Core;
using VelraTra.Core.Models.Repair;
namespace VelraTra.ViewModels
{
	public partial class RepairRequestPageViewModel : ViewModelBase
	{
		private readonly IPortalRepository _portalRepository;
		private readonly INavigationProvider _navigationProvider;
		private readonly IAlertService _alertService;
		private readonly ISelectedSystemManager _selectedSystemManager;
		private readonly IUserManager _userManager;
		private readonly IAppResourceService _appResourceService;
		/// <summary>
		/// Reused between validations and cleared at the start of each one.
		/// </summary>
		private List<string> _errors = new List<string>();

		[ObservableProperty] private bool _isLoading = false;
		[ObservableProperty] private bool _isChecked;
		[ObservableProperty] private string _notes;
		[ObservableProperty] private string _bikeNumber;
		/// <summary>
		/// The toolkit generates the RepairOptions property from this field, and the rest of the
		/// class uses that property.
		/// </summary>
		[ObservableProperty] public ObservableCollection<RepairOptionsModel> _repairOptions;

		public RepairRequestPageViewModel(
			IPortalRepository portalRepository, INavigationProvider navigationProvider,
			IAlertService alertService, ISelectedSystemManager selectedSystemManager,
			IUserManager userManager, IAppResourceService appResourceService)
		{
			_portalRepository = portalRepository;
			_navigationProvider = navigationProvider;
			_alertService = alertService;
			_selectedSystemManager = selectedSystemManager;
			_userManager = userManager;
			_appResourceService = appResourceService;
			// Starts empty so validation and submission can enumerate it before any options have
			// loaded.
			RepairOptions = new ObservableCollection<RepairOptionsModel>();
		}

		public async Task GetRepairOptions()
		{
			IsLoading = true;

			var tenant = _selectedSystemManager.SelectedSystem.Tenant;

			var repairOptionsResponse = await _portalRepository.GetRepairOptions(tenant) ?? null;

			// A missing response shows a generic error and navigates to the parent route instead
			// of building options.
			if (repairOptionsResponse == null)
			{
				await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ErrorTitle"), _appResourceService.GetAppResourceValue("GenericErrorMessage"), "OK");
				await _navigationProvider.GoToAsync("..");
				return;
			}

			var apiCallOptions = new List<RepairOptionsModel>();

			foreach (var bikeIssueType in repairOptionsResponse.BikeIssueTypes)
			{
				var repairOptionsModel = new RepairOptionsModel
				{
					TypeId = bikeIssueType.BikeIssueTypeId,
					Type = bikeIssueType.IssueDescription,
					IsChecked = false,
					Order = bikeIssueType.Order
				};

				apiCallOptions.Add(repairOptionsModel);
			}

			// The default comparer puts a null Order before any value, so orders 2, null, 1 come
			// out as null, 1, 2.
			apiCallOptions = apiCallOptions.OrderBy(x => x.Order).ToList();

			// Replacing the whole collection raises one change for RepairOptions rather than one
			// per item.
			RepairOptions = new ObservableCollection<RepairOptionsModel>(apiCallOptions);

			IsLoading = false;
		}

		/// <summary>
		/// The toolkit generates SubmitRepairRequestCommand from this method.
		/// </summary>
		[RelayCommand]
		public async Task<bool> SubmitRepairRequest()
		{
			try
			{
				IsLoading = true;

				var isFormValid = await ValidateRepairRequestForm();

				if (!isFormValid)
					return false;

				// Each checked option becomes one BikeIssue, and all of them share the single
				// BikeNumber, so three checked types give three line items.
				var formCheckedOptions = RepairOptions.Where(x => x.IsChecked).ToList();

				var bikeLineItems = new List<BikeIssue>();

				foreach (var checkedOption in formCheckedOptions)
				{
					var bikeLineItem = new BikeIssue
					{
						BikeIssueTypeId = checkedOption.TypeId,
						BikeNumber = BikeNumber,
						KioskId = null
					};

					bikeLineItems.Add(bikeLineItem);
				}

				// RequestedByRenterId is null when no user is logged in, and station line items go
				// out as an empty list.
				var repairRequest = new RepairRequest
				{
					RequestedByRenterId = _userManager.LoggedInUser?.UserId,
					Notes = Notes,
					RepairRequestBikeLineItems = bikeLineItems,
					RepairRequestStationLineItems = new List<StationIssue>(),
					SystemId = _selectedSystemManager.SystemId,
				};

				var repairRequestResponse = await _portalRepository.SubmitRepairRequest(repairRequest, _selectedSystemManager.Tenant);

				if (repairRequestResponse.Success)
				{
					await _navigationProvider.GoToAsync("////MapTab");
					return true;
				}
				else
				{
					await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ErrorTitle"),
						_appResourceService.GetAppResourceValue("RepairRequestFormSubmitError"), "OK");
					return false;
				}
			}
			catch (Exception ex)
			{
				// Any exception, whether from validation, the repository or navigation, shows the
				// same submit error and returns false.
				await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ErrorTitle"), _appResourceService.GetAppResourceValue("RepairRequestFormSubmitError"), "OK");
				return false;
			}
			finally
			{
				// Runs on every exit path, including the early return when validation fails.
				IsLoading = false;
			}
		}
		private async Task<bool> ValidateRepairRequestForm()
		{
			_errors.Clear();
			
			// Both checks always run, so a missing bike number and no selected option are reported
			// together.
			var repairOptionsSelectedCount = RepairOptions.Where(x => x.IsChecked).Count();

			if (string.IsNullOrEmpty(BikeNumber))
			{
				_errors.Add(_appResourceService.GetAppResourceValue("RepairRequestFormBikeNumberRequiredValidationMessage"));
			}
			if (repairOptionsSelectedCount < 1)
			{
				_errors.Add(_appResourceService.GetAppResourceValue("RepairRequestFormSelectOptionsValidationMessage"));
			}

			// All messages go into one alert, each prefixed by a bullet; two errors A and B give
			// "\n• A\n\n• B".
			if (_errors.Any())
			{
				await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ErrorTitle"), "\n\u2022 " + string.Join("\n\n\u2022 ", _errors), "OK");
				return false;
			}

			return true;
		}
		/// <summary>
		/// IsChecked is a plain property that raises no change notification; validation and
		/// submission read it.
		/// </summary>
		public class RepairOptionsModel
		{
			public int TypeId { get; set; }
			public string Type { get; set; }
			public bool IsChecked { get; set; }
			public int? Order { get; set; }
		}
	}
}
