/*
 * Supplies the first walkthrough page's title and description, read from localized resources once
 * in the constructor and exposed as bindable properties.
 */
using VelraTra.Classes;

namespace VelraTra.ViewModels.Walkthrough
{
	public class WalkthroughFirstViewModel:BaseViewModel
	{
        private string _walkthroughTitle;
        /// <summary>
        /// Any later assignment raises a change notification, so bound text refreshes.
        /// </summary>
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
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

		public WalkthroughFirstViewModel()
        {
            WalkthroughTitle = AppResources.GetLocalizedString("Walkthrough1Title");
            Description = AppResources.GetLocalizedString("Walkthrough1Description");
		}
	}
}
