/*
 * Supplies the localized title and description for the second walkthrough page, each a property
 * that notifies bindings when set. The constructor picks resource keys by the dash-bike setting.
 * With dash bikes enabled this page shows the page-three text, and otherwise the page-two text.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using VelraTra.Classes;

namespace VelraTra.ViewModels.Walkthrough
{
    public class WalkthroughSecondViewModel : BaseViewModel
    {
        private string _walkthroughTitle;
        public string WalkthroughTitle
        {
            get { return _walkthroughTitle; }
            set
            {
                _walkthroughTitle = value; 
                RaisePropertyChanged(() => WalkthroughTitle);
            }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value; 
                RaisePropertyChanged(() => Description);
            }
        }

        public WalkthroughSecondViewModel()
        {
            // The setting is read only here, so toggling it later leaves the text as it was.
            WalkthroughTitle = AppResources.GetLocalizedString(VellelorSettings.Instance.AreDashBikesEnabled ? "Walkthrough3Title" : "Walkthrough2Title");
            Description = AppResources.GetLocalizedString(VellelorSettings.Instance.AreDashBikesEnabled ? "Walkthrough3Description" : "Walkthrough2Description");
        }
    }
}
