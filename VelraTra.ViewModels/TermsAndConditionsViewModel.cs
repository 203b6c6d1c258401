/*
 * Loads the selected system's end-user license text for display, alongside the system name.
 * TermsAndConditions stays null until BuildViewModel has completed.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using VelraTra.API.Interfaces;
using VelraTra.ViewModels.Managers;
using VelraTra.Core;
using VelraTra.Core.Services;

namespace VelraTra.ViewModels
{
	public class TermsAndConditionsViewModel : ViewModelBase, INotifyPropertyChanged
	{
		private ISelectedSystemManager _selectedSystemManager;
		private IPortalRepository _portalRepository;
		private string _termsAndConditions;

		public TermsAndConditionsViewModel(ISelectedSystemManager selectedSystemManager, IPortalRepository portalRepository)
		{
			_selectedSystemManager = selectedSystemManager;
			_portalRepository = portalRepository;
		}

		#region Binding Observables

		public event PropertyChangedEventHandler PropertyChanged;

		public string SystemName
		{
			get
			{
				// Read from the manager on each get, with no change notification.
				return _selectedSystemManager.SystemSummary.Name;
			}
		}

		/// <summary>
		/// Callers can only read this; BuildViewModel is the only method that sets the backing
		/// field.
		/// </summary>
		public string TermsAndConditions
		{
			get
			{
				return _termsAndConditions;
			}
		}

		#endregion

		public async Task BuildViewModel()
		{
			// The locale is fixed at "en-us", and the system id and tenant come from the manager.
			var systemEula = await _portalRepository.GetEula(_selectedSystemManager.SystemId, _selectedSystemManager.Tenant, "en-us");

			// Assigned to the field directly, then a change notification is raised for
			// TermsAndConditions.
			_termsAndConditions = systemEula.EulaText;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TermsAndConditions)));
		}
	}
}
