/*
 * A bike issue type offered for repair reports, with optional sort order and two description
 * texts.
 */
namespace VelraTra.Core
{
	public class BikeIssueType
	{
		public int BikeIssueTypeId { get; set; }
		public int? Order { get; set; }
		public string IssueDescription { get; set; }
		public string IssueDescriptionES { get; set; }
	}
}
