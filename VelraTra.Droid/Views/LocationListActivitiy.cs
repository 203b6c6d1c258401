/*
 * Hosts the location list screen and feeds a search box's text into LocationListViewModel's
 * filter. OnCreate sets the layout and toolbar and binds FilterText to the view model's
 * FilterString. OnCreateOptionsMenu inflates the search menu and wires its SearchView to a
 * QueryTextListener that hands each string to SetFilterText. That string goes through the
 * FilterText setter, which writes FilterString only when it differs.
 */
using System;
using Android;
using Android.OS;
using Android.Views;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using VelraTra.Droid.Views.Base;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using VelraTra.Droid.Classes;
using VelraTra.Util;
using VelraTra.ViewModels.Locations;
using Android.Support.V4.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using VelraTra.Extensions;
using VelraTra.Classes;
using Android.Locations;
using VelraTra.Bookings;

namespace VelraTra.Droid.Views {
    [Activity(Label = "LocationListActivitiy", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LocationListActivitiy : BaseActivity<LocationListViewModel> {
        /// <summary>
        /// Local copy of the filter, stored even when the view model already holds the same value.
        /// </summary>
        private string _filterText;
        public string FilterText {
            get { return _filterText; }
            set {
                _filterText = value;
                // The comparison keeps a value that came from the view model through the binding
                // from being written straight back to it. For example, FilterString "ab" bound in
                // sets FilterText to "ab", and no write follows.
                if (ViewModel.FilterString != _filterText) {
                    ViewModel.FilterString = _filterText;
                }
            }
        }

        protected override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.LocationList);
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.MyToolBar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetTitle(Resource.String.LocationsTitle);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            // The binding is applied in OnCreate, before the menu exists, so FilterText already
            // mirrors FilterString when the search view starts sending text.
            var set = this.CreateBindingSet<LocationListActivitiy, LocationListViewModel>();
            set.Bind(this).For(a => a.FilterText).To(vm => vm.FilterString);
            set.Apply();
            if ((int)Build.VERSION.SdkInt >= 21) {
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(Android.Graphics.Color.Argb(255, 32, 55, 79));
                FindViewById<View>(Resource.Id.ToolbarSpace).Visibility = ViewStates.Gone;
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu) {
            MenuInflater.Inflate(Resource.Menu.search_menu, menu);
            // The cast assumes the Search item's action view is the support-library SearchView;
            // any other type would throw InvalidCastException.
            var searchView = (Android.Support.V7.Widget.SearchView)MenuItemCompat.GetActionView(menu.FindItem(Resource.Id.Search));
            searchView.SetOnQueryTextListener(new QueryTextListener(SetFilterText));

            // Returning true lets the inflated menu be shown.
            return true;
        }

        private void SetFilterText(string query) {
            FilterText = query;
        }

        public override bool OnOptionsItemSelected(IMenuItem item) {
            var id = item.ItemId;
            // Home finishes the activity directly instead of going through the view model.
            if (id == Android.Resource.Id.Home) {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

    }
}
