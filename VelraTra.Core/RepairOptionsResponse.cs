/*
 * Lists of bike and station issue types that a repair report can choose from.
 */
using System.Collections.Generic;

namespace VelraTra.Core
{
	public class RepairOptionsResponse
	{
		public List<BikeIssueType> BikeIssueTypes { get; set; }
		public List<StationIssueType> StationIssueTypes { get; set; }
	}
}
