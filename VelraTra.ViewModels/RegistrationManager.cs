/*
 * Holds the registration state a view binds to (a membership plan, profile details and an SMS
 * verification code) along with a repository supplied through the constructor.
 */
using VelraTra.API.Interfaces;
using VelraTra.Core;
using VelraTra.Core.Models.Membership;
using VelraTra.Core.Models.Registration;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ReactiveUI;

using System.Reactive.Linq;

namespace VelraTra.ViewModels;
public partial class RegistrationManager : ObservableObject, IRegistrationManager
{
    private readonly IRegistrationRepository _registrationRepository;

    /// <summary>
    /// The toolkit generates a public Pass property from this field. Assign through that property,
    /// not the field, or change notifications won't fire.
    /// </summary>
    [ObservableProperty] private MembershipPlan _pass;
    [ObservableProperty] private ProfileInfo _profileInfo;
    [ObservableProperty] private VerificationCode _smsCode;

    public RegistrationManager(IRegistrationRepository registrationRepository)
    {
        _registrationRepository = registrationRepository;
    }
}
