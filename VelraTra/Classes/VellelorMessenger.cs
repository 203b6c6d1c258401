/*
 * Singleton that publishes app-level notifications through the MvvmCross messenger, which is
 * resolved on each send.
 */
using System;
using VelraTra.Classes.Messages;

namespace VelraTra.Classes
{
    public class VellelorMessenger
    {
        private static Lazy<VellelorMessenger> _instance = new Lazy<VellelorMessenger>(() => new VellelorMessenger());

        public static VellelorMessenger Instance
        {
            get
            {
                return _instance.Value;
            }
        }

        /// <summary>
        /// After publishing NotificationReceivedMessage, overwrites the stored user status with one
        /// that has no open trip and no trip start, so later reads of
        /// VellelorSettings.Instance.UserStatus see the trip as closed.
        /// </summary>
        public void SendNotificationReceivedMessage()
        {
            MvvmCross.Platform.Mvx.Resolve<MvvmCross.Plugins.Messenger.IMvxMessenger>().Publish(
                new NotificationReceivedMessage(this));

            VellelorSettings.Instance.UserStatus = new Models.UserStatus { HasOpenTrip = false, TripStart = null };
        }

        public void SendApplicationDidActivateMessage()
        {
            MvvmCross.Platform.Mvx.Resolve<MvvmCross.Plugins.Messenger.IMvxMessenger>().Publish(
                new ApplicationDidActivateMessage(this));
        }
    }
}
