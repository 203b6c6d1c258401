/*
 * Snapshot of one trip: bike, system, start and end locations, miles, cost and minutes, plus pause
 * state with a paused time and an optional auto-end time. SubscriptionId is a string here, unlike
 * the int used in CheckoutBikeResponse.
 */
namespace VelraTra.Models.Trip
{
	public class TripInfo
	{
		public int TripId { get; set; }
		public string BikeModelId { get; set; }
		public int Index { get; set; }
		public string SystemId { get; set; }
		public string SystemName { get; set; }
		public TripLocation Start { get; set; }
		public TripLocation End { get; set; }
		public decimal Miles { get; set; }
		public decimal Cost { get; set; }
		public int Minutes { get; set; }
		public bool IsPaused { get; set; }
		public string BikeVisibleId { get; set; }
		public DateTime? PausedTime { get; set; }
		public DateTime? PauseAutoEndTime { get; set; }
		/// <summary>
		/// string for case sensitive
		/// </summary>
		public string SubscriptionId { get; set; }
	}
}
