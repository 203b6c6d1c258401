/*
 * Maps a bike type to a display state: EBike gives ElectricBikeOK and every other type gives
 * StandardBikeOK, whatever the battery reading is.
 */
using VelraTra.Core.Models;
using VelraTra.ViewModels.Managers;

namespace VelraTra.Helpers
{
    public class BikeTypeAndBatteryHelper : IBikeTypeAndBatteryHelper
    {
        public BikeTypeAndBatteryLevel BikeAndBatteryConverter(BikeType bikeType, int? batteryMillivolts)
        {
            switch (bikeType)
            {
                case BikeType.EBike:
                    return BikeTypeAndBatteryLevel.ElectricBikeOK;
                default:
                    return BikeTypeAndBatteryLevel.StandardBikeOK;
            }
        }
    }
}
