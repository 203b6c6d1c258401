using System;
using CoreFoundation;
using Foundation;
using ObjCRuntime;
using SystemConfiguration;
using UIKit;

namespace StripeBindings.iOS
{
	// @interface STPCardValidator : NSObject
	[BaseType(typeof(NSObject))]
	interface STPCardValidator
	{
		// +(STPCardValidationState)validationStateForNumber:(NSString * _Nullable)cardNumber validatingCardBrand:(BOOL)validatingCardBrand;
		[Export("validationStateForNumber:validatingCardBrand:")]
		[Static]
		STPCardValidationState ValidationStateForNumber([NullAllowed] string cardNumber, bool validatingCardBrand);

		// +(STPCardValidationState)validationStateForCVC:(NSString * _Nonnull)cvc cardBrand:(STPCardBrand)brand;
		[Export("validationStateForCVC:cardBrand:")]
		[Static]
		STPCardValidationState ValidationStateForCVC(string cvc, STPCardBrand brand);

		// +(STPCardValidationState)validationStateForCard:(STPCardParams *)card;
		[Export("validationStateForCard:")]
		[Static]
		STPCardValidationState ValidationStateForCard(STPCardParams card);

		// +(STPCardValidationState)validationStateForExpirationMonth:(NSString * _Nonnull)expirationMonth;
		[Export("validationStateForExpirationMonth:")]
		[Static]
		STPCardValidationState ValidationStateForExpirationMonth(string expirationMonth);

		// +(STPCardValidationState)validationStateForExpirationYear:(NSString * _Nonnull)expirationYear inMonth:(NSString * _Nonnull)expirationMonth;
		[Export("validationStateForExpirationYear:inMonth:")]
		[Static]
		STPCardValidationState ValidationStateForExpirationYear(string expirationYear, string expirationMonth);

		// +(BOOL)stringIsNumeric:(NSString * _Nonnull)string;
		[Export("stringIsNumeric:")]
		[Static]
		bool StringIsNumeric(string @string);

		// +(NSInteger)maxLengthForCardBrand:(STPCardBrand)brand;
		[Export("maxLengthForCardBrand:")]
		[Static]
		nint MaxLengthForCardBrand(STPCardBrand brand);

		// +(NSSet<NSNumber *> * _Nonnull)lengthsForCardBrand:(STPCardBrand)brand;
		[Export("lengthsForCardBrand:")]
		[Static]
		NSSet<NSNumber> LengthsForCardBrand(STPCardBrand brand);

		// +(NSInteger)fragmentLengthForCardBrand:(STPCardBrand)brand;
		[Export("fragmentLengthForCardBrand:")]
		[Static]
		nint FragmentLengthForCardBrand(STPCardBrand brand);

		// +(NSUInteger)maxCVCLengthForCardBrand:(STPCardBrand)brand;
		[Export("maxCVCLengthForCardBrand:")]
		[Static]
		nuint MaxCVCLengthForCardBrand(STPCardBrand brand);

		// +(STPCardBrand)brandForNumber:(NSString * _Nonnull)cardNumber;
		[Export("brandForNumber:")]
		[Static]
		STPCardBrand BrandForNumber(string cardNumber);

		// +(NSString * _Nonnull)sanitizedNumericStringForString:(NSString * _Nonnull)string;
		[Export("sanitizedNumericStringForString:")]
		[Static]
		string SanitizedNumericStringForString(string @string);
	}
}
