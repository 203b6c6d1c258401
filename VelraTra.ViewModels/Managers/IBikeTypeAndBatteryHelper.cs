/*
 * Contract for turning a bike type and optional battery millivolt reading into one combined value.
 */
using VelraTra.API.Interfaces;
using VelraTra.Core;
using VelraTra.Core.Models;

namespace VelraTra.ViewModels.Managers
{
    public interface IBikeTypeAndBatteryHelper
    {
        BikeTypeAndBatteryLevel BikeAndBatteryConverter(BikeType bikeType, int? batteryMillivolts);
    }
}
