/*
 * Shows a month calendar for account statements that highlights dates supplied by the view model
 * and pushes the user's chosen day back to it. .NET DateTime months are 1-based and CalendarDay
 * months are 0-based, so every crossing between them adds or subtracts one. On creation, and
 * whenever the shown month changes, it runs the bound load command for the previous, current and
 * next month. The HighlightedDates setter copies the collection into the decorator and subscribes
 * to its changes, so later edits redraw the calendar.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using MaterialCalendarLibrary;
using VelraTra.ViewModels.Profile;
using VelraTra.Droid.Views.Base;
using Android.Graphics.Drawables;
using Android.Support.V4.Content.Res;
using VelraTra.Droid.Classes;
using Skyline.Classic.Classes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;

namespace VelraTra.Droid.Views
{
    /// <summary>
    /// ParentActivity gives the toolbar's up arrow its target, AccountDetailActivity.
    /// </summary>
    [Activity(Label = "UserStatementsActivity", ScreenOrientation = ScreenOrientation.Portrait, ParentActivity = typeof(AccountDetailActivity))]
    public class UserStatementsActivity : BaseActivity<UserStatementsViewModel>
    {

        DateTime _startCalendarDate;
        DateTime _endCalendarDate;
        MaterialCalendarView _calendar;
        HighlightingDecorator _decorator;

        DateTime _selectedDate;
        public DateTime SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                // The value is stored even when no view model is attached yet. It is only written
                // back when it differs, so a value arriving from the view model through the
                // binding is not pushed straight back.
                _selectedDate = value;
                if (ViewModel == null)
                    return;

                if (ViewModel.SelectedDate != _selectedDate)
                    ViewModel.SelectedDate = _selectedDate;


            }
        }

        FastObservableCollection<DateTime> _highlightedDates;
        public FastObservableCollection<DateTime> HighlightedDates
        {
            get { return _highlightedDates; }
            set
            {
                _highlightedDates = value;
                // The decorator's set is rebuilt from scratch. This relies on OnCreate creating
                // _decorator and _calendar before the binding set is applied. A DateTime in March
                // (Month 3) becomes a CalendarDay with month 2.
                _decorator.HighlightedDates.Clear();
                foreach (DateTime item in _highlightedDates)
                {
                    _decorator.HighlightedDates.Add(new CalendarDay(item.Year, item.Month - 1, item.Day));
                }

                // Subscribing keeps the highlights in step when the view model adds to or removes
                // from this collection after assigning it.
                _highlightedDates.CollectionChanged += HighlightedDates_CollectionChanged;

                // The calendar does not watch the decorator's set, so it must be told to re-run
                // its decorators before the new highlights appear.
                _calendar.InvalidateDecorators();
            }
        }

        void HighlightedDates_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            _decorator.HighlightedDates.Clear();
            foreach (DateTime item in _highlightedDates)
            {
                _decorator.HighlightedDates.Add(new CalendarDay(item.Year, item.Month - 1, item.Day));
            }

            _calendar.InvalidateDecorators();
        }

        public IMvxCommand LoadDataForMonthCommand { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_user_statements);

            // API 21 (Lollipop) is the first level with SetStatusBarColor. There the real status
            // bar is tinted, and the placeholder statusBarView used on older versions is hidden.
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(Color.Argb(255, 32, 55, 79));

                FindViewById<Android.Views.View>(Resource.Id.statusBarView).Visibility = ViewStates.Gone;
            }

            Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            Drawable drawable = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.back_arrow, null);
            drawable.SetColorFilter(Color.White, PorterDuff.Mode.SrcAtop);
            SupportActionBar.SetHomeAsUpIndicator(drawable);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            FindViewById<TextView>(Resource.Id.tvTitle).SetText(Resource.String.ACCOUNT_STATEMENTS_TITLE);

            _decorator = new HighlightingDecorator(ResourcesCompat.GetDrawable(Resources, Resource.Drawable.circle_blue, null));
            _calendar = FindViewById<MaterialCalendarView>(Resource.Id.calendarView);
            // Single selection means each tap replaces the previously selected day, which raises
            // DateChanged.
            _calendar.SelectionMode = MaterialCalendarView.SelectionModeSingle;
            _calendar.DateChanged += OnDateChanged;
            _calendar.MonthChanged += MonthChanged;
            _calendar.AddDecorator(_decorator);

            var selectedDate = DateTime.Today;
            // Today is preselected and shown. Month - 1 converts to CalendarDay's 0-based month.
            _calendar.SelectedDate = new CalendarDay(selectedDate.Year, selectedDate.Month - 1, selectedDate.Day);
            _calendar.CurrentDate = new CalendarDay(selectedDate.Year, selectedDate.Month - 1, selectedDate.Day);
            _calendar.ShowOtherDates = MaterialCalendarView.ShowAll;

            // The bindings are applied only after the calendar and decorator exist, because the
            // HighlightedDates setter uses both.
            var set = this.CreateBindingSet<UserStatementsActivity, UserStatementsViewModel>();
            set.Bind(this).For(f => f.SelectedDate).To(vm => vm.SelectedDate);
            set.Bind(this).For(f => f.LoadDataForMonthCommand).To(vm => vm.LoadDataForMonthCommand);
            set.Bind(this).For(f => f.HighlightedDates).To(vm => vm.HighlightedDates);
            set.Apply();

            var now = DateTime.Today;
            // This runs after set.Apply() because the command is null until bound. The
            // null-conditional skips loading when the view model supplies no command.
            LoadDataForMonthCommand?.Execute(now.AddMonths(-1));
            LoadDataForMonthCommand?.Execute(now);
            LoadDataForMonthCommand?.Execute(now.AddMonths(1));

        }

        void MonthChanged(object sender, MonthChangedEventArgs e)
        {
            // Adding one converts the 0-based CalendarDay month back. For example, CalendarDay
            // month 11 becomes DateTime month 12.
            DateTime dateReturned = new DateTime(e.P1.Year, e.P1.Month + 1, e.P1.Day);

            LoadDataForMonthCommand?.Execute(dateReturned.AddMonths(-1));
            LoadDataForMonthCommand?.Execute(dateReturned);
            LoadDataForMonthCommand?.Execute(dateReturned.AddMonths(1));
        }

        void OnDateChanged(object sender, DateSelectedEventArgs e)
        {
            var month = e.P1.Month + 1;
            // Assigning the property rather than the field pushes the date to the view model
            // through the setter.
            SelectedDate = new DateTime(e.P1.Year, month, e.P1.Day);
        }
    }
}
