/*
 * Drives a paged walkthrough that owns one child view model per page and tracks the current page
 * index. From that index it derives the indicator image and whether the back, forward and finish
 * controls show. The forward and back commands only change SelectedPage, and its setter then
 * recomputes every derived property and notifies bindings. When dash bikes are enabled, most image
 * names get a "dash_" prefix and the finish control appears at index 2 instead of 3. The finish
 * command records completion in the settings and closes this view model.
 */
using MvvmCross.Core.ViewModels;
using VelraTra.Classes;

namespace VelraTra.ViewModels.Walkthrough
{
    public class WalkthroughViewModel: BaseViewModel
    {
        public WalkthroughFirstViewModel First { get; set; }
        public WalkthroughSecondViewModel Second { get; set; }
        public WalkthroughThirdViewModel Third { get; set; }
        public WalkthroughFourthViewModel Fourth { get; set; }

        /// <summary>
        /// This starts out matching the index-0 state, because the SelectedPage setter never runs
        /// for the initial value.
        /// </summary>
        private string _pageIndicatorImageName = string.Format("{0}walkthrough_dots1", VellelorSettings.Instance.AreDashBikesEnabled ? "dash_" : string.Empty);
        public string PageIndicatorImageName
        {
            get { return _pageIndicatorImageName; }
            set
            {
                _pageIndicatorImageName = value; 
                RaisePropertyChanged(() => PageIndicatorImageName);
            }
        }

        private bool _isFinishVisible;
        public bool IsFinishVisible
        {
            get { return _isFinishVisible; }
            set
            {
                _isFinishVisible = value;
                RaisePropertyChanged(() => IsFinishVisible);
            }
        }

        private bool _isBackVisible;
        public bool IsBackVisible
        {
            get { return _isBackVisible; }
            set
            {
                _isBackVisible = value;
                RaisePropertyChanged(() => IsBackVisible);
            }
        }

        /// <summary>
        /// True at start so that index 0 offers forward, while back and finish start false.
        /// </summary>
        private bool _isForwardVisible = true;
        public bool IsForwardVisible
        {
            get { return _isForwardVisible; }
            set
            {
                _isForwardVisible = value;
                RaisePropertyChanged(() => IsForwardVisible);
            }
        }

        private int _selectedPage;
        public int SelectedPage
        {
            get { return _selectedPage; }
            set
            {
                // Setting the same index is ignored, so nothing is recomputed and no notifications
                // fire.
                if (_selectedPage != value)
                {
                    var prefix = VellelorSettings.Instance.AreDashBikesEnabled ? "dash_" : string.Empty;

                    _selectedPage = value;

                    // Any index other than 1, 2 or 3 lands in default and shows the first-page
                    // state, including 0 and out-of-range values such as -1 or 4.
                    switch (_selectedPage)
                    {
                        case 1:
                            PageIndicatorImageName = string.Format("{0}walkthrough_dots2", prefix);
                            IsFinishVisible = false;
                            IsBackVisible = true;
                            IsForwardVisible = true;
                            break;
                        // With dash bikes on, going forward from index 1 to 2 shows finish and
                        // hides forward. Without dash bikes, forward stays and finish stays
                        // hidden.
                        case 2:
                            PageIndicatorImageName = string.Format("{0}walkthrough_dots3", prefix);
                            IsFinishVisible = VellelorSettings.Instance.AreDashBikesEnabled;
                            IsBackVisible = true;
                            IsForwardVisible = !VellelorSettings.Instance.AreDashBikesEnabled;
                            break;
                        case 3:
                            // Unlike the other cases, this name takes no prefix.
                            PageIndicatorImageName = "walkthrough_dots4";
                            IsFinishVisible = true; 
                            IsBackVisible = true;
                            IsForwardVisible = false;
                            break;
                        default:
                            PageIndicatorImageName = string.Format("{0}walkthrough_dots1", prefix);
                            IsFinishVisible = false;
                            IsBackVisible = false;
                            IsForwardVisible = true;
                            break;
                    }
                    // This is raised after the derived properties are set, so SelectedPage
                    // listeners see them already updated.
                    RaisePropertyChanged(() => SelectedPage);
                }
            }
        }

        public IMvxCommand FinishWalkthroughCommand
        {
            get
            {
                // A new command instance is built on each get, and the same pattern is used by the
                // forward and back commands.
                return new MvxCommand(() =>
                {
                    VellelorSettings.Instance.HasFinishedWalkthrough = true;
                    Close(this);
                });
            }
        }

        public IMvxCommand GoForwardCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    SelectedPage++;
                });
            }
        }

        public IMvxCommand GoBackCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    SelectedPage--;
                });
            }
        }

        public WalkthroughViewModel()
        {
            First = new WalkthroughFirstViewModel ();
            Second = new WalkthroughSecondViewModel ();
            Third = new WalkthroughThirdViewModel ();
            Fourth = new WalkthroughFourthViewModel ();
        }
    }
}
