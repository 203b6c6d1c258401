/*
 * Exposes a native Objective-C class named Stripe and a set of exported native constants to .NET
 * by forwarding each member to the Objective-C runtime. Static members send their selector
 * straight to the class object held in class_ptr, so no instance is needed for them. String
 * arguments are turned into native CFStrings just before each send and released right after it
 * returns. StripeGlobalConstants looks symbols up by name through Dlfcn in the __Internal library
 * handle and caches each string constant after its first successful read.
 */
using System.ComponentModel;
using ApiDefinition;
using CoreFoundation;
using Foundation;
using ObjCRuntime;
using PassKit;
using UIKit;

namespace StripeBindings.iOS
{
	/// <summary>
	/// The true argument marks this type as a wrapper of an existing native class called Stripe, so
	/// no new Objective-C class is registered for it.
	/// </summary>
	[Register ("Stripe", true)]
	public unsafe class Stripe : NSObject
	{
		/// <summary>
		/// Resolved once, when the type is initialized; every static member below sends its message
		/// to this class object.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr =
			Class.GetHandle ("Stripe");

		public override NativeHandle ClassHandle => class_ptr;

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		public Stripe () : base (NSObjectFlag.Empty)
		{
			// True only when the runtime type is declared in this assembly; a subclass from
			// another assembly gets false and has init sent to the superclass implementation
			// through SuperHandle instead of to its own class.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		/// <summary>
		/// Computes only the direct-binding flag and sends no init, leaving native initialization
		/// to the subclass that chains here.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected Stripe (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		/// <summary>
		/// Wraps a native object that already exists, so no init message is sent.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal Stripe (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[Export ("canSubmitPaymentRequest:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static bool CanSubmitPaymentRequest (PKPaymentRequest paymentRequest)
		{
			// A null request throws ArgumentNullException naming the parameter before any message
			// is sent.
			var __paymentRequest = paymentRequest.GetNonNullHandle (nameof (paymentRequest));
			// Sent to the class object, so the answer comes from the native class method and no
			// Stripe instance is involved.
			return Messaging.bool_objc_msgSend_NativeHandle (class_ptr, Selector.GetHandle ("canSubmitPaymentRequest:"), __paymentRequest);
		}

		[Export ("handleStripeURLCallbackWithURL:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static bool HandleStripeURLCallbackWithURL (NSUrl url)
		{
			// As above, a null url throws before the send, and the native boolean is returned
			// unchanged.
			var __url = url.GetNonNullHandle (nameof (url));
			return Messaging.bool_objc_msgSend_NativeHandle (class_ptr, Selector.GetHandle ("handleStripeURLCallbackWithURL:"), __url);
		}

		[Export ("paymentRequestWithMerchantIdentifier:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static PKPaymentRequest PaymentRequestWithMerchantIdentifier (string merchantIdentifier)
		{
			// Null is rejected before any native string is allocated, so that path has nothing to
			// release.
			if (merchantIdentifier is null)
				ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (merchantIdentifier));
			var __merchantIdentifier = CoreFoundation.CFString.CreateNative (merchantIdentifier);
			// GetNSObject reuses an existing managed wrapper for the returned handle or creates
			// one; a zero handle comes back as null even though the return type is not marked
			// nullable.
			var ret = Runtime.GetNSObject<PassKit.PKPaymentRequest> (Messaging.NativeHandle_objc_msgSend_NativeHandle (class_ptr, Selector.GetHandle ("paymentRequestWithMerchantIdentifier:"), __merchantIdentifier));
			// The native string is needed only for the duration of the send, so it is released as
			// soon as the wrapper has been obtained.
			CoreFoundation.CFString.ReleaseNative (__merchantIdentifier);
			return ret;
		}

		[Export ("paymentRequestWithMerchantIdentifier:country:currency:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static PKPaymentRequest PaymentRequestWithMerchantIdentifier (string merchantIdentifier, string countryCode, string currencyCode)
		{
			if (merchantIdentifier is null)
				ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (merchantIdentifier));
			if (countryCode is null)
				ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (countryCode));
			if (currencyCode is null)
				ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (currencyCode));
			// All three strings are created before the single send and released after it in the
			// same order; each one belongs to this method alone.
			var __merchantIdentifier = CoreFoundation.CFString.CreateNative (merchantIdentifier);
			var __countryCode = CoreFoundation.CFString.CreateNative (countryCode);
			var __currencyCode = CoreFoundation.CFString.CreateNative (currencyCode);
			var ret = Runtime.GetNSObject<PassKit.PKPaymentRequest> (Messaging.NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (class_ptr, Selector.GetHandle ("paymentRequestWithMerchantIdentifier:country:currency:"), __merchantIdentifier, __countryCode, __currencyCode));
			CoreFoundation.CFString.ReleaseNative (__merchantIdentifier);
			CoreFoundation.CFString.ReleaseNative (__countryCode);
			CoreFoundation.CFString.ReleaseNative (__currencyCode);
			return ret;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static string? DefaultPublishableKey {
			[Export ("defaultPublishableKey")]
			get {
				NativeHandle ret = Messaging.NativeHandle_objc_msgSend (class_ptr, Selector.GetHandle ("defaultPublishableKey"));
				// FromHandle turns a zero handle into null, which is why the property type is
				// string?.
				return CFString.FromHandle (ret);
			}
			[Export ("setDefaultPublishableKey:")]
			set  {
				// Unlike the methods above, the setter has no null check, so a null value goes to
				// CreateNative and ReleaseNative as it is.
				var __value = CFString.CreateNative (value);
				Messaging.void_objc_msgSend_NativeHandle (class_ptr, Selector.GetHandle ("setDefaultPublishableKey:"), __value);
				CFString.ReleaseNative (__value);
			}
		}

		/// <summary>
		/// Only a getter is bound, and every read queries the native class again; nothing is cached
		/// on the managed side.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static bool DeviceSupportsApplePay {
			[Export ("deviceSupportsApplePay")]
			get {
				return Messaging.bool_objc_msgSend (class_ptr, Selector.GetHandle ("deviceSupportsApplePay"));
			}
		}

		/// <summary>
		/// The value is kept only on the native side; each get and each set is a fresh message to
		/// the class object.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static bool JCBPaymentNetworkSupported {
			[Export ("isJCBPaymentNetworkSupported")]
			get {
				return Messaging.bool_objc_msgSend (class_ptr, Selector.GetHandle ("isJCBPaymentNetworkSupported"));
			}
			[Export ("setJCBPaymentNetworkSupported:")]
			set {
				Messaging.void_objc_msgSend_bool (class_ptr, Selector.GetHandle ("setJCBPaymentNetworkSupported:"), value);
			}
		}
	}

	/// <summary>
	/// String constants are cached in the nullable fields below, where null means not loaded yet.
	/// </summary>
	public static unsafe class StripeGlobalConstants
	{
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString? _STPContactFieldEmailAddress;

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString? _STPContactFieldName;

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString? _STPContactFieldPhoneNumber;

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString? _STPContactFieldPostalAddress;

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString? _StripeDomain;

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString? _StripeVersionString;

		[Field ("STPContactFieldEmailAddress", "__Internal")]
		public static NSString? STPContactFieldEmailAddress {
			get {
				// Loaded on first read; if the lookup yields null the field stays null and the
				// next read tries again.
				if (_STPContactFieldEmailAddress is null)
					_STPContactFieldEmailAddress = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "STPContactFieldEmailAddress");
				return _STPContactFieldEmailAddress;
			}
		}

		[Field ("STPContactFieldName", "__Internal")]
		public static NSString? STPContactFieldName {
			get {
				if (_STPContactFieldName is null)
					_STPContactFieldName = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "STPContactFieldName");
				return _STPContactFieldName;
			}
		}

		[Field ("STPContactFieldPhoneNumber", "__Internal")]
		public static NSString? STPContactFieldPhoneNumber {
			get {
				if (_STPContactFieldPhoneNumber is null)
					_STPContactFieldPhoneNumber = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "STPContactFieldPhoneNumber");
				return _STPContactFieldPhoneNumber;
			}
		}

		[Field ("STPContactFieldPostalAddress", "__Internal")]
		public static NSString? STPContactFieldPostalAddress {
			get {
				if (_STPContactFieldPostalAddress is null)
					_STPContactFieldPostalAddress = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "STPContactFieldPostalAddress");
				return _STPContactFieldPostalAddress;
			}
		}

		[Field ("StripeDomain", "__Internal")]
		public static NSString? StripeDomain {
			get {
				if (_StripeDomain is null)
					_StripeDomain = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "StripeDomain");
				return _StripeDomain;
			}
		}

		[Field ("StripeVersionNumber", "__Internal")]
		public static double StripeVersionNumber {
			get {
				// Unlike the string constants, this double has no cache field and is read from the
				// symbol on every access.
				return Dlfcn.GetDouble (Libraries.__Internal.Handle, "StripeVersionNumber");
			}
		}

		[Field ("StripeVersionString", "__Internal")]
		public static NSString? StripeVersionString {
			get {
				if (_StripeVersionString is null)
					_StripeVersionString = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "StripeVersionString");
				return _StripeVersionString;
			}
		}
	}
}
