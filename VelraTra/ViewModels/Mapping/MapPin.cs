/*
 * Holds a map marker's identity, position, label and icon names, copied from a location model or
 * filled in later through its settable properties; both constructors turn the marker label on.
 */
using VelraTra.Models;
using VelraTra.Models.Gbfs;

namespace VelraTra.ViewModels.Mapping
{
	public class MapPin : BaseViewModel, ICoordinate
    {
		public MapPin(LocationModel l)
        {
			Id = l.Id;
			Name = l.Name;
			Latitude = l.Latitude;
			Longitude = l.Longitude;
			MarkerLabel = "0";
			DisplayMarkerLabel = true;
        }

		public MapPin()
		{
			DisplayMarkerLabel = true;
		}

        public string Id { get; set; }
        public string Name { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string MarkerLabel { get; set; }
        public string CustomIconName { get; set; }
        public string SelectedIconName { get; set; }
        public bool DisplayMarkerLabel { get; set; }
	}
}
