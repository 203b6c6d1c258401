/*
 * Presents a swipeable walkthrough of fragment pages, each backed by its own child view model. It
 * keeps the pager's current page in two-way sync with the view model's SelectedPage. A fourth page
 * is added only when AreDashBikesEnabled is false, so the pager holds three or four pages.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using VelraTra.Droid.Classes;
using MvvmCross.Binding.BindingContext;
using VelraTra.ViewModels.Walkthrough;
using MvvmCross.Droid.Support.V4;
using System.Collections.Generic;
using VelraTra.Classes;
using VelraTra.Droid.Views.Fragments;

namespace VelraTra.Droid.Views
{
    [Activity(Label = "WalkthroughActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class WalkthroughActivity : MvxFragmentActivity<WalkthroughViewModel>
    {

        ViewPager _pager;
        MvxViewPagerFragmentAdapter _adapter;

        int _selectedPage;
        public int SelectedPage
        {
            get { return _selectedPage; }
            set
            {
                _selectedPage = value;
                // This needs ViewModel and _pager to exist. It writes the view model directly and
                // moves the pager with animation, so a binding update from the view model also
                // scrolls the pager.
                ViewModel.SelectedPage = _selectedPage;
                _pager.SetCurrentItem(_selectedPage, true);
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_walkthrough);

            _pager = FindViewById<ViewPager>(Resource.Id.pager);

            // List order is page order: the first, second and third pages get positions 0, 1 and
            // 2, and the optional fourth gets position 3.
            var fragments = new List<MvxViewPagerFragmentAdapter.FragmentInfo>
            {
                new MvxViewPagerFragmentAdapter.FragmentInfo
                {
                    FragmentType = typeof(WalkthroughFirstFragment),
                    Title = "Fragment1",
                    ViewModel = ViewModel.First,

                },
                new MvxViewPagerFragmentAdapter.FragmentInfo
                {
                    FragmentType = typeof(WalkthroughSecondFragment),
                    Title = "Fragment2",
                    ViewModel = ViewModel.Second
                },
                new MvxViewPagerFragmentAdapter.FragmentInfo
                {
                    FragmentType = typeof(WalkthroughThirdFragment),
                    Title = "Fragment3",
                    ViewModel = ViewModel.Third
                },

            };

            // The optional page is appended last, so the positions of the first three never
            // change.
            if (VellelorSettings.Instance.AreDashBikesEnabled == false)
            {
                fragments.Add(new MvxViewPagerFragmentAdapter.FragmentInfo
                {
                    FragmentType = typeof(WalkthroughFourthFragment),
                    Title = "Fragment4",
                    ViewModel = ViewModel.Fourth
                });
            }


            // The adapter creates each fragment from FragmentType and attaches its paired
            // ViewModel, using the support fragment manager.
            _adapter = new MvxViewPagerFragmentAdapter(this, SupportFragmentManager, fragments);

            _pager.Adapter = _adapter;
            // A swipe reports the new position. Assigning it through SelectedPage copies it to the
            // view model as well.
            _pager.PageSelected += (sender, e) => {
                SelectedPage = e.Position;
            };

            var set = this.CreateBindingSet<WalkthroughActivity, WalkthroughViewModel>();
            // The binding is applied after the pager and adapter exist, because the SelectedPage
            // setter moves the pager.
            set.Bind(this).For(a => a.SelectedPage)
                .To(vm => vm.SelectedPage);
            set.Apply();

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                // From Lollipop on, the status bar is translucent, so the walkthrough content
                // draws behind it.
                Window.AddFlags(WindowManagerFlags.TranslucentStatus);
            }
        }
    }



}
