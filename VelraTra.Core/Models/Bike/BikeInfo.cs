namespace VelraTra.Core.Models.Bike
{
	/// <summary>
	/// A bike standing at a dock.
	/// </summary>
	public class BikeInfo
	{
		public int DockNumber { get; set; }
		public BikeType BikeType { get; set; }
		public int? BatteryMillivolts { get; set; }
		public BikeModel BikeModelId { get; set; }
	}

	/// <summary>
	/// Status of a bike away from a station.
	/// </summary>
	public class BikeStatus
	{
	}

	public static class BikeExtension
	{
		public static BikeInfo Clone(this BikeInfo bikeInfo)
		{
			return new BikeInfo
			{
				DockNumber = bikeInfo.DockNumber,
				BikeType = bikeInfo.BikeType,
				BatteryMillivolts = bikeInfo.BatteryMillivolts,
				BikeModelId = bikeInfo.BikeModelId
			};
		}

		public static BikeStatus Clone(this BikeStatus bikeStatus)
		{
			return new BikeStatus();
		}
	}
}
