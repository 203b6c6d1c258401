/*
 * Payload and message types for bike checkout and account flows. BikeCheckoutSuccessBundle is a
 * plain data object, not a messenger message. The three MvxMessage subclasses carry a sender, and
 * FinishBikeCheckoutMessage also carries whether another bike should be checked out next. The two
 * account messages are internal to the assembly and carry nothing beyond the sender.
 */
using MvvmCross.Plugins.Messenger;

namespace VelraTra.Classes.Messages
{
    public class BikeCheckoutSuccessBundle
    {
        /// <summary>
        /// Leaves every property at its default (zero, false or null) until it is set one by one.
        /// </summary>
        public BikeCheckoutSuccessBundle()
        {
        }

        public BikeCheckoutSuccessBundle(int dockNumber, bool isCheckoutSuccess, string status, int tripId, int checkoutsRemaining, double nextCheckoutPrice)
        {
            DockNumber = dockNumber;
            IsCheckoutSuccess = isCheckoutSuccess;
            Status = status;
            TripId = tripId;
            CheckoutsRemaining = checkoutsRemaining;
            NextCheckoutPrice = nextCheckoutPrice;
        }

        public int DockNumber { get; set; }
        public bool IsCheckoutSuccess { get; set; }
        public string Status { get; set; }
        public int TripId { get; set; }
        public int CheckoutsRemaining { get; set; }
        public double NextCheckoutPrice { get; set; }
    }

    class CompleteRenewMembershipMessage : MvxMessage
    {
        public CompleteRenewMembershipMessage(object sender)
            : base(sender)
        {
        }
    }

    class CancelAccountDetailMessage : MvxMessage
    {
        public CancelAccountDetailMessage(object sender)
            : base(sender)
        {
        }
    }

	public class FinishBikeCheckoutMessage : MvxMessage
    {
        public FinishBikeCheckoutMessage(object sender, bool shouldCheckoutAnotherBike)
            : base(sender)
        {
            ShouldCheckoutAnotherBike = shouldCheckoutAnotherBike;
        }

		public bool ShouldCheckoutAnotherBike { get; set; }
	}
}
