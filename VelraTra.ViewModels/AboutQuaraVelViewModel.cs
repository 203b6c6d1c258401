/*
 * Supplies the selected system's name to an about view. It reads the name from the shared
 * selected-system manager on every get rather than storing a copy.
 */
using System.ComponentModel;
using VelraTra.ViewModels.Managers;


namespace VelraTra.ViewModels
{
    public class AboutQuaraVelViewModel : ViewModelBase, INotifyPropertyChanged
    {
        #region Private Variables
        private ISelectedSystemManager _selectedSystemManager;
        #endregion Private Variables

        #region Constructor
        public AboutQuaraVelViewModel(ISelectedSystemManager selectedSystemManager)
        {
            _selectedSystemManager = selectedSystemManager;
        }
        #endregion Constructor

        #region Events
        public event PropertyChangedEventHandler? PropertyChanged;
        #endregion Events

        #region Public Properties
        /// <summary>
        /// Reflects whatever system the manager holds at the time of the get; no PropertyChanged is
        /// raised here when that selection changes.
        /// </summary>
        public string? SystemName
        {
            get
            {
                return _selectedSystemManager.SystemSummary.Name;
            }
        }
        #endregion Public Properties
    }
}
