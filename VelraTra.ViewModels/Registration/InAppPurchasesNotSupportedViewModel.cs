/*
 * Exposes the selected system held by a shared manager and re-raises the manager's SelectedSystem
 * change as this view model's own notification, so bindings to SelectedSystem refresh whenever the
 * manager switches systems.
 */
using System.ComponentModel;
using VelraTra.ViewModels.Managers;
using VelraTra.Core.Models.System;

namespace VelraTra.ViewModels.Registration
{
    public class InAppPurchasesNotSupportedViewModel : ViewModelBase
    {
        private readonly ISelectedSystemManager _selectedSystemManager;

        public SystemModel SelectedSystem
        {
            get
            {
                // No local copy is kept; each read goes straight to the manager.
                return _selectedSystemManager.SelectedSystem;
            }
        }

        public InAppPurchasesNotSupportedViewModel(ISelectedSystemManager selectedSystemManager)
        {
            _selectedSystemManager = selectedSystemManager;

            _selectedSystemManager.PropertyChanged += _selectedSystemManager_PropertyChanged;
        }

        private void _selectedSystemManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to any other manager property are ignored.
            switch (e.PropertyName)
            {
                case "SelectedSystem":
                    OnPropertyChanged(nameof(SelectedSystem));
                    break;
            }
        }
    }
}
