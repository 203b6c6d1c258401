/*
 * Holds a DrawerStopMeasurement and a double Value together as one mutable value-type pair.
 */
namespace VelraTra.UserInterface.Views
{
    public struct DrawerStop
    {
        public DrawerStopMeasurement Measurement { get; set; }
        public double Value { get; set; }
    }
}
