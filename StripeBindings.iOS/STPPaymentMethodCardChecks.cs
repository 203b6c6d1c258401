using System.ComponentModel;

using ApiDefinition;
using CoreFoundation;
using CoreGraphics;
using CoreMedia;
using Foundation;
using ObjCRuntime;

namespace StripeBindings.iOS {
	[Register ("STPPaymentMethodCardChecks", true)]
	public class STPPaymentMethodCardChecks : NSObject, ISTPAPIResponseDecodable
	{
		/// <summary>
		/// Exposes the cached native class pointer to the runtime.
		/// </summary>
		public override ObjCRuntime.NativeHandle ClassHandle => class_ptr;

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly ObjCRuntime.NativeHandle class_ptr = ObjCRuntime.Class.GetHandle ("STPPaymentMethodCardChecks");

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected STPPaymentMethodCardChecks (NSObjectFlag t) : base (t)
		{
			// True only for this exact type, which selects the direct send path in every getter.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal STPPaymentMethodCardChecks (NativeHandle handle) : base (handle)
		{
			// Wraps an existing native checks object, such as the one returned by a card's Checks
			// getter.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[Export ("decodedObjectFromAPIResponse:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPAPIResponseDecodable? DecodedObjectFromAPIResponse (NSDictionary response)
		{
			// Null becomes a zero handle and reaches native code as nil.
			var __handle = response.GetHandle ();
			if (IsDirectBinding) {
				return Runtime.GetNSObject<STPAPIResponseDecodable> (Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("decodedObjectFromAPIResponse:"), __handle));
			} else {
				return Runtime.GetNSObject<STPAPIResponseDecodable> (Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("decodedObjectFromAPIResponse:"), __handle));
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPPaymentMethodCardCheckResult AddressLine1Check {
			[Export ("addressLine1Check")]
			get {
				STPPaymentMethodCardCheckResult ret;
				if (IsDirectBinding) {
					// Read as unsigned and widened to ulong before the cast, unlike the card
					// brand, which goes through a signed long. Values with no named enum member
					// pass through unchanged.
					ret = (STPPaymentMethodCardCheckResult) (ulong) Messaging.UIntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("addressLine1Check"));
				} else {
					ret = (STPPaymentMethodCardCheckResult) (ulong) Messaging.UIntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("addressLine1Check"));
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPPaymentMethodCardCheckResult AddressPostalCodeCheck {
			[Export ("addressPostalCodeCheck")]
			get {
				STPPaymentMethodCardCheckResult ret;
				if (IsDirectBinding) {
					ret = (STPPaymentMethodCardCheckResult) (ulong) Messaging.UIntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("addressPostalCodeCheck"));
				} else {
					ret = (STPPaymentMethodCardCheckResult) (ulong) Messaging.UIntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("addressPostalCodeCheck"));
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSDictionary? AllResponseFields {
			[Export ("allResponseFields", ArgumentSemantic.Copy)]
			get {
				NSDictionary ret;
				if (IsDirectBinding) {
					// A nil dictionary from native code is returned as null.
					ret = Runtime.GetNSObject<NSDictionary> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("allResponseFields")));
				} else {
					ret = Runtime.GetNSObject<NSDictionary> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("allResponseFields")));
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPPaymentMethodCardCheckResult CvcCheck {
			[Export ("cvcCheck")]
			get {
				STPPaymentMethodCardCheckResult ret;
				if (IsDirectBinding) {
					// Converted the same way as the two address check results.
					ret = (STPPaymentMethodCardCheckResult) (ulong) Messaging.UIntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("cvcCheck"));
				} else {
					ret = (STPPaymentMethodCardCheckResult) (ulong) Messaging.UIntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("cvcCheck"));
				}
				return ret;
			}
		}
	} /* class STPPaymentMethodCardChecks */
}
