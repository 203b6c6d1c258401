using CoreAnimation;
using CoreFoundation;
using CoreGraphics;
using CoreLocation;
using Foundation;
using ObjCRuntime;
using PdfKit;
using UIKit;


namespace StripeBindings.iOS {
	// @interface STPPaymentMethodCardWalletMasterpass : NSObject <STPAPIResponseDecodable>
	[BaseType(typeof(NSObject))]
	interface STPPaymentMethodCardWalletMasterpass : STPAPIResponseDecodable {
		// @property (readonly, nonatomic) STPPaymentMethodAddress * _Nullable billingAddress;
		[Export("billingAddress")]
		STPPaymentMethodAddress BillingAddress { get; }

		// @property (readonly, nonatomic) NSString * _Nullable email;
		[Export("email")]
		string Email { get; }

		// @property (readonly, nonatomic) NSString * _Nullable name;
		[Export("name")]
		string Name { get; }

		// @property (readonly, nonatomic) STPPaymentMethodAddress * _Nullable shippingAddress;
		[Export("shippingAddress")]
		STPPaymentMethodAddress ShippingAddress { get; }
	}

	// @interface STPPaymentMethodCardWalletVisaCheckout : NSObject <STPAPIResponseDecodable>
	[BaseType(typeof(NSObject))]
	interface STPPaymentMethodCardWalletVisaCheckout : STPAPIResponseDecodable {
		// @property (readonly, nonatomic) STPPaymentMethodAddress * _Nullable billingAddress;
		[Export("billingAddress")]
		STPPaymentMethodAddress BillingAddress { get; }

		// @property (readonly, nonatomic) NSString * _Nullable email;
		[Export("email")]
		string Email { get; }

		// @property (readonly, nonatomic) NSString * _Nullable name;
		[Export("name")]
		string Name { get; }

		// @property (readonly, nonatomic) STPPaymentMethodAddress * _Nullable shippingAddress;
		[Export("shippingAddress")]
		STPPaymentMethodAddress ShippingAddress { get; }
	}

	// @interface STPPaymentMethodiDEAL : NSObject <STPAPIResponseDecodable>
	[BaseType(typeof(NSObject))]
	interface STPPaymentMethodiDEAL : STPAPIResponseDecodable {
		// @property (readonly, nonatomic) NSString * _Nullable bankName;
		[Export("bankName")]
		string BankName { get; }

		// @property (readonly, nonatomic) NSString * _Nullable bankIdentifierCode;
		[Export("bankIdentifierCode")]
		string BankIdentifierCode { get; }
	}

	// @interface STPPaymentMethodiDEALParams : NSObject <STPFormEncodable>
	[BaseType(typeof(NSObject))]
	interface STPPaymentMethodiDEALParams : STPFormEncodable {
		// @property (nonatomic) NSString * _Nullable bankName;
		[Export("bankName")]
		[NullAllowed]
		string BankName { get; set; }

		// @property (copy, nonatomic) NSDictionary * _Nonnull additionalAPIParameters;
		[Export("additionalAPIParameters", ArgumentSemantic.Copy)]
		NSDictionary AdditionalAPIParameters { get; set; }
	}
}
