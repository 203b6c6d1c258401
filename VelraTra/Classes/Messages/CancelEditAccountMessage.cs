/*
 * Payload-free messenger message whose type is the signal; only the sender travels with it.
 */
using MvvmCross.Plugins.Messenger;

namespace VelraTra.Classes.Messages
{
    public class CancelEditAccountMessage : MvxMessage
    {

        public CancelEditAccountMessage(object sender) : base(sender)
        {
        }
    }
}
