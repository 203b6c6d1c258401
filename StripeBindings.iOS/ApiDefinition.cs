using System;
using CoreFoundation;
using Foundation;
using ObjCRuntime;
using UIKit;

namespace StripeBindings.iOS
{
    // @protocol STPShippingAddressViewControllerDelegate <NSObject>
    [Protocol, Model]
    [BaseType(typeof(NSObject))]
    interface STPShippingAddressViewControllerDelegate
    {
        // -(void)shippingAddressViewController:(STPShippingAddressViewController * _Nonnull)addressViewController didEnterAddress:(STPAddress * _Nonnull)address completion:(STPShippingMethodsCompletionBlock _Nonnull)completion;
        [Export("shippingAddressViewController:didEnterAddress:completion:")]
        [Abstract]
        void ShippingAddressViewController(STPShippingAddressViewController addressViewController, STPAddress address, STPShippingMethodsCompletionBlock completion);

        // -(void)shippingAddressViewController:(STPShippingAddressViewController * _Nonnull)addressViewController didFinishWithAddress:(STPAddress * _Nonnull)address shippingMethod:(PKShippingMethod * _Nullable)method;
        [Export("shippingAddressViewController:didFinishWithAddress:shippingMethod:")]
        [Abstract]
        void ShippingAddressViewController(STPShippingAddressViewController addressViewController, STPAddress address, PassKit.PKShippingMethod method);

        // -(void)shippingAddressViewControllerDidCancel:(STPShippingAddressViewController * _Nonnull)addressViewController;
        [Export("shippingAddressViewControllerDidCancel:")]
        [Abstract]
        void ShippingAddressViewControllerDidCancel(STPShippingAddressViewController addressViewController);
    }

    // interface STPSource : STPAPIResponseDecodable <STPSourceProtocol, STPPaymentOption>
    [BaseType(typeof(NSObject))]
    [DisableDefaultCtor]
    interface STPSource : ISTPAPIResponseDecodable, ISTPPaymentOption, ISTPSourceProtocol
    {
        // -(STPAPIResponseDecodable)decodedObjectFromAPIResponse:(NSDictionary * _Nullable)response;
        [Export("decodedObjectFromAPIResponse:")]
        STPAPIResponseDecodable DecodedObjectFromAPIResponse(NSDictionary response);

        // @property (readwrite, copy, nonatomic) NSDictionary * _Nonnull allResponseFields;
        [Export("allResponseFields", ArgumentSemantic.Copy)]
        new NSDictionary AllResponseFields { get; }

        // @property (nonatomic) NSNumber * _Nullable amount;
        [Export("amount")]
        new NSNumber Amount { get; }

        // @property (nonatomic) STPSourceCardDetails * _Nullable cardDetails;
        [Export("cardDetails")]
        new STPSourceCardDetails CardDetails { get; }

        // @property (nonatomic) NSString * _Nullable clientSecret;
        [Export("clientSecret")]
        string ClientSecret { get; }

        // @property (nonatomic) NSDate * _Nullable created;
        [Export("created")]
        NSDate Created { get; }

        // @property (nonatomic) NSString * _Nullable currency;
        [Export("currency")]
        string Currency { get; }

        // @property (readonly, nonatomic) NSDictionary * _Nullable details;
        [Export("details")]
        NSDictionary Details { get; }

        // @property (nonatomic) enum STPSourceFlow flow;
        [Export("flow")]
        new STPSourceFlow Flow { get; }

        // @property (null_resettable, nonatomic, strong) UIImage * _Nonnull image;
        [Export("image", ArgumentSemantic.Strong)]
        new UIImage Image { get; }

        // @property (nonatomic, strong) NSString * _Nonnull label;
        [Export("label", ArgumentSemantic.Strong)]
        string Label { get; }

        // @property (nonatomic) BOOL livemode;
        [Export("livemode")]
        bool Livemode { get; }

        // @property (readwrite, copy, nonatomic) NSDictionary<NSString *,NSString *> * _Nullable metadata;
        [Export("metadata", ArgumentSemantic.Copy)]
        new NSDictionary<NSString, NSString> Metadata { get; }

        // @property (nonatomic) STPSourceOwner * _Nonnull owner;
        [Export("owner")]
        new STPSourceOwner Owner { get; }

        // @property (nonatomic) STPSourceReceiver * _Nonnull receiver;
        [Export("receiver")]
        new STPSourceReceiver Receiver { get; }

        // @property (nonatomic) STPSourceRedirect * _Nullable redirect;
        [Export("redirect")]
        new STPSourceRedirect Redirect { get; }

        // @property (nonatomic) STPSourceSEPADebitDetails * _Nullable sepaDebitDetails;
        [Export("sepaDebitDetails")]
        STPSourceSEPADebitDetails SepaDebitDetails { get; }

        // @property (readwrite, nonatomic) enum STPSourceStatus status;
        [Export("status")]
        STPSourceStatus Status { get; }

        // @property (nonatomic) NSString * _Nonnull stripeID;
        [Export("stripeID")]
        string StripeID { get; }

        // @property (readonly, nonatomic, strong) UIImage * _Nonnull templateImage;
        [Export("templateImage", ArgumentSemantic.Strong)]
        new UIImage TemplateImage { get; }

        // @property (readonly, nonatomic) enum STPSourceType type;
        [Export("type")]
        STPSourceType Type { get; }

        // @property (nonatomic) STPSourceUsage usage;
        [Export("usage")]
        STPSourceUsage Usage { get; }

        // @property (nonatomic) STPSourceVerification * _Nonnull verification;
        [Export("verification")]
        STPSourceVerification Verification { get; }
    }

    // interface STPSourceCardDetails : STPAPIResponseDecodable
    [BaseType(typeof(NSObject))]
    [DisableDefaultCtor]
    interface STPSourceCardDetails : ISTPAPIResponseDecodable
    {
        // -(STPAPIResponseDecodable)decodedObjectFromAPIResponse:(NSDictionary * _Nullable)response;
        [Export("decodedObjectFromAPIResponse:")]
        STPAPIResponseDecodable DecodedObjectFromAPIResponse(NSDictionary response);

        // @property (readwrite, copy, nonatomic) NSDictionary * _Nonnull allResponseFields;
        [Export("allResponseFields", ArgumentSemantic.Copy)]
        new NSDictionary AllResponseFields { get; }

        // @property (readonly, nonatomic) STPCardBrand brand;
        [Export("brand")]
        STPCardBrand Brand { get; }

        // @property (readonly, nonatomic) NSString * _Nullable country;
        [Export("country")]
        string Country { get; }

        // @property (readonly, nonatomic) NSUInteger expMonth;
        [Export("expMonth")]
        nuint ExpMonth { get; }

        // @property (readonly, nonatomic) NSUInteger expYear;
        [Export("expYear")]
        nuint ExpYear { get; }

        // @property (readonly, nonatomic) STPCardFundingType funding;
        [Export("funding")]
        STPCardFundingType Funding { get; }

        // @property (readonly, nonatomic, getter=isApplePayCard) BOOL applePayCard;
        [Export("isApplePayCard")]
        bool IsApplePayCard { [Bind("isApplePayCard")] get; }

        // @property (readonly, nonatomic) NSString * _Nullable last4;
        [Export("last4")]
        string Last4 { get; }

        // @property (readonly, nonatomic, nonnull) STPSourceCard3DSecureStatus threeDSecure;
        [Export("threeDSecure")]
        STPSourceCard3DSecureStatus ThreeDSecure { get; }
    }
}
