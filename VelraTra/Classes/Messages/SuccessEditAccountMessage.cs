/*
 * Payload-free messenger message; subscribers respond to its type, with only the sender attached.
 */
using MvvmCross.Plugins.Messenger;

namespace VelraTra.Classes.Messages
{
    public class SuccessEditAccountMessage : MvxMessage
    {

        public SuccessEditAccountMessage(object sender) : base(sender)
        {
        }
    }
}
