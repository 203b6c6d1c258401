/*
 * Outcomes of a member card update; Failed is zero, so it is the default.
 */
namespace VelraTra
{
    public enum MemberCardPutResult
    {
        Failed,
        UserHasAnActiveCard,
        InvalidMembershipType,
        Succeeded,

    }
}
