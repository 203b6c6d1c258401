/*
 * Shows the selected system's name and contact details. BuildViewModel fetches the system by the
 * manager's summary id and tenant, then wraps the email, phone number and FAQ link into a
 * SystemContactInfo. Until that completes, SelectedSystemContactInfo is null.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using VelraTra.API.Interfaces;
using VelraTra.ViewModels.Managers;
using VelraTra.Core;
using VelraTra.Core.Services;
using VelraTra.Core.Models.System;

namespace VelraTra.ViewModels
{
	public class SupportViewModel : ViewModelBase, INotifyPropertyChanged
	{
		/// <summary>
		/// Properties rather than fields, so binding engines that look only at properties will
		/// see these values.
		/// </summary>
		public class SystemContactInfo
		{
			public string SystemEmail { get; set; }
			public string SystemPhoneNumber { get; set; }
			public string SystemWebsite { get; set; }
		}

		private readonly ISelectedSystemManager _selectedSystemManager;
		private readonly IPortalRepository _portalRepository;

		private SystemContactInfo _selectedSystemContactInfo;

		public SupportViewModel(ISelectedSystemManager selectedSystemManager, IPortalRepository portalRepository)
		{
			_selectedSystemManager = selectedSystemManager;
			_portalRepository = portalRepository;
		}

		#region Binding Observables

		/// <summary>
		/// Declared separately from the base class event, so setters raise it alongside the
		/// base class notification.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		public string SystemName
		{
			get
			{
				// Read from the manager on each get; no change notification is raised for it.
				return _selectedSystemManager.SystemSummary.Name;
			}
		}

		public SystemContactInfo SelectedSystemContactInfo
		{
			get
			{
				return _selectedSystemContactInfo;
			}
			set
			{
				// SystemContactInfo does not override equality, so this is a reference check, and
				// each new instance built by BuildViewModel raises a notification.
				if (_selectedSystemContactInfo != value)
				{
					_selectedSystemContactInfo = value;
					OnPropertyChanged(nameof(SelectedSystemContactInfo));
					PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedSystemContactInfo)));
				}
			}
		}

		/// <summary>
		/// Exposes the manager itself so callers can reach its other members.
		/// </summary>
		public ISelectedSystemManager SelectedSystemManager
		{
			get
			{
				return _selectedSystemManager;
			}
		}

		#endregion

		public async Task BuildViewModel()
		{
            var systemInfo = await _portalRepository.GetSystem(_selectedSystemManager.SystemSummary.SystemId, _selectedSystemManager.SystemSummary.Tenant);

            // The website field is filled from the system's FAQ URL.
            SelectedSystemContactInfo = new SystemContactInfo
			{
				SystemEmail = systemInfo.Email,
				SystemWebsite = systemInfo.FaqUrl,
				SystemPhoneNumber = systemInfo.PhoneNumber
			};
        }
	}
}
