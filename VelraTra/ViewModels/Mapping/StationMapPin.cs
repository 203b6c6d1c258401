/*
 * Extends a selectable map pin with a station's status, picking its icon pair and label from that
 * status and from whether docks or bikes are being shown; constructors fill position and identity,
 * and LoadStatusInfo stores a status then recomputes the display.
 */
using VelraTra.Models;
using VelraTra.Models.Gbfs;

namespace VelraTra.ViewModels.Mapping
{
	public class StationMapPin : SelectableMapPin
    {
		public const string BLUE_PIN_NAME = "blue_pin";
		public const string GRAY_PIN_NAME = "grey_pin";
		public const string BLUE_PIN_NAME_SELECTED = "selected_pin";
		public const string GRAY_PIN_NAME_SELECTED = "grey_selected_pin";

		public StationStatusItem Model;

		string _numBikes;
		string _numDocks;

		public StationStatusItem StationStatus { get { return Model; } }
		public string NumBikes 
		{ 
			get { return _numBikes; }
			set
			{
				_numBikes = value;
				RaisePropertyChanged(() => NumBikes);
			}
		}

		public string NumDocks 
		{ 
			get { return _numDocks; }
			set
			{
				_numDocks = value;
				RaisePropertyChanged(() => NumDocks);
			}
		}


		public void SetIsDocksVisible(bool showDocks)
		{
			// Gray with label X when status is missing, the station is not installed, or the shown
			// count's action (renting for bikes, returning for docks) is off; && binds tighter
			// than || here.
			if (Model == null || !Model.IsInstalled || !showDocks && !Model.IsRenting || showDocks && !Model.IsReturning)
			{
				CustomIconName = GRAY_PIN_NAME;
				SelectedIconName = GRAY_PIN_NAME_SELECTED;
				MarkerLabel = "X";

				return;
			}

			MarkerLabel = showDocks ? Model.DocksAvailableCount.ToString() : Model.BikesAvailableCount.ToString();
			// A zero count, e.g. no bikes left, keeps the number as the label but grays the pin.
			if (MarkerLabel == "0")
			{
				CustomIconName = GRAY_PIN_NAME;
				SelectedIconName = GRAY_PIN_NAME_SELECTED;
				return;
			}

			CustomIconName = BLUE_PIN_NAME;
			SelectedIconName = BLUE_PIN_NAME_SELECTED;
		}

		public StationMapPin(StationInformationItem station)
		{
			Name = station.Name;
			Latitude = (double)station.Latitude;
			Longitude = (double)station.Longitude;
			Id = station.StationId;
		}

		public StationMapPin(StoredStationModel s)
		{
			Name = s.Name;
			Latitude = s.Lat;
			Longitude = s.Lon;
			Id = s.Station_Id;
			Model = s.Model;
		}

		public void LoadStatusInfo(StationStatusItem status, bool showDocks)
		{
			Model = status;
			SetIsDocksVisible(showDocks);
		}
    }
}
