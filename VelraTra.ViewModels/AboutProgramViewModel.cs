/*
 * Exposes details about the currently selected system for an about screen. The name is read live
 * from the shared selected-system manager, while the link is fetched from the portal repository.
 * BuildViewModel must be awaited before AboutProgramUrl returns anything other than null.
 */
using System.ComponentModel;
using VelraTra.API.Interfaces;
using VelraTra.ViewModels.Managers;


namespace VelraTra.ViewModels
{
    public class AboutProgramViewModel : ViewModelBase, INotifyPropertyChanged
    {
        #region Private Variables
        private ISelectedSystemManager _selectedSystemManager;
        private IPortalRepository _portalRepository;
        /// <summary>
        /// Null until BuildViewModel has completed.
        /// </summary>
        private string? _aboutProgramUrl;
        #endregion Private Variables

        #region Constructor
        public AboutProgramViewModel(ISelectedSystemManager selectedSystemManager, IPortalRepository portalRepository)
        {
            _selectedSystemManager = selectedSystemManager;
            _portalRepository = portalRepository;
        }
        #endregion Constructor

        #region Events
        public event PropertyChangedEventHandler? PropertyChanged;
        #endregion Events

        #region Public Properties
        public string? SystemName
        {
            get
            {
                return _selectedSystemManager.SystemSummary.Name;
            }
        }
        public string? AboutProgramUrl
        {
            get
            {
                return _aboutProgramUrl;
            }
        }
        public ISelectedSystemManager SelectedSystemManager
        {
            get
            {
                return _selectedSystemManager;
            }
        }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Looks up the selected system by its id and tenant, and prefers its dedicated about link.
        /// When AboutUrl is null it falls back to the general system Url. The field is set directly
        /// without raising PropertyChanged, so read AboutProgramUrl after awaiting this.
        /// </summary>
        public async Task BuildViewModel()
        {
            var systemInfo = await _portalRepository.GetSystem(_selectedSystemManager.SystemSummary.SystemId, _selectedSystemManager.SystemSummary.Tenant, false);
            _aboutProgramUrl = systemInfo.AboutUrl ?? systemInfo.Url;
        }
        #endregion Public Methods
    }
}
