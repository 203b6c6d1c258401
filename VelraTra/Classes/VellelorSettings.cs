using System;
using MvvmCross.Platform;

namespace VelraTra.Classes
{
    /// <summary>
    /// Lazily resolves IVellelorSettings from the IoC container on first access, not at type load.
    /// </summary>
    public class VellelorSettings
    {
        private static Lazy<Interfaces.IVellelorSettings> _instance
            = new Lazy<Interfaces.IVellelorSettings>(() =>
                Mvx.Resolve<Interfaces.IVellelorSettings>());

        public static Interfaces.IVellelorSettings Instance
        {
            get
            {
                return _instance.Value;
            }
        }

        /// <summary>
        /// Swaps in a fresh Lazy, so the next access resolves again and picks up a changed
        /// registration.
        /// </summary>
        public static void ResetInstance()
        {
            _instance = new Lazy<Interfaces.IVellelorSettings>(() =>
                Mvx.Resolve<Interfaces.IVellelorSettings>());
        }
    }
}
