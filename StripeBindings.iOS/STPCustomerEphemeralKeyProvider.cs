/*
 * Abstract managed base for objects that answer the native
 * createCustomerKeyWithAPIVersion:completion: message. A subclass overrides Completion, and native
 * code reaches that override. IsDirectBinding is always false here, so the default init is sent to
 * the superclass.
 */
using System.ComponentModel;
using ObjCRuntime;
using Foundation;
using CoreFoundation;

namespace StripeBindings.iOS {
	[Model][Protocol][Register("ApiDefinition__StripeBindings_iOS_STPCustomerEphemeralKeyProvider", false)]
	public abstract unsafe class STPCustomerEphemeralKeyProvider : NSObject, ISTPCustomerEphemeralKeyProvider {
				[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		protected STPCustomerEphemeralKeyProvider () : base (NSObjectFlag.Empty)
		{
			// Fixed at false so init is always sent through the super handle, whatever assembly
			// the subclass lives in.
			IsDirectBinding = false;
			InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected STPCustomerEphemeralKeyProvider (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = false;
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal STPCustomerEphemeralKeyProvider (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = false;
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("createCustomerKeyWithAPIVersion:completion:")]
		public virtual void Completion (string apiVersion, [BlockProxy (typeof (Trampolines.NIDSTPJSONResponseCompletionBlock))] STPJSONResponseCompletionBlock completion)
		{
			// The base body only throws, so an override must supply the behaviour and must not
			// call base.
			throw new You_Should_Not_Call_base_In_This_Method ();
		}
		
	}
}
