/*
 * Exposes native card error-code string constants as managed NSString values. Each property reads
 * its exported symbol from the app's own executable, the __Internal library, the first time it is
 * read and stores it in a private nullable field. Later reads return that stored object without
 * another symbol lookup. All properties follow the same pattern and share no state beyond their
 * own field.
 */
#nullable enable
using ObjCRuntime;
using Foundation;
using UIKit;

namespace StripeBindings.iOS
{
	/// <summary>
	/// Static and never instantiated; every member is one lazily loaded constant.
	/// </summary>
	public static class STPCardErrorCodeKeys {
		/// <summary>
		/// Cache for the constant; null means it has not been loaded yet.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString? _STPCardDeclined;

		// extern NSString *const _Nonnull STPCardDeclined;
		[Field ("STPCardDeclined", "__Internal")]
		public static NSString STPCardDeclined {
			get {
				// A lookup happens only while the cache is null; if the lookup itself returns
				// null, the field stays null and the next read tries again.
				if (_STPCardDeclined is null)
					_STPCardDeclined = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "STPCardDeclined");
				// The null-forgiving operator only quiets the nullable warning and performs no
				// check on the value.
				return _STPCardDeclined!;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString? _STPExpiredCard;

		// extern NSString *const _Nonnull STPExpiredCard;
		[Field ("STPExpiredCard", "__Internal")]
		public static NSString STPExpiredCard {
			get {
				// Same lazy load, keyed by the symbol name that the Field attribute above also
				// names.
				if (_STPExpiredCard is null)
					_STPExpiredCard = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "STPExpiredCard");
				return _STPExpiredCard!;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString? _STPIncorrectCVC;

		// extern NSString *const _Nonnull STPIncorrectCVC;
		[Field ("STPIncorrectCVC", "__Internal")]
		public static NSString STPIncorrectCVC {
			get {
				if (_STPIncorrectCVC is null)
					_STPIncorrectCVC = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "STPIncorrectCVC");
				return _STPIncorrectCVC!;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString? _STPIncorrectNumber;

		// extern NSString *const _Nonnull STPIncorrectNumber;
		[Field ("STPIncorrectNumber", "__Internal")]
		public static NSString STPIncorrectNumber {
			get {
				if (_STPIncorrectNumber is null)
					_STPIncorrectNumber = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "STPIncorrectNumber");
				return _STPIncorrectNumber!;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString? _STPInvalidCVC;

		// extern NSString *const _Nonnull STPInvalidCVC;
		[Field ("STPInvalidCVC", "__Internal")]
		public static NSString STPInvalidCVC {
			get {
				if (_STPInvalidCVC is null)
					_STPInvalidCVC = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "STPInvalidCVC");
				return _STPInvalidCVC!;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString? _STPInvalidExpMonth;

		// extern NSString *const _Nonnull STPInvalidExpMonth;
		[Field ("STPInvalidExpMonth", "__Internal")]
		public static NSString STPInvalidExpMonth {
			get {
				if (_STPInvalidExpMonth is null)
					_STPInvalidExpMonth = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "STPInvalidExpMonth");
				return _STPInvalidExpMonth!;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString? _STPInvalidExpYear;

		// extern NSString *const _Nonnull STPInvalidExpYear;
		[Field ("STPInvalidExpYear", "__Internal")]
		public static NSString STPInvalidExpYear {
			get {
				if (_STPInvalidExpYear is null)
					_STPInvalidExpYear = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "STPInvalidExpYear");
				return _STPInvalidExpYear!;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString? _STPInvalidNumber;

		// extern NSString *const _Nonnull STPInvalidNumber;
		[Field ("STPInvalidNumber", "__Internal")]
		public static NSString STPInvalidNumber {
			get {
				// The string passed here must match the exported symbol exactly, or the lookup
				// finds nothing.
				if (_STPInvalidNumber is null)
					_STPInvalidNumber = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "STPInvalidNumber");
				return _STPInvalidNumber!;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString? _STPProcessingError;

		// extern NSString *const _Nonnull STPProcessingError;
		[Field ("STPProcessingError", "__Internal")]
		public static NSString STPProcessingError {
			// Follows the same load-once pattern as every other key in this class.
			get {
				if (_STPProcessingError is null)
					_STPProcessingError = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "STPProcessingError");
				return _STPProcessingError!;
			}
		}
	}
}
