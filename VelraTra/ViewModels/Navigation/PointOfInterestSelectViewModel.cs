using System.Collections.Generic;
using System.Linq;
using Skyline.Classic.Classes;
using VelraTra.Classes.Languages;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using VelraTra.Classes.Messages;
using System.Threading.Tasks;
using VelraTra.Services.Mapping;
using MvvmCross.Platform;
using System.Threading;
using MvvmCross.Platform.Core;
using VelraTra.Classes;
using VelraTra.Services.Gbfs;
using VelraTra.Models.Gbfs;
using VelraTra.Models;

namespace VelraTra.ViewModels.Navigation
{
    /// <summary>
    /// Lets the user pick a station or place. Stations are filtered locally on every change of
    /// text, and places come from a debounced remote search.
    /// </summary>
    public class PointOfInterestSelectViewModel : BaseViewModel
    {
        /// <summary>
        /// The mvx messenger
        /// </summary>
        private IMvxMessenger _messenger;
        private List<StationInformationItem> _stations;
        /// <summary>
        /// This is the time in milliseconds to wait after the last text change before querying the
        /// remote POI service.
        /// </summary>
        private const int TIME_FINISH_TYPING_TO_SEARCH = 1000;

        /// <summary>
        /// Cancels the previous pending search when the search text changes
        /// </summary>
        private CancellationTokenSource _previousCancellationTokenSource;

        /// <summary>
        /// List of results to display
        /// </summary>
        private FastObservableCollection<PoiSearchResultViewModel> _searchResults;

        /// <summary>
        /// Gets or sets the search results.
        /// </summary>
        /// <value>
        /// The search results.
        /// </value>
        public FastObservableCollection<PoiSearchResultViewModel> SearchResults
        {
            get { return _searchResults; }
            set
            {
                _searchResults = value;
                RaisePropertyChanged(() => SearchResults);
            }
        }

        /// <summary>
        /// Text used for detemining search results
        /// </summary>
        private string _searchText;

        /// <summary>
        /// Gets or sets the search text.
        /// </summary>
        /// <value>
        /// The search text.
        /// </value>
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                RaisePropertyChanged(() => SearchText);
                // Every assignment searches again, even when the text has not changed.
                Search();
            }
        }

        /// <summary>
        /// Determine if the view is loading results
        /// </summary>
        private bool _isLoading;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is loading.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is loading; otherwise, <c>false</c>.
        /// </value>
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }

        /// <summary>
        /// Gets the item selected command.
        /// </summary>
        /// <value>
        /// The item selected command.
        /// </value>
        public IMvxCommand ItemSelectedCommand
        {
            get
            {
                // The search text is logged and the selection is published before the view closes.
                // Subscribers get the message while this instance still exists.
                return new MvxCommand<SelectedPoi>(message =>
                    {
                        // fire analytics event
                        VellelorAnswers.LogSearch("Directions", this.SearchText);

                        var selectedMessage = new PoiSelectedMessage(
                           this,
                           message.IsStation,
                           message.IsSearch,
                           message.Coordinate,
                           message.Title,
                           message.StationId);
                        _messenger.Publish(selectedMessage);
                        this.Close(this);
                    });
            }
        }

        /// <summary>
        /// Command that will get the directions for the clicked search result
        /// </summary>
        public IMvxCommand RouteCommand
        {
            get
            {
                return new MvxCommand<DirectionsModel>(directions =>
                    {
                        var directionMessage = new PoiRouteMessage(this, directions);
                        this._messenger.Publish(directionMessage);
                        this.Close(this);
                    });
            }
        }

        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    this.Close(this);
                });
            }
        }

        /// <summary>
        /// Searches for POIs based on the current search text using the mapping service
        /// </summary>
        private void Search()
        {
            // Stations are available only after Init has loaded them. Before that, only the remote
            // search runs.
            if (_stations != null)
            {
                // Whitespace or empty text keeps every station. Otherwise the name match ignores
                // case.
                var quaravelPoi = _stations.Where(s => string.IsNullOrWhiteSpace(_searchText) || s.Name.ToLower().Contains(_searchText.ToLower()))
                .Select(r => new PoiSearchResultViewModel
                {
                    Name = r.Name,
                    Address = r.Address, 
                    IsStation = true,
                    StationId = r.StationId,
                    Coordinate = new Coordinates((double)r.Latitude, (double)r.Longitude)
                });

                // Stations are sorted nearest first only when a current location is known.
                // Otherwise they keep the service's order.
                if (QuaraVelLocationHelper.Instance.CurrentLocation != null)
                {
                    quaravelPoi = quaravelPoi.OrderBy(poi => 
                        Helpers.Instance.Distance(
                            poi.Coordinate.Latitude, 
                            poi.Coordinate.Longitude, 
                            QuaraVelLocationHelper.Instance.CurrentLocation.Latitude, 
                            QuaraVelLocationHelper.Instance.CurrentLocation.Longitude));
                }

                // Station results are replaced synchronously on each text change. Remote results
                // for the same text are added later.
                this.SearchResults.AddItems(quaravelPoi, true);
            }

            // Empty text never queries the remote service. It shows stations only.
            if (!string.IsNullOrWhiteSpace(this.SearchText))
            {
                if (this._previousCancellationTokenSource != null)
                {
                    // Cancelling marks the pending search stale. That search checks the token
                    // after its delay and again before it touches the list.
                    this._previousCancellationTokenSource.Cancel();
                }

                this._previousCancellationTokenSource = new CancellationTokenSource();
                var cancellationToken = this._previousCancellationTokenSource.Token;
                this.IsLoading = true;
                Task.Run(async () =>
                {
                    // Each keystroke cancels the previous wait, so only text left unchanged for
                    // the full delay reaches the service.
                    await Task.Delay(TIME_FINISH_TYPING_TO_SEARCH);
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    // The search is centred on the selected location in the settings, not the
                    // device's current location.
                    ServiceResult<List<PoiSearchResultViewModel>> poiResults = await Mvx.Resolve<IPoiService>().GetPoiForLocation(VellelorSettings.Instance.SelectedLocation.LocationModel.Latitude, VellelorSettings.Instance.SelectedLocation.LocationModel.Longitude, this.SearchText);

                    Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(() =>
                    {
                        // A newer search may have started while the request ran. Its results take
                        // precedence, so stale ones are dropped here.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            return;
                        }

                        if (string.IsNullOrWhiteSpace(poiResults.ErrorMessage) && poiResults.Result != null)
                        {
                            // The remote results are appended after the station results that are
                            // already shown.
                            this.SearchResults.AddItems(poiResults.Result);
                        }
                    
                        this.IsLoading = false;
                    });
                });
            }
            else if (this._previousCancellationTokenSource != null)
            {
                this._previousCancellationTokenSource.Cancel();
                this.IsLoading = false;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PointOfInterestSelectViewModel" /> class.
        /// </summary>
        /// <param name="messenger">The MVX messenger.</param>
        public PointOfInterestSelectViewModel(IMvxMessenger messenger)
        {
            _messenger = messenger;
        }

        public async void Init()
        {
            // The collection is created here, before the first Search. With empty text, that first
            // Search fills it with every station.
            this.SearchResults = new FastObservableCollection<PoiSearchResultViewModel>();
            var services = new GbfsApiService();
            var stationsResult = await ServiceCaller.CallService(services.GetStationInformationAsync);
            var stations = stationsResult;
            if (stations == null || stations.Stations == null)
            {
                return;
            }

            this._stations = stations.Stations;
            this.Search();
        }
    }

    /// <summary>
    /// A search result object to display in the specified list item template
    /// </summary>
    public class PoiSearchResultViewModel
    {
        /// <summary>
        /// Name of the search result
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Address of the search result
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        public string Address { get; set; }

        /// <summary>
        /// Whether the result should show the select button
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is search; otherwise, <c>false</c>.
        /// </value>
        public bool IsSearch { get; set; }

        /// <summary>
        /// Whether the result should show the point of interest location pin
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is poi; otherwise, <c>false</c>.
        /// </value>
        public bool IsPoi { get; set; }

        /// <summary>
        /// Whether the result should show the recent search location pin
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is recent search; otherwise, <c>false</c>.
        /// </value>
        public bool IsRecentSearch { get; set; }

        /// <summary>
        /// Whether the result should show the station address pin
        /// </summary>
        public bool IsStation { get; set; }

        /// <summary>
        /// Station id for the search result
        /// </summary>
        public string StationId { get; set; }

        /// <summary>
        /// Latitude and longitdue of the search result
        /// </summary>
        /// <value>
        /// The coordinates.
        /// </value>
        public ICoordinate Coordinate { get; set; }
    }
}
