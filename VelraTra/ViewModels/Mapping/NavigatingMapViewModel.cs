using VelraTra.Models;
using VelraTra.ViewModels.Navigation;
using VelraTra.Services.QuaraVel.Directions;
using VelraTra.Classes;
using VelraTra.Services.QuaraVel;
using VelraTra.Classes.Messages;
using VelraTra.Models.Gbfs;
using VelraTra.Services.Mapping;
using MvvmCross.Platform;
using VelraTra.ViewModels.Swipe;
using MvvmCross.Platform.Core;
using MvvmCross.Core.ViewModels;

namespace VelraTra.ViewModels.Mapping
{
    /// <summary>
    /// Holds the camera position for a map that is shown during navigation.
    /// </summary>
    public class NavigatingMapViewModel : BaseViewModel
    {
        /// <summary>
        /// The camera position to be consumed by the maps contorls.
        /// </summary>
        private CameraPosition _mapCameraPosition;

        /// <summary>
        /// Gets or sets the map camera position.
        /// </summary>
        /// <value>
        /// The map camera position.
        /// </value>
        public CameraPosition MapCameraPosition
        {
            get { return _mapCameraPosition; }
            set
            {
                // There is no equality check, so assigning an unchanged position still raises a
                // change and re-centres the bound map.
                _mapCameraPosition = value;
                RaisePropertyChanged(() => MapCameraPosition);
            }
        }

        public void InitNavigation()
        {
        }
    }
}
