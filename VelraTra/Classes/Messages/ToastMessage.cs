/*
 * Messenger message carrying a single text string, stored unchecked as given.
 */
using MvvmCross.Plugins.Messenger;

namespace VelraTra.Classes.Messages
{
    public class ToastMessage : MvxMessage
    {
        public string Toast { get; set; }

        public ToastMessage(object sender, string toast) : base(sender)
        {
            Toast = toast;
        }
    }
}
