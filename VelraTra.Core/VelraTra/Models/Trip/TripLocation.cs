/*
 * A timestamped, named trip endpoint with optional coordinates and a type.
 */
namespace VelraTra.Models.Trip
{
	public class TripLocation
	{

		public DateTime Date { get; set; }
		public string Name { get; set; }
		public decimal? Lat { get; set; }
		public decimal? Lng { get; set; }
		public string Type { get; set; }

		/// <summary>
		/// Internal, so only code in this assembly can read or set it.
		/// </summary>
		internal double Distance { get; set; }
	}
}
