/*
 * One bike line item in a repair request: issue type, bike number and optional kiosk.
 */
namespace VelraTra.Core
{
	public class BikeIssue
	{
		public int BikeIssueTypeId { get; set; }
		public int? KioskId { get; set; }
		public string BikeNumber { get; set; }
	}
}
