/*
 * Wraps a native object that decodes from an API response, exposing whether the feature is
 * supported, the raw response fields and the decoding call. It has no public constructor, so
 * instances come from native code through the handle constructor. Each member sends its selector
 * either straight to the object or, for managed subclasses, to the native superclass, as
 * IsDirectBinding decides.
 */
using System.ComponentModel;
using Foundation;
using ObjCRuntime;
using CoreFoundation;
using ApiDefinition;

namespace StripeBindings.iOS {
	[Register("STPPaymentMethodThreeDSecureUsage", true)]
	public class STPPaymentMethodThreeDSecureUsage : NSObject, ISTPAPIResponseDecodable {
		public override NativeHandle ClassHandle { get { return class_ptr; } }

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected STPPaymentMethodThreeDSecureUsage (NSObjectFlag t)
			: base (t)
		{
			IsDirectBinding = GetType().Assembly == Messaging.this_assembly;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal STPPaymentMethodThreeDSecureUsage (NativeHandle handle)
			: base (handle)
		{
			IsDirectBinding = GetType().Assembly == Messaging.this_assembly;
		}

		[Export ("decodedObjectFromAPIResponse:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPAPIResponseDecodable DecodedObjectFromAPIResponse (NSDictionary response)
		{
			// A null response is passed as nil. The reply is wrapped as STPAPIResponseDecodable,
			// or null when native returns nil.
			var nativeHandle = response.GetHandle ();
			if (IsDirectBinding) {
				return Runtime.GetNSObject<STPAPIResponseDecodable> (Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("decodedObjectFromAPIResponse:"), nativeHandle));
			} else {
				return Runtime.GetNSObject<STPAPIResponseDecodable> (Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("decodedObjectFromAPIResponse:"), nativeHandle));
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSDictionary AllResponseFields {
			[Export ("allResponseFields", ArgumentSemantic.Copy)]
			get {
				NSDictionary result;
				if (IsDirectBinding) {
					// Returns the wrapper for whatever dictionary the native object holds; there
					// is no setter, so it is read-only from managed code.
					result = Runtime.GetNSObject<NSDictionary> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("allResponseFields")));
				} else {
					result = Runtime.GetNSObject<NSDictionary> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("allResponseFields")));
				}
				return result;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual bool Supported {
			[Export ("supported")]
			get {
				if (IsDirectBinding) {
					// The native BOOL is read afresh on each access; nothing is cached.
					return Messaging.bool_objc_msgSend (this.Handle, Selector.GetHandle ("supported"));
				} else {
					return Messaging.bool_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("supported"));
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("STPPaymentMethodThreeDSecureUsage");
	}
}
