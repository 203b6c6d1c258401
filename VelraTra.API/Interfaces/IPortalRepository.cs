/*
 * Declares the rider gateway calls for system lookups, stations, plans, the EULA, checkout and its
 * progress, promo, email and SMS checks, password reset, account deletion, push registration,
 * trips, repairs and activity. Every call takes an optional CancellationToken last. System-level
 * lookups leave the tenant optional or omit it, while checkout, account, push, trip and repair
 * calls need one.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using VelraTra.Core;
using VelraTra.Core.Models.Kiosk;
using VelraTra.Core.Models.Membership;
using VelraTra.Core.Models.Repair;
using VelraTra.Core.Models.System;
using VelraTra.Core.Models.Trip;
using VelraTra.Core.Models.User;
using VelraTra.Models.Membership;
using VelraTra.Models.User;

namespace VelraTra.API.Interfaces
{
    /// <summary>
    /// The rider gateway's systems, stations, plans, checkouts and account calls.
    /// </summary>
    public interface IPortalRepository
    {
        Task<List<SystemSummary>> GetSystemSummaries(CancellationToken ct = default);
        /// <summary>
        /// forceRefresh defaults to false on GetSystem and GetSystemStatus, the only two calls that
        /// offer it.
        /// </summary>
        Task<SystemModel> GetSystem(string systemId, string? tenant = null, bool forceRefresh = false, CancellationToken ct = default);
        Task<SystemStatus?> GetSystemStatus(string systemId, string? tenant = null, bool forceRefresh = false, CancellationToken ct = default);
        Task<List<MembershipPlan>> GetMembershipPlans(string systemId, string? tenant = null, CancellationToken ct = default);
        Task<EulaModel> GetEula(string systemId, string tenant, string languageCode = "en-us", CancellationToken ct = default);
        /// <summary>
        /// CheckoutDetails is written with its namespace because VelraTra.Core.Models.Checkout is
        /// not among the usings.
        /// </summary>
        Task<CheckoutBikeResponse> StartBikeCheckout(Core.Models.Checkout.CheckoutDetails checkoutDetails, string tenant, CancellationToken ct = default);
        Task<CheckoutProgressResponse> GetCheckoutProgressStatus(Guid checkoutId, string tenant, CancellationToken ct = default);
        /// <summary>
        /// A station is named here by systemId, programId and kioskId together; the tenant
        /// parameter is nullable but has no default, so callers must pass it, even as null.
        /// </summary>
        Task<Station?> RefreshStationDetails(string systemId, int programId, int kioskId, string? tenant, CancellationToken ct = default);
        Task<ValidatePromotionCodeResponse> ValidatePromoCode(string promoCode, string planId, string tenant, string email, CancellationToken ct = default);
        Task<ValidateEmailResponse> ValidateEmail(string email, string systemId, string tenant, CancellationToken ct = default);
        Task<PasswordResetResponse> PasswordReset(PasswordReset passwordResetRequest, string tenant, CancellationToken ct = default);
        Task<VerificationCode> RequestSmsCode(RequestVerificationCode requestVerificationCode, string tenant, CancellationToken ct = default);
        /// <summary>
        /// This call and the push, trip and repair-option calls below declare nullable results, so
        /// callers must handle null.
        /// </summary>
        Task<DeleteUserResponse?> DeleteUserAccount(string tenant, CancellationToken ct = default);
        Task<PushRegistrationResponse?> RegisterPushUser(MobilePushUserModel mobilePushUser, string tenant, CancellationToken ct = default);
        Task<DeletePushRegistrationResponse?> DeletePushUser(string registrationToken, string tenant, CancellationToken ct = default);
        /// <summary>
        /// count defaults to 100 here and in GetUserActivitySummary.
        /// </summary>
        Task<List<MobileTrip>?> GetMobileTrips(string tenant, int count = 100, CancellationToken ct = default);
        Task<RepairOptionsResponse?> GetRepairOptions(string tenant, CancellationToken ct = default);
        Task<RepairRequestResponse> SubmitRepairRequest(RepairRequest repairRequest, string tenant, CancellationToken ct = default);
        /// <summary>
        /// A null cursor starts from the newest activity.
        /// </summary>
        Task<ActivitySummary?> GetUserActivitySummary(string tenant, DateTime? cursor = null, int count = 100, CancellationToken ct = default);
    }
}
