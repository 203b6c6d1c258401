/*
 * One station line item in a repair request: issue type and optional kiosk.
 */
namespace VelraTra.Core
{
	public class StationIssue
	{
		public int StationIssueTypeId { get; set; }
		public int? KioskId { get; set; }
	}
}
