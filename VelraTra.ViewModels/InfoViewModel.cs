/*
 * Exposes the selected system's name and a navigation command for the info screen. The command's
 * target route depends on whether the selected system has Stripe enabled. The route is rebuilt
 * whenever the system manager reports a new SelectedSystem, and InAppPurchasesSupported is
 * re-announced at the same time.
 */
using VelraTra.Core.Services;
using VelraTra.ViewModels.Managers;
using CommunityToolkit.Mvvm.Input;
using System.ComponentModel;
using System.Windows.Input;

namespace VelraTra.ViewModels
{
    public class InfoViewModel : ViewModelBase
    {
        private readonly ISelectedSystemManager _selectedSystemManager;
        private readonly INavigationProvider _navigationProvider;
        private ICommand _navigateCommand;

        public ICommand NavigateCommand
        {
            get
            {
                return _navigateCommand;
            }
            set
            {
                // Change notification fires only when a different command instance is assigned.
                if (_navigateCommand != value)
                {
                    _navigateCommand = value;
                    OnPropertyChanged("NavigateCommand");
                }
            }
        }

        public InfoViewModel(ISelectedSystemManager selectedSystemManager, INavigationProvider navigationProvider)
        {
            _selectedSystemManager = selectedSystemManager;
            // Subscribing here keeps the command route in step with later system switches.
            _selectedSystemManager.PropertyChanged += _selectedSystemManager_PropertyChanged;
            _navigationProvider = navigationProvider;
            BuildNavigateCommand();
        }

        public string SystemName => _selectedSystemManager.SystemSummary.Name;
        public ISelectedSystemManager SelectedSystemManager => _selectedSystemManager;

        private void _selectedSystemManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Other property names from the manager are ignored.
                case "SelectedSystem":
                    OnPropertyChanged(nameof(InAppPurchasesSupported));
                    BuildNavigateCommand();
                    break;
            }
        }

        /// <summary>
        /// A null StripeEnabled is treated as unsupported.
        /// </summary>
        public bool InAppPurchasesSupported => SelectedSystemManager.SelectedSystem.StripeEnabled ?? false;

        public void BuildNavigateCommand()
        {
            // The route is chosen once per build and captured by the lambda, which is why the
            // handler rebuilds the command after each system change.
            var navPageRoute = InAppPurchasesSupported
                ? "/PassOptionsPage"
                : "/InAppPurchasesNotSupportedPage";

            NavigateCommand = new RelayCommand(async () =>
            {
                await _navigationProvider.GoToAsync(navPageRoute,
                    animate: true);
            });
        }

    }
}
