/*
 * Holds whether the app walkthrough is running, as a generated observable property.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace VelraTra.ViewModels
{
    public partial class AppWalkthroughViewModel : ViewModelBase
    {
        [ObservableProperty]
        private bool _isRunning = false;
    }


}
