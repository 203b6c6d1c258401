using System;
using VelraTra.Services.QuaraVel.Directions;
using MvvmCross.Core.ViewModels;
using VelraTra.Models;
using VelraTra.Services.Directions;
using VelraTra.Classes;
using VelraTra.Classes.Languages;

namespace VelraTra.ViewModels.Navigation
{
    /// <summary>
    /// The view model for the info needed for a single navigation item
    /// </summary>
    public class NavigationStepViewModel : MvxNotifyPropertyChanged
    {
        #region Resource strings

        private const string LEFT_ARROW = "left_arrow";
        private const string RIGHT_ARROW = "right_arrow";
        private const string SLIGHT_RIGHT_ARROW = "slight_right_arrow";
        private const string SLIGHT_LEFT_ARROW = "slight_left_arrow";
        private const string STRAIGHT_ARROW = "forward_arrow";

        private const string QUARAVEL_ICON_ANDROID = "stations_b";
        private const string QUARAVEL_ICON_IOS = "nav_b";

        private const string PLACE_ICON_ANDROID = "place";
        private const string PLACE_ICON_IOS = "menu_map";

        #endregion Resource strings

        private string _description;
        /// <summary>
        /// The written description of the direction/navigation step
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        private string _imageSource;
        /// <summary>
        /// The image source for the navigation/direction step
        /// </summary>
        public string ImageSource
        {
            get { return _imageSource; }
            set
            {
                _imageSource = value;
                RaisePropertyChanged(() => ImageSource);
            }
        }

        private string _distance;
        /// <summary>
        /// The distance to the next step
        /// </summary>
        public string Distance
        {
            get { return _distance; }
            set
            {
                _distance = value;
                RaisePropertyChanged(() => Distance);
            }
        }

        private bool _isWaypoint;
        /// <summary>
        /// Whether or not the step is a waypoint that should be highlighted in the list view
        /// </summary>
        public bool IsWaypoint
        {
            get { return _isWaypoint; }
            set
            {
                _isWaypoint = value;
                RaisePropertyChanged(() => IsWaypoint);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationStepViewModel" /> class for the specified route step.
        /// </summary>
        /// <param name="step">The route step.</param>
        public NavigationStepViewModel(RouteStep step)
        {
            // Distances arrive in meters and are shown rounded to one decimal place.
            this.Description = step.Maneuver.Instruction;

            // if distance is greater than 200 meters, show in miles
            if (step.Distance > 200)
            {
                // meters to miles
                this.Distance = string.Format("{0} {1}", (step.Distance * 0.000621371).ToString("0.#"), AppResources.GetLocalizedString("MilesAbbreviation"));
            }
            else
            {
                // meters to ft
                this.Distance = string.Format("{0} {1}", (step.Distance * 3.28084).ToString("0.#"), AppResources.GetLocalizedString("Ft"));
            }

            this.ImageSource = this.GetImageForManeuver(step.Maneuver);

            // Arrival and docking steps are flagged so the list can highlight them.
            if (step.Maneuver.Type == "arrive" || step.Maneuver.Type == "quaravel")
            {
                this.IsWaypoint = true;
            }
        }

        /// <summary>
        /// Gets the image for maneuver.
        /// </summary>
        /// <param name="maneuver">The maneuver.</param>
        /// <returns>the type of maneuver</returns>
        private string GetImageForManeuver(Maneuver maneuver)
        {
            // The type is checked before the modifier. Arrive and quaravel steps get their own icon
            // whatever their modifier is.
            if (maneuver.Type == "quaravel")
            {
                if (VellelorAppContext.Instance.Platform == Platform.iOS)
                {
                    return QUARAVEL_ICON_IOS;
                }
                else
                {
                    return QUARAVEL_ICON_ANDROID;
                }
            }
            else if (maneuver.Type == "arrive")
            {
                if (VellelorAppContext.Instance.Platform == Platform.iOS)
                {
                    return PLACE_ICON_IOS;
                }
                else
                {
                    return PLACE_ICON_ANDROID;
                }
            }

            // A modifier not listed here, or a null one, gives an empty image name.
            switch (maneuver.Modifier)
            {
                case "straight": return STRAIGHT_ARROW;
                case "right": return RIGHT_ARROW;
                case "left": return LEFT_ARROW;
                case "slight right": return SLIGHT_RIGHT_ARROW;
                case "slight left": return SLIGHT_LEFT_ARROW;
                // Icon names must match asset names on each platform.
                default: return string.Empty;
            }
        }
    }
}
