/*
 * Message carrying one flag for enabling a map interaction lock.
 */
namespace VelraTra.ViewModels;

public class MapInteractionLockMessage
{
    public bool InteractionLockEnabled { get; set; }
}
