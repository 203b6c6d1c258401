/*
 * Supplies the localized title and description for the third walkthrough page as change-notifying
 * properties. The constructor chooses keys by the dash-bike setting. With dash bikes on it uses
 * the page-four title and a dash-specific description, and otherwise the page-three keys.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using VelraTra.Classes;

namespace VelraTra.ViewModels.Walkthrough
{
    public class WalkthroughThirdViewModel : BaseViewModel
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

        public WalkthroughThirdViewModel()
        {
            // Both keys follow the same setting and are read once at construction, so the title
            // and description stay paired.
            WalkthroughTitle = AppResources.GetLocalizedString(VellelorSettings.Instance.AreDashBikesEnabled ? "Walkthrough4Title" : "Walkthrough3Title");
            Description = AppResources.GetLocalizedString(VellelorSettings.Instance.AreDashBikesEnabled ? "Walkthrough4DescriptionDash" : "Walkthrough3Description");
        }
    }
}
