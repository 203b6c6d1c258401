/*
 * Holds one location search hit: its coordinates, display text and place name.
 */
namespace VelraTra
{
	public class LocationSearchResultViewModel
	{
		public ICoordinate LocationCoordinates { get; set; }

		public string LocationText { get; set; }

		public string PlaceName { get; set; }

		public LocationSearchResultViewModel ()
		{
		}
	}
}
