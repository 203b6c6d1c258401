/*
 * Managed proxy for a native ephemeral key provider. Its single Completion method satisfies both
 * interfaces it lists. Completion checks both arguments, makes a native string and a block, sends
 * createCustomerKeyWithAPIVersion:completion:, then frees the string and disposes the block.
 */
using System;
using ObjCRuntime;
using Foundation;
using CoreFoundation;
using Security;

namespace StripeBindings.iOS {
	internal sealed class STPEphemeralKeyProviderWrapper : BaseWrapper, ISTPEphemeralKeyProvider, ISTPCustomerEphemeralKeyProvider {
		[Preserve (Conditional = true)]
		public STPEphemeralKeyProviderWrapper (NativeHandle handle, bool owns) : base (handle, owns)
		{
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("createCustomerKeyWithAPIVersion:completion:")]
		public unsafe void Completion (string apiVersion, [BlockProxy (typeof (Trampolines.NIDSTPJSONResponseCompletionBlock))] STPJSONResponseCompletionBlock completion)
		{
			if (apiVersion is null)
				throw new ArgumentNullException (nameof (apiVersion));
			if (completion is null)
				throw new ArgumentNullException (nameof (completion));
			
			NativeHandle arg0 = CFString.CreateNative (apiVersion);
			// The block is held in a local and its address is passed, so it lives only until the
			// finally block disposes it.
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
