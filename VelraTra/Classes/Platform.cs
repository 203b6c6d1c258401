/*
 * Target platforms; an unset Platform value reads as iOS, which is zero.
 */
namespace VelraTra.Classes
{
    public enum Platform
    {
        iOS,
        Android
    }
}
