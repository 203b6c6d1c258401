// Stands in for Apple Pay: the app's iOS PlatformPaymentAuthorizer (PassKit sheet, Stripe token),
// which cannot run without iOS. It is a billing service, so it answers unpaid unless a test's own
// call sets PaymentToAuthorize.
using VelraTra.Core.Models.Registration;
using VelraTra.Core.Services;
using VelraTra.ViewModels.Helpers;

namespace VelraTra.Platforms
{
    /// <summary>
    /// Answers each AuthorizePayment a moment later, as the payment sheet would once the rider is
    /// done with it: unpaid (PaymentFailed, then DidFinish, and the payment error alert the iOS
    /// authorizer shows), or paid with PaymentToAuthorize when a test has set it.
    /// </summary>
    public class PlatformPaymentAuthorizer : IPlatformPaymentAuthorizer
    {
        /// <summary>
        /// Null means unpaid. A test sets it to the token and zip code the sheet should hand back.
        /// </summary>
        public static PlatformSpecificPayBundle PaymentToAuthorize { get; set; }

        public Action<PlatformSpecificPayBundle> PaymentSuccess { get; set; }
        public Action PaymentFailed { get; set; }
        public Action DidFinish { get; set; }

        private readonly IAlertService _alertService;
        private readonly IAppResourceService _appResourceService;

        public PlatformPaymentAuthorizer(IAlertService alertService, IAppResourceService appResourceService)
        {
            _alertService = alertService;
            _appResourceService = appResourceService;
        }

        /// <summary>
        /// Returns at once; the answer comes through the callbacks, which callers may attach after
        /// this call, on the caller's synchronization context when it has one (the UI thread).
        /// </summary>
        public void AuthorizePayment(decimal amount, string passName)
        {
            var payment = PaymentToAuthorize;
            var context = SynchronizationContext.Current;

            _ = Task.Run(async () =>
            {
                // The time the sheet is up.
                await Task.Delay(300);

                if (context != null)
                    context.Post(_ => Answer(payment), null);
                else
                    Answer(payment);
            });
        }

        private async void Answer(PlatformSpecificPayBundle payment)
        {
            if (payment != null)
            {
                PaymentSuccess?.Invoke(payment);
                DidFinish?.Invoke();
                return;
            }

            PaymentFailed?.Invoke();
            DidFinish?.Invoke();
            await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("PaymentErrorTitle"), _appResourceService.GetAppResourceValue("PaymentErrorMessage"), _appResourceService.GetAppResourceValue("Ok"));
        }
    }
}
