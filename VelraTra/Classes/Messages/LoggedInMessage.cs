/*
 * Messenger message with no payload beyond the sender reference.
 */
using MvvmCross.Plugins.Messenger;

namespace VelraTra.Classes.Messages
{
    public class LoggedInMessage : MvxMessage
    {

        public LoggedInMessage(object sender) : base(sender)
        {
        }
    }
}
