/*
 * Wraps a native STPCustomerDeserializer so managed code can build one from a raw HTTP result or
 * from parsed JSON, and then read back the parsed customer or the error. Each constructor and
 * getter sends one Objective-C message. Whether that message goes directly or to the superclass
 * depends on IsDirectBinding, which every constructor sets before its first send.
 */
using System.ComponentModel;
using ObjCRuntime;
using Foundation;
using CoreFoundation;

namespace StripeBindings.iOS {
	[Register("STPCustomerDeserializer", true)]
	public unsafe class STPCustomerDeserializer : NSObject {
				/// <summary>
				/// The native class handle is looked up once by name. ClassHandle returns it so the
				/// runtime knows which Objective-C class backs this type.
				/// </summary>
				[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("STPCustomerDeserializer");
		
		public override NativeHandle ClassHandle => class_ptr;
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		public STPCustomerDeserializer () : base (NSObjectFlag.Empty)
		{
			// This is true only when the object's runtime type lives in this binding assembly. A
			// subclass from another assembly gets false, so messages go through objc_msgSendSuper
			// to the native implementation instead of back into the subclass's own exported
			// overrides.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected STPCustomerDeserializer (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal STPCustomerDeserializer (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("initWithData:urlResponse:error:")]
		public STPCustomerDeserializer (NSData data, NSUrlResponse? urlResponse, NSError? error) : base (NSObjectFlag.Empty)
		{
			// All arguments are converted before any message is sent. A null NSData, NSUrlResponse
			// or NSError becomes a zero handle, which reaches native code as nil.
			NativeHandle arg0 = data.GetHandle ();
			NativeHandle arg1 = urlResponse.GetHandle ();
			NativeHandle arg2 = error.GetHandle ();
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (this.Handle, Selector.GetHandle ("initWithData:urlResponse:error:"), arg0, arg1, arg2), "initWithData:urlResponse:error:");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle (this.SuperHandle, Selector.GetHandle ("initWithData:urlResponse:error:"), arg0, arg1, arg2), "initWithData:urlResponse:error:");
			}
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("initWithJSONResponse:")]
		public STPCustomerDeserializer (NSObject json) : base (NSObjectFlag.Empty)
		{
			// Unlike the three-argument constructor, a null json throws ArgumentNullException
			// here, before native init runs.
			NativeHandle arg0 = json.GetNonNullHandle (nameof (json));
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("initWithJSONResponse:"), arg0), "initWithJSONResponse:");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("initWithJSONResponse:"), arg0), "initWithJSONResponse:");
			}
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPCustomer? Customer {
			[Export ("customer")]
			get {
				STPCustomer ret;
				if (IsDirectBinding) {
					// A zero handle from the native getter yields null, so Customer can be null.
					ret = global::ObjCRuntime.Runtime.GetNSObject<STPCustomer> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("customer")));
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<STPCustomer> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("customer")));
				}
				return ret;
			}
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSError? Error {
			[Export ("error")]
			get {
				// Follows the same pattern as Customer: the native error is wrapped, or null comes
				// back for a zero handle.
				NSError ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<NSError> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("error")));
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<NSError> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("error")));
				}
				return ret;
			}
		}
		
	}
}
