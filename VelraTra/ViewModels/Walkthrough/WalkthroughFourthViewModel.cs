/*
 * Holds the title and description text for one walkthrough page. Each is a property that raises a
 * change notification when set, so bound views refresh. Both are filled once in the constructor
 * from fixed resource keys, whatever the dash-bike setting.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using VelraTra.Classes;

namespace VelraTra.ViewModels.Walkthrough
{
    public class WalkthroughFourthViewModel : BaseViewModel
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

        /// <summary>
        /// Runs once, so the text is never refreshed afterwards.
        /// </summary>
        public WalkthroughFourthViewModel()
        {
            WalkthroughTitle = AppResources.GetLocalizedString("Walkthrough4Title");
            Description = AppResources.GetLocalizedString("Walkthrough4Description");
        }
    }
}
