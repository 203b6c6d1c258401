using System.Threading.Tasks;
using VelraTra.Core;
using VelraTra.Core.Models;
using VelraTra.Core.Models.Registration;

namespace VelraTra.API.Interfaces
{
    /// <summary>
    /// Pass purchases: a new rider's registration, a renewal, and passes for more riders.
    /// </summary>
    public interface IRegistrationRepository
    {
        Task<RegistrationStatus> RegisterUser(MobileRegistrationRequestV3Model request, string tenant);
        Task<RegistrationStatus> MembershipRenewal(MobileRegistrationRequestV3Model request, string tenant);
        Task<RegistrationStatus> AdditionalPassPurchase(AdditionalMemberships request, string tenant);
    }
}
