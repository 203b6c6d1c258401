/*
 * Polls the status of a dash bike checkout until it ends, then hands over to the success screen.
 * Init starts a background loop that asks the checkout service once a second and updates Status
 * and TripId. The loop stops on BikeUnavailable, Complete or Timeout, or after an error response,
 * which sets Status to Error. The validated command later reads those properties to build the
 * success bundle.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using MvvmCross.Core.ViewModels;
using VelraTra.Classes;
using VelraTra.Classes.Messages;
using VelraTra.Models;
using VelraTra.Services.QuaraVel;

namespace VelraTra.ViewModels
{
    public class DashCheckoutValidationViewModel : BaseViewModel
    {
        const int DelayMs = 1000;

        /// <summary>
        /// These statuses end polling. Error is not listed, so the loop leaves through its break
        /// instead.
        /// </summary>
        readonly DashCheckoutStatus[] _completeStatuses =
        {
            DashCheckoutStatus.BikeUnavailable,
            DashCheckoutStatus.Complete,
            DashCheckoutStatus.Timeout
        };

        string _checkoutId;

        DashCheckoutStatus _status;
        public DashCheckoutStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                RaisePropertyChanged(() => Status);
            }
        }

        int? _tripId;
        public int? TripId
        {
            get { return _tripId; }
            set
            {
                _tripId = value;
                RaisePropertyChanged(() => TripId);
            }
        }

        public IMvxCommand DashCheckoutValidatedCommand
        {
            get
            {
                return new MvxCommand(() => Task.Run(async () =>
                {
                    VellelorAppContext.Instance.LastCheckoutDateTimeOffset = DateTimeOffset.UtcNow;

                    // Waits one DelayMs step before closing. It runs inside Task.Run so the caller
                    // of the command is not blocked.
                    await Task.Delay(DelayMs);

                    Close(this);

                    // Only Complete counts as success, and a missing trip id is sent as 0.
                    ShowViewModel<BikeCheckoutSuccessViewModel>(new BikeCheckoutSuccessBundle
                    {
                        IsCheckoutSuccess = Status == DashCheckoutStatus.Complete,
                        Status = Status.ToString(),
                        TripId = TripId ?? 0
                    });
                }));
            }
        }

        public void Init(DashCheckoutValidationBundle bundle)
        {
            _checkoutId = bundle.CheckoutId;
            Status = bundle.Status;

            Task.Run(async () =>
            {
                var httpClient = await CheckoutService.GetUserHttpClient();

                // If the bundle's status is already final, no status request is made at all.
                while (!_completeStatuses.Contains(_status))
                {
                    await Task.Delay(DelayMs);

                    var result = await CheckoutService.GetDashCheckoutStatus(httpClient, _checkoutId);

                    if (result.IsError)
                    {
                        Status = DashCheckoutStatus.Error;
                        break;
                    }

                    var data = result.Result;
                    Status = data.Status;
                    TripId = data.TripId;
                }
            });
        }
    }
}
