using VelraTra.Core;
using VelraTra.Core.Models.Membership;
using VelraTra.Core.Models.Registration;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VelraTra.ViewModels
{
    /// <summary>
    /// Helps hold the state between multiple view models by using this manager as an intermediary for state management
    /// </summary>
    public interface IRegistrationManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Values set by one view model are read later by another, so each must be set before the
        /// next step reads it.
        /// </summary>
        public MembershipPlan Pass { get; set; }
        public ProfileInfo ProfileInfo { get; set; }
        public VerificationCode SmsCode { get; set; }
    }
}
