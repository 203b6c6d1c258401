/*
 * Shapes for a user's activity history. Activity holds one display entry with text date and
 * duration, plus optional check-out, check-in and mileage details. ActivitySummary pairs a list of
 * UserActivity items with Pagination, which gives a total count, a page number and an optional
 * timestamp cursor.
 */
namespace VelraTra.Core.Models.User
{
	public class Activity
	{
		public string ActivityType{ get; set; }
		public string Title{ get; set; }
		public string Date{ get; set; }
		public double Amount{ get; set; }
		public string Duration{ get; set; }
		public string ImageUrl{ get; set; }
		public string CheckoutLocation  { get; set; }
		public DateTime? CheckoutDate  { get; set; }
		public string CheckinLocation  { get; set; }
		public DateTime? CheckinDate  { get; set; }
		public decimal? Miles  { get; set; }
	}

	public class ActivitySummary
	{
		public List<UserActivity> UserActivities { get; set; }
		public Pagination Pagination { get; set; }
	}

	public class Pagination
	{
		public int TotalRecords { get; set; }
		public int PageNumer { get; set; }
		public DateTime? Cursor { get; set; }
	}

}
