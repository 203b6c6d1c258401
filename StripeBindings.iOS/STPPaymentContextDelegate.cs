/*
 * Gives C# code a base class to subclass in order to receive STPPaymentContextDelegate callbacks
 * from a native payment context. Each callback is a virtual method exported under its Objective-C
 * selector. The base bodies throw, so overrides must not call base. The three constructors cover
 * three cases: a fresh native init, a derived class that creates its own native object, and
 * adopting an existing native handle. All three mark the object as not directly bound.
 */
using System.ComponentModel;

using Foundation;
using ObjCRuntime;
using UIKit;
using CoreGraphics;

namespace StripeBindings.iOS
{
    // @protocol STPPaymentContextDelegate <NSObject>
    [Protocol]
    [Register ("ApiDefinition__StripeBindings_iOS_STPPaymentContextDelegate", false)]
    [Model]
    public abstract class STPPaymentContextDelegate : NSObject, ISTPPaymentContextDelegate
    {
        // -(instancetype _Nonnull)init __attribute__((objc_designated_initializer));
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        [Export ("init")]
        protected STPPaymentContextDelegate () : base (NSObjectFlag.Empty)
        {
			// Every constructor sets this to false, so the object is handled as a managed subclass
			// rather than as a plain wrapper of a native class.
			IsDirectBinding = false;
			// Sends init with objc_msgSendSuper to SuperHandle, so the native superclass
			// initializer runs. InitializeHandle then adopts the returned pointer as this object's
			// native peer. Passing NSObjectFlag.Empty to base skipped the default init, so init is
			// sent only here.
			InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("init")), "init");
        }

        /// <summary>
        /// Used by derived constructors that allocate their own native object; the flag passes
        /// through and no handle is set here.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected STPPaymentContextDelegate (NSObjectFlag t) : base (t)
        {
			IsDirectBinding = false;
        }

        /// <summary>
        /// Adopts an object that already exists natively, taking its handle as given instead of
        /// sending init.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected internal STPPaymentContextDelegate (NativeHandle handle) : base (handle)
        {
			IsDirectBinding = false;
        }

        // @required -(void)paymentContext:(STPPaymentContext * _Nonnull)paymentContext didFailToLoadWithError:(NSError * _Nonnull)error;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("paymentContext:didFailToLoadWithError:")]
        public virtual void PaymentContext (STPPaymentContext paymentContext, NSError error)
        {
            // Required callback for a load failure with the error that caused it. The base body
            // throws, so a subclass overrides it and never calls base.
            throw new You_Should_Not_Call_base_In_This_Method ();
        }
        
        // @optional -(void)paymentContext:(STPPaymentContext * _Nonnull)paymentContext didCreatePaymentResult:(STPPaymentResult * _Nonnull)paymentResult completion:(STPErrorBlock _Nonnull)completion;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("paymentContext:didCreatePaymentResult:completion:")]
        public virtual void PaymentContext (STPPaymentContext paymentContext, STPPaymentResult paymentResult, [BlockProxy (typeof (ObjCRuntime.Trampolines.NIDSTPErrorBlock))] STPErrorBlock completion)
        {
            // completion is an error-taking block. Calling it from the override hands the outcome
            // of handling paymentResult back to native code.
            throw new You_Should_Not_Call_base_In_This_Method ();
        }
        
        // @optional -(void)paymentContext:(STPPaymentContext * _Nonnull)paymentContext didFinishWithStatus:(STPPaymentStatus)status error:(NSError * _Nonnull)error;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("paymentContext:didFinishWithStatus:error:")]
        public virtual void PaymentContext (STPPaymentContext paymentContext, STPPaymentStatus status, NSError error)
        {
            // Receives the final STPPaymentStatus together with an error object. As with every
            // callback here, the base implementation throws.
            throw new You_Should_Not_Call_base_In_This_Method ();
        }
        
        // @optional -(void)paymentContext:(STPPaymentContext * _Nonnull)paymentContext didUpdateShippingAddress:(STPAddress * _Nonnull)address completion:(void (^ _Nonnull)(STPShippingStatus, NSError * _Nonnull, NSArray<PKShippingMethod *> * _Nonnull, PKShippingMethod * _Nonnull))completion;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("paymentContext:didUpdateShippingAddress:completion:")]
        public virtual void PaymentContext (STPPaymentContext paymentContext, STPAddress address, [BlockProxy (typeof (ObjCRuntime.Trampolines.NIDSTPShippingMethodsCompletionBlock))] STPShippingMethodsCompletionBlock completion)
        {
            // completion takes, in order, a shipping status, an error, the list of
            // PKShippingMethod options and one chosen method, matching the native block signature
            // above.
            throw new You_Should_Not_Call_base_In_This_Method ();
        }
        
        // @optional -(void)paymentContextDidChange:(STPPaymentContext * _Nonnull)paymentContext;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("paymentContextDidChange:")]
        public virtual void PaymentContextDidChange (STPPaymentContext paymentContext)
        {
            // Change notification carrying only the context; override it without calling base.
            throw new You_Should_Not_Call_base_In_This_Method ();
        }
    }
}
