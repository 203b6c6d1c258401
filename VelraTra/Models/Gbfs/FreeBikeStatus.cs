/*
 * Free bike states; Unknown is zero, so it is the default.
 */
namespace VelraTra.Models.Gbfs
{
    public enum FreeBikeStatus
    {
        Unknown,
        Available,
        Reserved,
        CheckedOut,
        Unavailable
    }
}
