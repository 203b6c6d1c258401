/*
 * Process-wide holder for two coordinate values, the current location and a separate system
 * location, each paired with its own accuracy and speed. Setting either location raises its
 * matching event immediately on the setting thread, even when the value is unchanged. Accuracy,
 * speed and availability are plain properties that raise no notification.
 */
using System;
using VelraTra.Models;

namespace VelraTra.Classes
{
    public class QuaraVelLocationHelper
    {
        /// <summary>
        /// Lazy creates the single instance on the first read of Instance.
        /// </summary>
        private static Lazy<QuaraVelLocationHelper> _instance = new Lazy<QuaraVelLocationHelper>(() => new QuaraVelLocationHelper());
        private VelraTra.Models.Coordinates _currentLocation;
        private VelraTra.Models.Coordinates _currentLocationSystem;

        public static QuaraVelLocationHelper Instance => _instance.Value;

        public event EventHandler<Coordinates> CurrentLocationUpdated;
        public event EventHandler<Coordinates> CurrentLocationSystemUpdated;

        public Coordinates CurrentLocation
        {
            get
            {
                return _currentLocation;
            }
            set
            {
                _currentLocation = value;
                // The event is raised after the field is stored, so a handler that reads
                // CurrentLocation sees the new value. With no subscribers, the null-conditional
                // skips the call.
                CurrentLocationUpdated?.Invoke(this, _currentLocation);
            }
        }

        public Coordinates CurrentLocationSystem
        {
            get
            {
                return _currentLocationSystem;
            }
            set
            {
                _currentLocationSystem = value;
                CurrentLocationSystemUpdated?.Invoke(this, _currentLocationSystem);
            }
        }

        public double CurrentAccuracy { get; set; }

        public double CurrentSystemAccuracy { get; set; }

        public double CurrentSpeed { get; set; }

        public double CurrentSystemSpeed { get; set; }

        public bool IsLocationServiceAvailable { get; set; }
    }
}
