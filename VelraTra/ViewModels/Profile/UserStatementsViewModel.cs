using System;
using System.Collections.Generic;
using System.Linq;
using Skyline.Classic.Classes;
using System.Threading.Tasks;
using VelraTra.Models;
using VelraTra.Services.QuaraVel;
using VelraTra.Classes;
using VelraTra.Classes.Languages;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Core.ViewModels;

namespace VelraTra.ViewModels.Profile
{
    /// <summary>
    /// Shows a member's statements on a calendar. Each month is fetched once per instance and
    /// cached under a "year/month" key; the month is not zero-padded, so the keys for month 7 and
    /// month 07 are identical.
    /// </summary>
    public class UserStatementsViewModel : BaseViewModel
    {
        /// <summary>
        /// A key holding null means the fetch for that month has started but not finished. It also
        /// means the fetch produced nothing, because the null entry stays in place.
        /// </summary>
        private Dictionary<string, List<UserStatementDetailViewModel>> _userStatementsDictionary;

        /// <summary>
        /// Guards access to the dictionary from the background update and the UI thread.
        /// </summary>
        private readonly object _dictionaryLock = new object();

        private DateTime _selectedDate;
        /// <summary>
        /// The selected date
        /// </summary>
        public DateTime SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                if (_selectedDate != value)
                {
                    _selectedDate = value;
                    RaisePropertyChanged(() => SelectedDate);
                    // This runs in the background without being awaited, so the setter returns
                    // before the day's statements are loaded. Setting the same date again does not
                    // reload.
                    Task.Run(() => this.UpdateSelectedDayUserStatements());
                }
            }
        }

        private FastObservableCollection<DateTime> _highlightedDates;
        /// <summary>
        /// The list of dates to highlight
        /// </summary>
        public FastObservableCollection<DateTime> HighlightedDates
        {
            get { return _highlightedDates; }
            set
            {
                _highlightedDates = value;
                RaisePropertyChanged(() => HighlightedDates);
            }
        }

        private FastObservableCollection<UserStatementDetailViewModel> _selectedDayUserStatements;
        /// <summary>
        /// The user statements for the selected day
        /// </summary>
        public FastObservableCollection<UserStatementDetailViewModel> SelectedDayUserStatements
        {
            get { return _selectedDayUserStatements; }
            set
            {
                _selectedDayUserStatements = value;
                RaisePropertyChanged(() => SelectedDayUserStatements);
            }
        }

        /// <summary>
        /// The command to fetch user statements when the calendar is changed to a different month
        /// </summary>
        public IMvxCommand LoadDataForMonthCommand
        {
            get
            {
                // A new command instance is built on every read of this property.
                return new MvxCommand<DateTime>(async dt =>
                {
                    await FetchUserStatementsForMonth(dt.Year, dt.Month);
                });
            }
        }

        /// <summary>
        /// Constructor for the ViewModel. Initializes values and fetches data 
        /// so it's available when user navigates to the page.
        /// </summary>
        public UserStatementsViewModel()
        {
            // The collections must exist before SelectedDate is assigned. That assignment starts a
            // background update that writes to them.
            _userStatementsDictionary = new Dictionary<string, List<UserStatementDetailViewModel>>();
            SelectedDayUserStatements = new FastObservableCollection<UserStatementDetailViewModel>();
            HighlightedDates = new FastObservableCollection<DateTime>();
            // The backing field starts at DateTime.MinValue, so this assignment always differs
            // from it. It therefore triggers loading of the current month during construction.
            SelectedDate = DateTime.Today;
        }

        /// <summary>
        /// Fetches the new list of user statements when a user selects a new date on the calendar
        /// </summary>
        /// <returns>void</returns>
        private async Task UpdateSelectedDayUserStatements()
        {
            // This returns null while another fetch for the same month is in flight. In that case
            // the list is left as it is until that fetch finishes.
            var date = this.SelectedDate;
            var userStatements = await GetUserStatementsFromDictionary(date.Year, date.Month);
            if (userStatements == null)
            {
                return;
            }

            Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(() =>
                {
                    if (this.SelectedDate != date)
                    {
                        return;
                    }
                    // Only the day is compared, because the list already belongs to the selected
                    // year and month.
                    this.SelectedDayUserStatements.AddItems(userStatements.Where(t => t.AssessedDate.Day == date.Day), true);
                    RaisePropertyChanged(() => SelectedDayUserStatements);
                });
        }

        /// <summary>
        /// Fetches the user statements for a specific month and year
        /// </summary>
        /// <param name="year">The year of the statement dates</param>
        /// <param name="month">The month of the statemnt dates</param>
        /// <returns>void</returns>
        private async Task FetchUserStatementsForMonth(int year, int month)
        {
            // Months already in the dictionary are skipped, including those still loading.
            if (UserStatementsHaveBeenFetched(year, month))
            {
                return;
            }

            try
            {
                IsLoading = true;
                // A null placeholder is stored before the request. A second call for the same
                // month then returns early instead of requesting it again.
                AddUserStatementsToDictionary(year, month, null);

                var result = await ServiceCaller.CallService(() => AccountService.GetUserStatements(year, month));
                var userStatements = result;
                if (userStatements == null)
                {
                    // If the service returns nothing, the null placeholder stays. That month is
                    // not requested again by this instance.
                    return;
                }

                var viewModelListToAdd = new List<UserStatementDetailViewModel>();
                foreach (var item in userStatements)
                {
                    viewModelListToAdd.Add(new UserStatementDetailViewModel(item));
                }

                AddUserStatementsToDictionary(year, month, viewModelListToAdd);
                if (this.SelectedDate.Year == year && this.SelectedDate.Month == month)
                {
                    await UpdateSelectedDayUserStatements();
                }
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Checks to see if user statements have been fetched for a specific month and year
        /// </summary>
        /// <param name="year">The year of the statement dates</param>
        /// <param name="month">The month of the statemnt dates</param>
        /// <returns>True if the user statements have been fetched. False otherwise</returns>
        private bool UserStatementsHaveBeenFetched(int year, int month)
        {
            string key = string.Format("{0}/{1}", year, month);
            lock (_dictionaryLock)
            {
                if (_userStatementsDictionary.ContainsKey(key))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds user statements to the dictionary for caching. The dictionary is keyed 
        /// off of a year/month combination.
        /// </summary>
        /// <param name="year">The year to add the user statements for</param>
        /// <param name="month">The month to add the user statements for</param>
        /// <param name="userStatements">The list of user statements to add</param>
        /// <returns>void</returns>
        private void AddUserStatementsToDictionary(int year, int month, List<UserStatementDetailViewModel> userStatements)
        {
            string key = string.Format("{0}/{1}", year, month);
            lock (_dictionaryLock)
            {
                if (_userStatementsDictionary.ContainsKey(key))
                {
                    _userStatementsDictionary[key] = userStatements;
                    // This runs for a null list as well. UpdateHighlightedDates returns without doing
                    // anything in that case.
                    this.UpdateHighlightedDates(year, month, userStatements);
                }
                else
                {
                    _userStatementsDictionary.Add(key, userStatements);
                    this.UpdateHighlightedDates(year, month, userStatements);
                }
            }
        }

        /// <summary>
        /// Updates the list of dates to highlight on the calendar
        /// </summary>
        /// <param name="year">The year of the dates</param>
        /// <param name="month">The month of the dates</param>
        /// <param name="userStatements">The user statements of a specific month and year</param>
        /// <returns>void</returns>
        private void UpdateHighlightedDates(int year, int month, List<UserStatementDetailViewModel> userStatements)
        {
            // Null is the in-flight placeholder, so there is nothing to highlight yet.
            if (userStatements == null)
            {
                return;
            }

            List<DateTime> dates = new List<DateTime>();
            foreach (UserStatementDetailViewModel userStatement in userStatements)
            {
                // Only one highlight is added per day, however many statements fall on it.
                if (dates.Any(d => d.Day == userStatement.AssessedDate.Day))
                {
                    continue;
                }

                // The date is built from the requested year and month. Only the day is taken from
                // the statement.
                dates.Add(new DateTime(year, month, userStatement.AssessedDate.Day));
            }

            // The collection is bound to the calendar, so it is changed on the main thread.
            Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(() =>
            {
                this.HighlightedDates.AddItems(dates);
                RaisePropertyChanged(() => HighlightedDates);
            });
        }

        /// <summary>
        /// Gets the list of user statements from the dictionary. If it doesn't exist we need to 
        /// fetch it from the service.
        /// </summary>
        /// <param name="year">The year of the user statements to display</param>
        /// <param name="month">The month of the user statements to display</param>
        /// <returns>A list of user statements for a given year and month</returns>
        private async Task<List<UserStatementDetailViewModel>> GetUserStatementsFromDictionary(int year, int month)
        {
            string key = string.Format("{0}/{1}", year, month);
            lock (_dictionaryLock)
            {
                if (_userStatementsDictionary.ContainsKey(key))
                {
                    return _userStatementsDictionary[key];
                }
            }

            // After the fetch, the key always exists, possibly holding null. The recursive call
            // therefore returns on its first check.
            await FetchUserStatementsForMonth(year, month);
            return await GetUserStatementsFromDictionary(year, month);
        }
    }

    /// <summary>
    /// The user statement view model that gets displayed on the user statements with a bar chart panel
    /// </summary>
    public class UserStatementDetailViewModel : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// The culture info object to use for our currency
        /// </summary>
        private System.Globalization.CultureInfo _culture;

        private string _programName;
        /// <summary>
        /// The name of a program category (QuaraVel Membership, e-Bike Membership, etc)
        /// </summary>
        public string ProgramName
        {
            get { return _programName; }
            set
            {
                _programName = value;
                RaisePropertyChanged(() => ProgramName);
            }
        }

        private DateTime _assessedDate;
        /// <summary>
        /// The date that this user statement was created
        /// </summary>
        public DateTime AssessedDate
        {
            get { return _assessedDate; }
            set
            {
                _assessedDate = value;
                RaisePropertyChanged(() => AssessedDate);
            }
        }

        private string _itemName;
        /// <summary>
        /// The description of the transaction
        /// </summary>
        public string ItemName
        {
            get { return _itemName; }
            set
            {
                _itemName = value;
                RaisePropertyChanged(() => ItemName);
            }
        }

        private double _itemAmount;
        /// <summary>
        /// The monetary value of the transaction
        /// </summary>
        public double ItemAmount
        {
            get { return _itemAmount; }
            set
            {
                _itemAmount = value;
                RaisePropertyChanged(() => ItemAmount);
                // ItemAmountFormatted is derived from ItemAmount, so it is raised here as well.
                RaisePropertyChanged(() => ItemAmountFormatted);
            }
        }

        /// <summary>
        /// The item amount nicely formatted
        /// </summary>
        public string ItemAmountFormatted
        {
            // This uses the cloned culture, so negative amounts follow the pattern set in the
            // constructor.
            get { return ItemAmount.ToString("c", _culture); }
        }

        private string _itemType;
        /// <summary>
        /// The type of transaction (credit, debit, etc)
        /// </summary>
        public string ItemType
        {
            get { return _itemType; }
            set
            {
                _itemType = value;
                RaisePropertyChanged(() => ItemType);
            }
        }

        /// <summary>
        /// Constructor for the view model
        /// </summary>
        /// <param name="userStatement">The user statement object from the service</param>
        public UserStatementDetailViewModel(UserStatementResponse userStatement)
        {
            // A new culture is built from the current one's name so that its NumberFormat can be
            // changed. The current culture's own format may be read-only.
            _culture = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name);
            // Pattern 1 puts a leading minus before the symbol. For example, -5 shows as "-$5.00"
            // in en-US instead of in parentheses.
            _culture.NumberFormat.CurrencyNegativePattern = 1;

            this.AssessedDate = userStatement.AssessedDate;
            this.ProgramName = userStatement.ProgramName;
            this.ItemName = userStatement.ItemName;
            this.ItemAmount = userStatement.ItemAmount;
            this.ItemType = userStatement.ItemType;
        }
    }
}
