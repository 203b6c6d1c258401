using VelraTra.Models;
using VelraTra.Models.Gbfs;

namespace VelraTra.ViewModels.Mapping
{
    /// <summary>
    /// Extension of map pin specified for individual free bicycles
    /// </summary>
    public class FreeBikeMapPin : SelectableMapPin
    {
        /// <summary>
        /// The pin name for a free bike
        /// </summary>
        public const string FreeBikePinName = "single_bike";

        /// <summary>
        /// The pin name for a selected free bike 
        /// </summary>
        public const string FreeBikeSelectedPinName = "single_bike_selected";

        /// <summary>
        /// Bike ID to display on the map pin
        /// </summary>
        private string _bikeVisibleId;

        /// <summary>
        /// Gets or sets the bike visible id.
        /// </summary>
        /// <value>
        /// The bike visible id.
        /// </value>
        public string BikeVisibleId
        {
            get { return _bikeVisibleId; }
            set
            {
                _bikeVisibleId = value;
                // FreeBikeDisplayText falls back to this id, so it is raised along with Name.
                RaisePropertyChanged(() => Name);
                RaisePropertyChanged(() => FreeBikeDisplayText);
            }
        }

        /// <summary>
        /// The location of the free bike
        /// </summary>
        private string _location;

        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        /// <value>
        /// The location.
        /// </value>
        public string Location
        {
            get { return _location; }
            set
            {
                _location = value;
                // The display text prefers the location, so it changes with this value.
                RaisePropertyChanged(() => FreeBikeDisplayText);
            }
        }

        /// <summary>
        /// Whether or not the bike is reserved
        /// </summary>
        private bool _isReserved;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is reserved.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is reserved; otherwise, <c>false</c>.
        /// </value>
        public bool IsReserved
        {
            get { return _isReserved; }
            set
            {
                _isReserved = value;
                RaisePropertyChanged(() => IsReserved);
            }
        }

        /// <summary>
        /// Whether or not the bike is disabled
        /// </summary>
        private bool _isDisabled;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is disabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is disabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsDisabled
        {
            get { return _isDisabled; }
            set
            {
                _isDisabled = value;
                RaisePropertyChanged(() => IsDisabled);
            }
        }

        /// <summary>
        /// The text is the location when one is set, and the bike id otherwise.
        /// </summary>
        public string FreeBikeDisplayText
        {
            get
            {
                if(!string.IsNullOrEmpty(_location))
                {
                    return this._location;
                }
                return this._bikeVisibleId;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FreeBikeMapPin"/> class.
        /// </summary>
        /// <param name="bike">The bike.</param>
        public FreeBikeMapPin(FreeBike bike)
        {
            // The chained assignment sets BikeVisibleId first and then Name to the same bike id.
            this.Name = this.BikeVisibleId = bike.BikeId;
            this.Id = bike.BikeId;
            this.Latitude = bike.Latitude;
            this.Longitude = bike.Longitude;
            this.IsReserved = bike.IsReserved;
            this.IsDisabled = bike.IsDisabled;
            this.CustomIconName = FreeBikePinName;
            this.SelectedIconName = FreeBikeSelectedPinName;
            this.MarkerLabel = "X";
            // A label is assigned but hidden, so the pin shows only its icon.
            this.DisplayMarkerLabel = false;
        }
    }
}
