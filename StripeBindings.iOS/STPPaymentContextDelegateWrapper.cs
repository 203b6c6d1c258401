/*
 * Lets managed code call STPPaymentContextDelegate methods on a native object known only by its
 * handle. Each method rejects null arguments, turns them into native handles and sends the
 * matching selector to Handle with objc_msgSend. A block argument is wrapped in a native block for
 * the length of the call and disposed of afterwards. The shipping-address callback has no method
 * here; the extension method on the interface reaches it instead.
 */
using System;

using Foundation;
using ObjCRuntime;
using UIKit;
using CoreGraphics;

namespace StripeBindings.iOS
{
    // @protocol STPPaymentContextDelegate <NSObject>
    internal sealed unsafe class STPPaymentContextDelegateWrapper : BaseWrapper, ISTPPaymentContextDelegate
    {
        /// <summary>
        /// Adopts an existing native handle; owns is handed to BaseWrapper unchanged.
        /// Preserve(Conditional = true) keeps this constructor whenever the linker keeps the class.
        /// </summary>
        [Preserve (Conditional = true)]
        public STPPaymentContextDelegateWrapper (NativeHandle handle, bool owns)
            : base (handle, owns)
        {
        }
        
        // -(void)paymentContext:(STPPaymentContext * _Nonnull)paymentContext didFailToLoadWithError:(NSError * _Nonnull)error;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("paymentContext:didFailToLoadWithError:")]
        public void PaymentContext (STPPaymentContext paymentContext, NSError error)
        {
			// Null arguments fail in managed code before any native send, because the native
			// parameters are declared nonnull.
			if (paymentContext is null)
				throw new ArgumentNullException (nameof (paymentContext));
			// GetNonNullHandle also rejects an object that no longer has a native handle, naming
			// the parameter in the error.
			IntPtr native_paymentContext = paymentContext.GetNonNullHandle (nameof (paymentContext));
			if (error is null)
				throw new ArgumentNullException (nameof (error));
			IntPtr native_error = error.GetNonNullHandle (nameof (error));
			// The selector is resolved by name on each call. Both handles go as plain pointers,
			// and nothing comes back.
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle (Handle, Selector.GetHandle ("paymentContext:didFailToLoadWithError:"), native_paymentContext, native_error);
        }
        
        // -(void)paymentContextDidChange:(STPPaymentContext * _Nonnull)paymentContext;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("paymentContextDidChange:")]
        public void PaymentContextDidChange (STPPaymentContext paymentContext)
        {
			if (paymentContext is null)
				throw new ArgumentNullException (nameof (paymentContext));
			IntPtr native_paymentContext = paymentContext.GetNonNullHandle (nameof (paymentContext));
			// A single-argument send of the change notification to the wrapped object.
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (Handle, Selector.GetHandle ("paymentContextDidChange:"), native_paymentContext);
        }
        
        // -(void)paymentContext:(STPPaymentContext * _Nonnull)paymentContext didCreatePaymentResult:(STPPaymentResult * _Nonnull)paymentResult completion:(STPErrorBlock _Nonnull)completion;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("paymentContext:didCreatePaymentResult:completion:")]
        public unsafe void PaymentContext (STPPaymentContext paymentContext, STPPaymentResult paymentResult, [BlockProxy (typeof (ObjCRuntime.Trampolines.NIDSTPErrorBlock))] STPErrorBlock completion)
        {
			if (paymentContext is null)
				throw new ArgumentNullException (nameof (paymentContext));
			IntPtr native_paymentContext = paymentContext.GetNonNullHandle (nameof (paymentContext));
			if (paymentResult is null)
				throw new ArgumentNullException (nameof (paymentResult));
			IntPtr native_paymentResult = paymentResult.GetNonNullHandle (nameof (paymentResult));
			// completion is checked like the objects because it is turned into a native block
			// below.
			if (completion is null)
				throw new ArgumentNullException (nameof (completion));
			// CreateBlock builds a native block literal around the managed delegate. The native
			// method receives the address of that struct, not the struct itself.
			var block_completion = Trampolines.SDSTPErrorBlock.CreateBlock (completion);
			try {
				// The block lives in this stack frame, so native code that keeps the callback past
				// this call has to copy it.
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (Handle, Selector.GetHandle ("paymentContext:didCreatePaymentResult:completion:"), native_paymentContext, native_paymentResult, (IntPtr) (&block_completion));
			} finally {
				// Dispose sits in finally, so the block is released whether the send returns or
				// throws.
				block_completion.Dispose ();
			}
        }
        
        // -(void)paymentContext:(STPPaymentContext * _Nonnull)paymentContext didFinishWithStatus:(STPPaymentStatus)status error:(NSError * _Nonnull)error;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("paymentContext:didFinishWithStatus:error:")]
        public void PaymentContext (STPPaymentContext paymentContext, STPPaymentStatus status, NSError error)
        {
			if (paymentContext is null)
				throw new ArgumentNullException (nameof (paymentContext));
			IntPtr native_paymentContext = paymentContext.GetNonNullHandle (nameof (paymentContext));
			// Unlike the other methods here, error is not checked for null; a null error is sent
			// as a zero handle.
			IntPtr native_error = error is null ? IntPtr.Zero : error.Handle;
			// The status passes through ulong to nuint to fill the pointer-sized unsigned
			// argument. A status whose underlying value is 2 arrives natively as 2.
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_UIntPtr_NativeHandle (Handle, Selector.GetHandle ("paymentContext:didFinishWithStatus:error:"), native_paymentContext, (nuint) (ulong) status, native_error);
        }
        
    } /* class STPPaymentContextDelegateWrapper */
}
