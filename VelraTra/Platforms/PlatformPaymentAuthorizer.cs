/*
 * Shows the Apple Pay sheet for one amount, turns the authorized payment into a Stripe token, and
 * passes the token and billing postal code to PaymentSuccess. AuthorizePayment resets the
 * per-payment flags and presents the sheet with this object as its delegate. PassKit then calls
 * DidAuthorizePayment2 and finally PaymentAuthorizationViewControllerDidFinish, which reads those
 * flags to decide whether to show an error alert before dismissing.
 */
using VelraTra.Core.Models.Registration;
using VelraTra.Core.Resources;
using VelraTra.Core.Services;
using VelraTra.ViewModels.Helpers;
using Foundation;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using PassKit;
using StripeBindings.iOS;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UIKit;

namespace VelraTra.Platforms
{
    public class PlatformPaymentAuthorizer : PKPaymentAuthorizationViewControllerDelegate, IPlatformPaymentAuthorizer
    {
        public Action<PlatformSpecificPayBundle> PaymentSuccess { get; set; }
        public Action PaymentFailed { get; set; }
        public Action DidFinish { get; set; }
        /// <summary>
        /// Both flags are reset by each AuthorizePayment. _didAuthorize becomes true when the user
        /// authorizes, _isSuccess only when Stripe returns a token, and the finish handler reads
        /// both.
        /// </summary>
        private bool _isSuccess { get; set; }
        private bool _didAuthorize { get; set; }

        private readonly IAppConfigurationService _appConfigurationService;
        private readonly IAppResourceService _appResourceService;

        private readonly NSString[] _supportedNetworks = new NSString[]
        {
            PKPaymentNetwork.Amex,
            PKPaymentNetwork.Discover,
            PKPaymentNetwork.MasterCard,
            PKPaymentNetwork.Visa
        };
        /// <summary>
        /// MakeSummaryItems reads this amount, so it must be set before the summary items are
        /// built.
        /// </summary>
        private decimal _payAmount = decimal.One;

        public PlatformPaymentAuthorizer(IAppConfigurationService appConfigurationService, IAppResourceService appResourceService)
        {
            _appConfigurationService = appConfigurationService;
            _appResourceService = appResourceService;
        }

        public void AuthorizePayment(decimal amount, string passName)
        {
            // With no card on any of the four supported networks, the wallet setup screen opens
            // instead and no payment starts.
            if(!PKPaymentAuthorizationViewController.CanMakePaymentsUsingNetworks(_supportedNetworks))
            {
                new PKPassLibrary().OpenPaymentSetup();
                return;
            }

            try
            {
                _payAmount = amount;
                _isSuccess = false;
                _didAuthorize = false;

                var request = new PKPaymentRequest();
                request.MerchantIdentifier = "YOUR_APPLE_PAY_MERCHANT_ID";
                request.CountryCode = "US";
                request.CurrencyCode = "USD";
                request.SupportedNetworks = _supportedNetworks;
                request.MerchantCapabilities = PKMerchantCapability.ThreeDS;
                request.PaymentSummaryItems = MakeSummaryItems(passName);

                // iOS 11 and later use the contact-field property, and older versions use the
                // address-field property, for the same postal address requirement.
                if (UIDevice.CurrentDevice.CheckSystemVersion(11, 0))
                {
                    request.RequiredBillingContactFields = PKContactFields.PostalAddress;
                }
                else
                {
                    request.RequiredBillingAddressFields = PKAddressField.PostalAddress;
                }

                var pkPaymentAuthorizationVC = new PKPaymentAuthorizationViewController(request);
                pkPaymentAuthorizationVC.Delegate = this;

                // The sheet is presented from the current top view controller. An exception while
                // building or presenting ends the call without any callback.
                WindowStateManager.Default.GetCurrentUIViewController().PresentViewController(
                    pkPaymentAuthorizationVC, true, null);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Builds a single item labelled with the pass name for _payAmount. The sheet shows the
        /// last item as the total, so the pass name labels the total.
        /// </summary>
        public PKPaymentSummaryItem[] MakeSummaryItems(string passName)
        {
            // Set up summary item(s)
            var items = new List<PKPaymentSummaryItem>();

            // Product Name
            var paymentSummaryItem = PKPaymentSummaryItem.Create(passName, new NSDecimalNumber((NSDecimal)_payAmount));
            items.Add(paymentSummaryItem);

            return items.ToArray();
        }

        [Export("paymentAuthorizationViewController:didAuthorizePayment:handler:")]
		public override void DidAuthorizePayment2(PKPaymentAuthorizationViewController controller, PKPayment payment, Action<PKPaymentAuthorizationResult> completion)
		{
            _didAuthorize = true;
            // The publishable key is read from configuration and set on Stripe's shared
            // configuration before every token call.
            STPPaymentConfiguration.SharedConfiguration().PublishableKey = _appConfigurationService.GetAppConfigValue("StripePublishableKey", false);
            
            // The sheet waits until completion is called. With a token it reports Success and
            // forwards the token, plus the postal code when a billing contact exists. Without one
            // it reports Failure and forwards nothing.
            STPAPIClient_ApplePay.CreateTokenWithPayment(STPAPIClient.SharedClient(), payment, new STPTokenCompletionBlock((token, error) => {
                if (token != null)
                {
                    completion(new PKPaymentAuthorizationResult(PKPaymentAuthorizationStatus.Success, null));
                    System.Console.WriteLine("Token not null");
                    _isSuccess = true;

                    var paymentInformation = new PlatformSpecificPayBundle();
                    paymentInformation.Token = token.ToString();

                    if (payment.BillingContact != null)
                    {
                        paymentInformation.ZipCode = payment.BillingContact.PostalAddress.PostalCode;
                    }

                    PaymentSuccess?.Invoke(paymentInformation);
                }
                else
                {
                    completion(new PKPaymentAuthorizationResult(PKPaymentAuthorizationStatus.Failure, null));
                    _isSuccess = false;
                }
            }));
        }

        [Export("paymentAuthorizationViewControllerDidFinish:")]
        public async override void PaymentAuthorizationViewControllerDidFinish(PKPaymentAuthorizationViewController controller)
        {
            // The error alert appears only when the user authorized but no token came back. A
            // cancelled sheet or a successful payment is just dismissed.
            if(!_isSuccess && _didAuthorize)
            {
                controller.DismissViewController(true, null);

                Console.WriteLine("Invoked starting");
                // Waits one second after the dismiss before Shell shows the alert on the main
                // thread.
                await Task.Delay(1000);

                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await Shell.Current.DisplayAlert(_appResourceService.GetAppResourceValue("PaymentErrorTitle"), _appResourceService.GetAppResourceValue("PaymentErrorMessage"), _appResourceService.GetAppResourceValue("Ok"));
                });
            }

            controller.DismissViewController(true, null);
        }
    }
}
