/*
 * Checkout states with explicit values. Zero is Unknown, so unset values read as Unknown, and
 * Error is -1.
 */
namespace VelraTra.Models
{
    public enum DashCheckoutStatus
    {
        Error = -1,
        Unknown = 0,
        Initiated = 5,
        BikeAvailable = 10,
        Complete = 20,
        BikeUnavailable = 21,
        Timeout = 100,
        RequestExpired = 101,
    }
}
