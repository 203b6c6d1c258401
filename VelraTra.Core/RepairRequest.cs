/*
 * Repair report with optional requesting renter id, system id and notes, plus bike and station
 * issue line items.
 */
using System.Collections.Generic;

namespace VelraTra.Core
{
	public class RepairRequest
	{
		public int? RequestedByRenterId { get; set; }
		public string SystemId { get; set; }
		public string Notes { get; set; }
		public List<BikeIssue> RepairRequestBikeLineItems { get; set; }
		public List<StationIssue> RepairRequestStationLineItems { get; set; }
	}
}
