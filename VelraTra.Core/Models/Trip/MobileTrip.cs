/*
 * Summarizes one trip for the mobile app: ids, a position Index, start and end locations, Miles,
 * Cost and a whole number of Minutes.
 */
using System;

namespace VelraTra.Core.Models.Trip
{
    public class MobileTrip
    {
        public int TripId { get; set; }
        public int UserId { get; set; }
        public int Index { get; set; }
        public string SystemName { get; set; }
        public MobileTripLocation Start { get; set; }
        public MobileTripLocation End { get; set; }
        public decimal Miles { get; set; }
        public decimal Cost { get; set; }
        public int Minutes { get; set; }
    }
}
