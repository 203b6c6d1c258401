using System;
using Foundation;
using ObjCRuntime;

namespace StripeBindings.iOS
{
	// @interface STPConnectAccountParams : NSObject <STPFormEncodable>
	[BaseType(typeof(NSObject))]
	[DisableDefaultCtor]
	interface STPConnectAccountParams : STPFormEncodable
	{
		// -(instancetype _Nonnull)initWithTosShownAndAccepted:(BOOL)wasAccepted legalEntity:(STPLegalEntityParams * _Nonnull)legalEntity;
		[Export("initWithTosShownAndAccepted:legalEntity:")]
		IntPtr Constructor(bool wasAccepted, STPLegalEntityParams legalEntity);

		// -(instancetype _Nonnull)initWithLegalEntity:(STPLegalEntityParams * _Nonnull)legalEntity;
		[Export("initWithLegalEntity:")]
		IntPtr Constructor(STPLegalEntityParams legalEntity);

		// +(NSString * _Nonnull)rootObjectName;
		[Static]
		[Export("rootObjectName")]
		string RootObjectName { get; }

		// +(NSDictionary<NSString *,NSString *> * _Nonnull)propertyNamesToFormFieldNamesMapping;
		[Static]
		[Export("propertyNamesToFormFieldNamesMapping")]
		NSDictionary PropertyNamesToFormFieldNamesMapping { get; }

		// @property (copy, nonatomic) NSDictionary * _Nonnull additionalAPIParameters;
		[Export("additionalAPIParameters", ArgumentSemantic.Copy)]
		NSDictionary AdditionalAPIParameters { get; set; }

		// @property (readonly, nonatomic) NSNumber * _Nullable tosShownAndAccepted;
		[NullAllowed, Export("tosShownAndAccepted")]
		NSNumber TosShownAndAccepted { get; }

		// @property (readonly, nonatomic) STPLegalEntityParams * _Nonnull legalEntity;
		[Export("legalEntity")]
		STPLegalEntityParams LegalEntity { get; }
	}
}
