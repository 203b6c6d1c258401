/*
 * Holds a station's fixed details and its current StationStatus, with copy helpers for both.
 * Station raises change notices for Name and Status through SetField. StationStatus and
 * BikeTypeCounts are plain data that raise none, so listeners only hear of new counts when a whole
 * new status object is assigned.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using VelraTra.Core.Models.Bike;

namespace VelraTra.Core.Models.Kiosk
{
	/// <summary>
	/// A station with its live status; the counts follow Status, and a new Status is signalled
	/// together with them.
	/// </summary>
	public class Station : ModelBase
	{
		private string _name;
		private StationStatus _status;

		public int KioskId { get; set; }
		public string StationId { get; set; }
		public int ProgramId { get; set; }
		public string Name { get => _name; set => SetField(ref _name, value); }
		public string Address { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public bool IsV3Station { get; set; }

		public StationStatus Status
		{
			get => _status;
			set
			{
				// BikesAvailable and DocksAvailable have no setters, so their notices are raised
				// here, right after Status itself.
				if (SetField(ref _status, value))
				{
					OnPropertyChanged(nameof(BikesAvailable));
					OnPropertyChanged(nameof(DocksAvailable));
				}
			}
		}

		/// <summary>
		/// Derived and left out of JSON; a station with no status shows 0.
		/// </summary>
		[JsonIgnore]
		public int BikesAvailable => Status?.BikesAvailable ?? 0;

		[JsonIgnore]
		public int DocksAvailable => Status?.DocksAvailable ?? 0;
	}

	/// <summary>
	/// Live state of one station: the bikes at its docks and the free docks.
	/// </summary>
	public class StationStatus
	{
		public string StationId { get; set; }
		public bool IsInstalled { get; set; }
		public bool IsInService { get; set; }
		public int BikesAvailable { get; set; }
		public int DocksAvailable { get; set; }
		public List<BikeInfo> AvailableBikes { get; set; } = new List<BikeInfo>();
		public BikeTypeCounts AvailableBikeTypeCounts { get; set; } = new BikeTypeCounts();
	}

	public class BikeTypeCounts
	{
		public int ElectricBikes { get; set; }
	}

	public static class StationExtension
	{
		/// <summary>
		/// Deep copy; the status and its bikes are copied too.
		/// </summary>
		public static Station Clone(this Station station)
		{
			// Assigning Status in the initializer goes through its setter, so the copy raises its
			// notices before anyone can subscribe.
			return new Station
			{
				KioskId = station.KioskId,
				StationId = station.StationId,
				ProgramId = station.ProgramId,
				Name = station.Name,
				Address = station.Address,
				Latitude = station.Latitude,
				Longitude = station.Longitude,
				IsV3Station = station.IsV3Station,
				Status = station.Status?.Clone()
			};
		}

		public static StationStatus Clone(this StationStatus stationStatus)
		{
			// A null bike list stays null, while a null type-count object becomes a fresh one with
			// ElectricBikes 0; each bike is copied through BikeInfo's Clone.
			return new StationStatus
			{
				StationId = stationStatus.StationId,
				IsInstalled = stationStatus.IsInstalled,
				IsInService = stationStatus.IsInService,
				BikesAvailable = stationStatus.BikesAvailable,
				DocksAvailable = stationStatus.DocksAvailable,
				AvailableBikes = stationStatus.AvailableBikes?.Select(b => b.Clone()).ToList(),
				AvailableBikeTypeCounts = new BikeTypeCounts { ElectricBikes = stationStatus.AvailableBikeTypeCounts?.ElectricBikes ?? 0 }
			};
		}
	}
}
