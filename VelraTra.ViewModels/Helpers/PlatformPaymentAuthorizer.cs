/*
 * Contracts for payment: a platform authorizer that reports its outcome through assignable
 * callbacks (success with a payment bundle, failure, and finish), and a helper that runs
 * membership purchase, renewal or extra pass requests.
 */
using VelraTra.Core;
using VelraTra.Core.Models;
using VelraTra.Core.Models.Membership;
using VelraTra.Core.Models.Registration;
using System;
using System.Threading.Tasks;

namespace VelraTra.ViewModels.Helpers
{
    public interface IPlatformPaymentAuthorizer
    {
        void AuthorizePayment(decimal amount, string passName);

        Action<PlatformSpecificPayBundle> PaymentSuccess { get; set; }

        Action PaymentFailed { get; set; }

        Action DidFinish { get; set; }
    }

    public interface IPurchaseOrRenewHelper
    {
        Task<RegistrationStatus> PurchaseOrRenewMembership(MobileRegistrationRequestV3Model request, bool isRenewalFlow);

        Task<RegistrationStatus> AdditionalPassPurchases(AdditionalMemberships request);
    }
}
