/*
 * Supplies the shipping-address callback as an extension method on ISTPPaymentContextDelegate, so
 * it can be called on any implementation, including the wrapper, which has no method for it. It
 * follows the wrapper's steps: null checks, handle lookup, a temporary native block for
 * completion, and a send to the receiver's handle.
 */
using System;

using Foundation;
using ObjCRuntime;
using UIKit;
using CoreGraphics;

namespace StripeBindings.iOS
{
    public static class STPPaymentContextDelegate_Extensions
    {
        // -(void)paymentContext:(STPPaymentContext * _Nonnull)paymentContext didUpdateShippingAddress:(STPAddress * _Nonnull)address completion:(void (^ _Nonnull)(STPShippingStatus, NSError * _Nonnull, NSArray<PKShippingMethod *> * _Nonnull, PKShippingMethod * _Nonnull))completion;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public static unsafe void PaymentContext (this ISTPPaymentContextDelegate This, STPPaymentContext paymentContext, STPAddress address, [BlockProxy (typeof (ObjCRuntime.Trampolines.NIDSTPShippingMethodsCompletionBlock))] STPShippingMethodsCompletionBlock completion)
        {
			if (paymentContext is null)
				throw new ArgumentNullException (nameof (paymentContext));
			var native_paymentContext = paymentContext.GetNonNullHandle (nameof (paymentContext));
			if (address is null)
				throw new ArgumentNullException (nameof (address));
			var native_address = address.GetNonNullHandle (nameof (address));
			if (completion is null)
				throw new ArgumentNullException (nameof (completion));
			// The shipping completion becomes a native block whose address is passed. The finally
			// below disposes of it whether the send succeeds or throws.
			var block_completion = Trampolines.SDSTPShippingMethodsCompletionBlock.CreateBlock (completion);
			try {
				// Sends straight to This.Handle with objc_msgSend, so whatever native object sits
				// behind the interface handles the selector.
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("paymentContext:didUpdateShippingAddress:completion:"), native_paymentContext, native_address, (IntPtr) (&block_completion));
			} finally {
				block_completion.Dispose ();
			}
        }
        
    } /* class STPPaymentContextDelegate_Extensions */
}
