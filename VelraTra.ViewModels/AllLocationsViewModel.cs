/*
 * Lists the systems from the portal repository and lets the user narrow them with a text filter
 * and pick one. Loaded summaries go into a source list whose change stream is filtered, sorted and
 * bound to FilteredItems on the UI thread. The filter reacts to changes of Filter. LoadData fills
 * the list, and SelectSystem hands ProgramId to the shared selected-system manager.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Reactive;
using System.Reactive.Linq;

using VelraTra.API.Interfaces;
using VelraTra.Core.Models.System;
using VelraTra.ViewModels.Managers;

using DynamicData;
using DynamicData.Binding;

using ReactiveUI;


namespace VelraTra.ViewModels
{
    public class AllLocationsViewModel : ReactiveViewModelBase
    {
        #region Private Variables
        private readonly IPortalRepository _portalRepository;
        private readonly ISelectedSystemManager _selectedSystemManager;

        private string? _filter;
        private string? _token;
        private string? _programId;
        /// <summary>
        /// Holds the full, unfiltered set of summaries; views only see FilteredItems.
        /// </summary>
        private SourceList<SystemSummary> _items;
        private ReadOnlyObservableCollection<SystemSummary>? _filteredItems;
        #endregion Private Variables


        #region Public Variables
        public string? ProgramId
        {
            get { return _programId; }
            set { this.RaiseAndSetIfChanged(ref _programId, value); }
        }
        public string? Filter
        {
            get { return _filter; }
            set { this.RaiseAndSetIfChanged(ref _filter, value); }
        }

        public ICommand? ManualSystemSelection => _selectedSystemManager.ManualSystemSelection;

        public ReactiveCommand<Unit, Unit>? LoadDataCommand { get; set; }

        private ReactiveCommand<Unit, Unit> UpdateSelectedSystemCommand { get; set; }

        public ReadOnlyObservableCollection<SystemSummary>? FilteredItems => _filteredItems;
        #endregion Public Variables

        #region Constructor
        public AllLocationsViewModel(
            IPortalRepository portalRepository,
            ISelectedSystemManager selectedSystemManager)
        {
            _portalRepository = portalRepository;
            _selectedSystemManager = selectedSystemManager;

            _items = new SourceList<SystemSummary>();
            // Filtering comes before sorting so only matching items are ordered. ObserveOn comes
            // before Bind so the bound collection is only changed on the main thread.
            _items
                .Connect()
                .Filter(this.WhenAnyValue(
                            x => x.Filter)
                        .Throttle(TimeSpan.FromMilliseconds(250))
                        .Select(term => term?.Trim())
                        .DistinctUntilChanged()
                        .Select(filter =>
                        {
                            return new Func<SystemSummary, bool>(item =>
                            {
                                if (string.IsNullOrWhiteSpace(filter))
                                {
                                    return true;
                                }

                                // Case-insensitive prefix match on either the name or the city.
                                // With filter "sp", a system whose name or city begins with "Sp"
                                // is kept, while one that only contains "sp" later in the text is
                                // dropped.
                                return item.Name.StartsWith(filter, StringComparison.OrdinalIgnoreCase) || item.City.StartsWith(filter, StringComparison.OrdinalIgnoreCase);
                            });
                        }))
                .Sort(SortExpressionComparer<SystemSummary>.Ascending(item => item.FormattedLocation))
                .ObserveOn(RxApp.MainThreadScheduler)
                .Bind(out _filteredItems)
                .DisposeMany()
                .Subscribe();

            // Does nothing when ProgramId is null, empty or whitespace.
            UpdateSelectedSystemCommand = ReactiveCommand.CreateFromTask<Unit>(async _ =>
            {                    
                if (!string.IsNullOrWhiteSpace(ProgramId))
                {
                    await _selectedSystemManager.SelectSystem(ProgramId, false, false);
                }                
            });
        }
        #endregion Constructor

        #region Public Methods  

        /// <summary>
        /// Creates a fresh LoadDataCommand on each call and runs it. The fetched summaries replace
        /// the list contents inside one Edit, so the pipeline sees a single change set rather than
        /// a clear followed by separate adds.
        /// </summary>
        public async Task LoadData()
        {
            LoadDataCommand = ReactiveCommand.CreateFromTask<Unit>(async _ =>
            {
                var systemSummaries = await _portalRepository.GetSystemSummaries();
                this._items.Edit(list =>
                {
                    list.Clear();
                    list.AddRange(systemSummaries);

                });
            });

            await LoadDataCommand.Execute();
        }

        public async Task SelectSystem()
        {
            await UpdateSelectedSystemCommand!.Execute();
        }

        public void SetSwitchingLocationsFlag()
        {
            _selectedSystemManager.IsSwitchingLocations = true;
        }
        #endregion Public Methods
    }
}
