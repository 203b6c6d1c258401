/*
 * Gives managed code read-only access to a native card payment method: brand, country, expiry,
 * funding, last four digits, fingerprint, and its nested checks, 3-D Secure usage and wallet
 * objects. No public constructor is declared, so managed code gets instances through the handle
 * constructor, for example when Runtime.GetNSObject wraps a value returned by another binding.
 * Each getter sends its selector directly or to the superclass according to IsDirectBinding, then
 * converts the reply. Strings are read through CFString, nested objects are wrapped with
 * GetNSObject, the brand is converted to its enum, and the expiry values are returned as raw nint.
 */
using System;
using System.ComponentModel;

using ApiDefinition;
using CoreFoundation;
using CoreGraphics;
using CoreMedia;
using Foundation;
using ObjCRuntime;

namespace StripeBindings.iOS {
	[Register ("STPPaymentMethodCard", true)]
	public class STPPaymentMethodCard : NSObject, ISTPAPIResponseDecodable
	{
		/// <summary>
		/// Lets the runtime map this managed type to its native class through the pointer cached in
		/// class_ptr.
		/// </summary>
		public override ObjCRuntime.NativeHandle ClassHandle => class_ptr;

		/// <summary>
		/// Looked up by name once, when the type is initialised.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly ObjCRuntime.NativeHandle class_ptr = ObjCRuntime.Class.GetHandle ("STPPaymentMethodCard");

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected STPPaymentMethodCard (NSObjectFlag t) : base (t)
		{
			// Same test as in the other bindings: true only when the runtime type is this class
			// and not a subclass from another assembly.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal STPPaymentMethodCard (NativeHandle handle) : base (handle)
		{
			// The usual entry point here. It wraps an existing native card object without sending
			// init.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[Export ("decodedObjectFromAPIResponse:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPAPIResponseDecodable? DecodedObjectFromAPIResponse (NSDictionary response)
		{
			// A null response becomes a zero handle and is sent as nil.
			var __handle = response.GetHandle ();
			if (IsDirectBinding) {
				// A nil result becomes null after wrapping.
				return Runtime.GetNSObject<STPAPIResponseDecodable> (Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("decodedObjectFromAPIResponse:"), __handle));
			} else {
				return Runtime.GetNSObject<STPAPIResponseDecodable> (Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("decodedObjectFromAPIResponse:"), __handle));
			}
		}
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSDictionary? AllResponseFields {
			[Export ("allResponseFields", ArgumentSemantic.Copy)]
			get {
				NSDictionary ret;
				if (IsDirectBinding) {
					// There is no setter, so this dictionary can only be read from managed code.
					ret = Runtime.GetNSObject<NSDictionary> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("allResponseFields")));
				} else {
					ret = Runtime.GetNSObject<NSDictionary> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("allResponseFields")));
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPCardBrand Brand {
			[Export ("brand")]
			get {
				STPCardBrand ret;
				if (IsDirectBinding) {
					// The native value is read as a signed pointer-sized integer and widened to
					// long before the enum cast. Any value is accepted, including ones with no
					// named STPCardBrand member.
					ret = (STPCardBrand) (long) Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("brand"));
				} else {
					ret = (STPCardBrand) (long) Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("brand"));
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPPaymentMethodCardChecks? Checks {
			[Export ("checks")]
			get {
				STPPaymentMethodCardChecks ret;
				if (IsDirectBinding) {
					// Wrapped through GetNSObject, so a nil nested object is returned as null
					// rather than as an empty wrapper.
					ret = Runtime.GetNSObject<STPPaymentMethodCardChecks> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("checks")));
				} else {
					ret = Runtime.GetNSObject<STPPaymentMethodCardChecks> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("checks")));
				}
				return ret;
			}
		}
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? Country {
			[Export ("country")]
			get {
				if (IsDirectBinding) {
					// CFString.FromHandle turns a nil reply into null, so callers must allow for a
					// missing country.
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("country")));
				} else {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("country")));
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual nint ExpMonth {
			[Export ("expMonth")]
			get {
				if (IsDirectBinding) {
					// Returned without conversion or range check, so whatever integer the native
					// object holds reaches the caller unchanged.
					return Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("expMonth"));
				} else {
					return Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("expMonth"));
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual nint ExpYear {
			[Export ("expYear")]
			get {
				if (IsDirectBinding) {
					// Like ExpMonth, this is the raw native integer with no validation.
					return Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("expYear"));
				} else {
					return Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("expYear"));
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? Fingerprint {
			[Export ("fingerprint")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("fingerprint")));
				} else {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("fingerprint")));
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? Funding {
			[Export ("funding")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("funding")));
				} else {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("funding")));
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? Last4 {
			[Export ("last4")]
			get {
				if (IsDirectBinding) {
					// Read as a string and not a number, so any leading zeros the native value has
					// are kept.
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("last4")));
				} else {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("last4")));
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPPaymentMethodThreeDSecureUsage? ThreeDSecureUsage {
			[Export ("threeDSecureUsage")]
			get {
				STPPaymentMethodThreeDSecureUsage ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<STPPaymentMethodThreeDSecureUsage> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("threeDSecureUsage")));
				} else {
					ret = Runtime.GetNSObject<STPPaymentMethodThreeDSecureUsage> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("threeDSecureUsage")));
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPPaymentMethodCardWallet? Wallet {
			[Export ("wallet")]
			get {
				STPPaymentMethodCardWallet ret;
				if (IsDirectBinding) {
					// Null when the native object has no wallet.
					ret = Runtime.GetNSObject<STPPaymentMethodCardWallet> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("wallet")));
				} else {
					ret = Runtime.GetNSObject<STPPaymentMethodCardWallet> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("wallet")));
				}
				return ret;
			}
		}
	} /* class STPPaymentMethodCard */
}
