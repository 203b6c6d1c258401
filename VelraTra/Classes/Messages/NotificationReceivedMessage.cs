/*
 * Payload-free messenger message; nothing about the notification travels with it, only the sender.
 */
using MvvmCross.Plugins.Messenger;

namespace VelraTra.Classes.Messages
{
    public class NotificationReceivedMessage : MvxMessage
    {
        public NotificationReceivedMessage(object sender) : base(sender)
        {
        }
    }
}
