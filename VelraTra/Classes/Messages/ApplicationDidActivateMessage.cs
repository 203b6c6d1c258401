/*
 * Payload-free MvvmCross messenger message; subscribers learn only its type and sender.
 */
using MvvmCross.Plugins.Messenger;

namespace VelraTra.Classes.Messages
{
    public class ApplicationDidActivateMessage : MvxMessage
    {
        public ApplicationDidActivateMessage(object sender) : base(sender)
        {
        }
    }
}
