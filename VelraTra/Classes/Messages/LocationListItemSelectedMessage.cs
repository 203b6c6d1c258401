/*
 * Payload-free messenger message; it carries no item, only its sender.
 */
using MvvmCross.Plugins.Messenger;

namespace VelraTra.Classes.Messages
{
    public class LocationListItemSelectedMessage : MvxMessage
    {
        public LocationListItemSelectedMessage(object sender) : base(sender)
        {
        }
    }
}
