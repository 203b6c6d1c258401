using VelraTra.Core.Models.Checkout;

namespace VelraTra.Core
{
	/// <summary>
	/// Current step of a checkout, polled by its CheckoutId.
	/// </summary>
	public class CheckoutProgressResponse
	{
		public CheckoutProgressStatus Status { get; set; }
	}

	/// <summary>
	/// Tells the checkout success view whether the rider may unlock another bike.
	/// </summary>
	public class UnlockAdditionalBikesModel
	{
		public bool CanUnlockAdditionalBikes { get; set; }
	}

	public enum BikeModel
	{
		QuaraVel10,
		QuaraVel20,
		Smart,
		Electric
	}
}
