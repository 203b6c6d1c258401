/*
 * Messenger message carrying a MembershipRegistrationBundle; the bundle reference is stored as
 * given, so publisher and subscribers share one object.
 */
using MvvmCross.Plugins.Messenger;

namespace VelraTra.Classes.Messages
{
    public class GoToPlanSelectMessage : MvxMessage
    {
        public GoToPlanSelectMessage(object sender, MembershipRegistrationBundle membershipRegistrationBundle) : base(sender)
        {
            MembershipRegistrationBundle = membershipRegistrationBundle;
        }

        public MembershipRegistrationBundle MembershipRegistrationBundle { get; set; }
    }
}
