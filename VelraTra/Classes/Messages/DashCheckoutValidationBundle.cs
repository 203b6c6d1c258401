/*
 * Plain holder pairing a checkout id with a DashCheckoutStatus, not an MvxMessage; the empty
 * constructor leaves the id null and the status Unknown.
 */
using VelraTra.Models;

namespace VelraTra.Classes.Messages
{
    public class DashCheckoutValidationBundle
    {
        public string CheckoutId { get; set; }
        public DashCheckoutStatus Status { get; set; }
        public DashCheckoutValidationBundle() { }

        public DashCheckoutValidationBundle(string checkoutId, DashCheckoutStatus status)
        {
            CheckoutId = checkoutId;
            Status = status;
        }
    }
}
