/*
 * Internal contract for map-screen visibility flags; callers can set only the location-selection
 * flag.
 */
using MvvmCross.Core.ViewModels;

namespace VelraTra.ViewModels.Mapping
{
    interface IMapViewModel
    {
        bool IsTopMessageGridVisible { get; }
        bool IsMapMenuVisible { get; }
        bool IsNavigationStepsListVisible { get; }
        bool IsLocationSelectVisible { get; set; }
    }
}
