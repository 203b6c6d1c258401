/*
 * Messenger message with no payload; subscribers react to its type and sender alone.
 */
using MvvmCross.Plugins.Messenger;

namespace VelraTra.Classes.Messages
{
    public class ForgotPasswordMessage : MvxMessage
    {
        public ForgotPasswordMessage(object sender) : base(sender)
        {
        }
    }
}
