namespace VelraTra.Core.Models.Checkout
{
	/// <summary>
	/// The dock and bike the rider picked, passed from the map to the checkout view.
	/// </summary>
	public class CheckoutDetails
	{
		public string StationName { get; set; }
		public int DockNumber { get; set; }
		public BikeTypeAndBatteryLevel BikeTypeAndBatteryLevel { get; set; }
		public BikeModel BikeModel { get; set; }
		public string StationId { get; set; }
		public bool IsV3Station { get; set; }
	}

	/// <summary>
	/// Body of a checkout request.
	/// </summary>
	public class CheckoutBikeRequest
	{
		public int DockNumber { get; set; }
		public string StationId { get; set; }
		public BikeModel[] ModelFilters { get; set; }
	}

	/// <summary>
	/// Base of the checkout responses; CheckoutStatus is the coarse outcome of Status.
	/// </summary>
	public class CheckoutResponse
	{
		public string Status { get; set; }
		public CheckoutStatus CheckoutStatus { get; set; }
	}

	public enum CheckoutStatus
	{
		Success,
		Pending,
		Error
	}

	/// <summary>
	/// Step of a checkout in progress, with the gateway's numbers. Complete and Completed are the
	/// same value.
	/// </summary>
	public enum CheckoutProgressStatus
	{
		Error = -1,
		Unknown = 0,
		Initiated = 5,
		BikeAvailable = 10,
		Complete = 20,
		Completed = Complete,
		BikeUnavailable = 21,
		Timeout = 100,
		RequestExpired = 101
	}
}
