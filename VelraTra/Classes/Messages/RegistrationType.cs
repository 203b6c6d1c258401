/*
 * Kinds of membership registration; None is zero, so any unset value reads as None.
 */
namespace VelraTra.Classes.Messages
{
    public enum RegistrationType
    {
        None,
        New,
        Renewal
    }
}
