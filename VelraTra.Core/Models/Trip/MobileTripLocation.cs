/*
 * One end of a trip: its time, name, optional decimal coordinates, a LocationType and a double
 * Distance.
 */
using System;

namespace VelraTra.Core.Models.Trip
{
    public class MobileTripLocation
    {
        public DateTime Date { get; set; }
        public string Name { get; set; }
        public decimal? Lat { get; set; }
        public decimal? Lon { get; set; }
        public LocationType Type { get; set; }
        public double Distance { get; set; }
    }
}
