/*
 * Clamps a double to the range min to max: below min gives min, above max gives max, so 7.5
 * clamped to 0..5 gives 5.
 */
namespace VelraTra.UserInterface.Views
{
    public static class NumericExtensions
    {
        public static double Clamp(this double val, double min, double max)
        {
            if (val < min)
                return min;
            else if (val > max)
                return max;
            else
                return val;
        }
    }
}
