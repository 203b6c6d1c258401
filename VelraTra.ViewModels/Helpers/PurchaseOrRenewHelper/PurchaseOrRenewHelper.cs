/*
 * Sends membership purchase, renewal and extra pass requests to the registration repository,
 * tagging each with the tenant of the currently selected system. Any exception from the repository
 * is caught, written to the console and turned into RegistrationStatus.UnknownError, so callers
 * always get a status back instead of a thrown error.
 */
using VelraTra.API.Interfaces;
using VelraTra.Core;
using VelraTra.Core.Models;
using VelraTra.Core.Models.Registration;
using VelraTra.ViewModels.Managers;
using System;
using System.Threading.Tasks;

namespace VelraTra.ViewModels.Helpers.PurchaseOrRenewHelper
{
    public class PurchaseOrRenewHelper : IPurchaseOrRenewHelper
    {
        private IRegistrationRepository _registrationRepository;
        private ISelectedSystemManager _selectedSystemManager;

        public PurchaseOrRenewHelper(IRegistrationRepository registrationRepository, ISelectedSystemManager selectedSystemManager)
        {
            _registrationRepository = registrationRepository;
            _selectedSystemManager = selectedSystemManager;
        }

        /// <summary>
        /// isRenewal picks the repository call: true goes to MembershipRenewal, false to
        /// RegisterUser, and both receive the same request object.
        /// </summary>
        public async Task<RegistrationStatus> PurchaseOrRenewMembership(MobileRegistrationRequestV3Model request, bool isRenewal)
        {
            try
            {
                if (isRenewal)
                {
                    return await _registrationRepository.MembershipRenewal(request, _selectedSystemManager.Tenant);
                }

                return await _registrationRepository.RegisterUser(request, _selectedSystemManager.Tenant);
            }
            catch(Exception)
            {
                // The exception itself is not logged, only this fixed message, so the cause behind
                // an UnknownError cannot be seen from this output.
                Console.WriteLine($"Error caught in PurchaseOrRenewMembership");
                return RegistrationStatus.UnknownError;
            }
        }

        public async Task<RegistrationStatus> AdditionalPassPurchases(AdditionalMemberships request)
        {
            try
            {
                return await _registrationRepository.AdditionalPassPurchase(request, _selectedSystemManager.Tenant);
            }
            catch (Exception)
            {
                Console.WriteLine($"Error caught in AdditionalPassPurchases");
                return RegistrationStatus.UnknownError;
            }
        }
    }
}
