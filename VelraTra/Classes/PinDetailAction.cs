/*
 * Actions a pin detail can offer; None is zero and so the default.
 */
namespace VelraTra.Classes
{
    public enum PinDetailAction
    {
        None,
        Profile,
        Checkout,
        Navigate,
        MembershipRegistration,
        MembershipRenewal,
        EnableLocation
    }
}
