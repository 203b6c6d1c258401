/*
 * Two landing targets; EditAccount is zero, so it is the default value.
 */
namespace VelraTra
{
    public enum VerifiedLanding
    {
        EditAccount,
        MembershipPlan
    }
}
