/*
 * Managed proxy for a native object that conforms to the customer ephemeral key protocol but has
 * no managed class of its own. Completion forwards the call as a single Objective-C message. The
 * owns flag passed to BaseWrapper says whether this wrapper holds a reference it must release.
 */
using System;
using ObjCRuntime;
using Foundation;
using CoreFoundation;
using Security;

namespace StripeBindings.iOS {
	internal sealed class STPCustomerEphemeralKeyProviderWrapper : BaseWrapper, ISTPCustomerEphemeralKeyProvider {
		[Preserve (Conditional = true)]
		public STPCustomerEphemeralKeyProviderWrapper (NativeHandle handle, bool owns) : base (handle, owns)
		{
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("createCustomerKeyWithAPIVersion:completion:")]
		public unsafe void Completion (string apiVersion, [BlockProxy (typeof (Trampolines.NIDSTPJSONResponseCompletionBlock))] STPJSONResponseCompletionBlock completion)
		{
			// Both arguments are checked before any native resource is created, so a null throws
			// without allocating a string or a block.
			if (apiVersion is null)
				throw new ArgumentNullException (nameof (apiVersion));
			if (completion is null)
				throw new ArgumentNullException (nameof (completion));
			
			// The string and the block are native copies of the managed values. The string is
			// released after the send, and the block is disposed in finally, so native code that
			// keeps the completion must copy the block itself.
			NativeHandle arg0 = CFString.CreateNative (apiVersion);
			var block_completion = Trampolines.SDSTPJSONResponseCompletionBlock.CreateBlock (completion);
			try {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle (this.Handle, Selector.GetHandle ("createCustomerKeyWithAPIVersion:completion:"), arg0, (IntPtr) (&block_completion));
				CFString.ReleaseNative (arg0);
			} finally {
				block_completion.Dispose ();
			}
		}
	}
}
