/*
 * Binds the native STPAPIClient class and several of its Objective-C categories for managed
 * callers. Each category becomes a static class of extension methods on STPAPIClient, and their
 * methods share one pattern. They reject null required arguments, turn objects into native handles
 * and strings into temporary native strings, and wrap the managed completion delegate in a native
 * block. Then they send the selector, release the strings and dispose the block. STPAPIClient
 * itself provides the initializers, the class-level SharedClient accessor and three properties.
 * Each of these sends either a direct message or a message to the native superclass, depending on
 * IsDirectBinding.
 */
using System;

using Foundation;
using ObjCRuntime;
using Messaging = ApiDefinition.Messaging;

namespace StripeBindings.iOS
{
    // @interface STPAPIClient (ApplePay)
    public static class STPAPIClient_ApplePay
    {
        /// <summary>
        /// Native class handle, looked up by name once when this static class is first used.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        static readonly NativeHandle class_ptr = Class.GetHandle ("STPAPIClient");

#nullable enable
        // -(void)createSourceWithPayment:(PKPayment * _Nonnull)payment completion:(STPSourceCompletionBlock _Nonnull)completion;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("createSourceWithPayment:completion:")]
        public static unsafe void CreateSourceWithPayment (this STPAPIClient This, PassKit.PKPayment payment, [BlockProxy (typeof (Trampolines.NIDSTPSourceCompletionBlock))] STPSourceCompletionBlock completion)
        {
            // Null arguments fail here with ArgumentNullException before any native call is made,
            // so the message is never sent with nil for a parameter the native signature marks
            // nonnull.
            if (payment is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (payment));

            // The handle is read before the completion check. A null completion still throws at
            // that point, and nothing native has been allocated yet, so nothing needs releasing.
            var __handle1 = payment.GetNonNullHandle (nameof (payment));
            if (completion is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (completion));

            // CreateBlock wraps the delegate in a block literal that lives in this stack frame,
            // and its address is what the native method receives. Under Objective-C block rules,
            // native code that keeps the callback past this call has to copy the block.
            var block_completion = Trampolines.SDSTPSourceCompletionBlock.CreateBlock (completion);

            // The try/finally ties the block's lifetime to the message send: whether the call
            // returns or throws, the block is disposed afterwards.
            try {
                Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("createSourceWithPayment:completion:"), __handle1, (IntPtr) (&block_completion));
            } finally {
                // Disposing drops the stack block's own hold on the delegate. A copy made by
                // native code during the call keeps its own reference.
                block_completion.Dispose ();
            }
        }

        // -(void)createTokenWithPayment:(PKPayment * _Nonnull)payment completion:(STPTokenCompletionBlock _Nonnull)completion;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("createTokenWithPayment:completion:")]
        public static unsafe void CreateTokenWithPayment (this STPAPIClient This, PassKit.PKPayment payment, [BlockProxy (typeof (Trampolines.NIDSTPTokenCompletionBlock))] STPTokenCompletionBlock completion)
        {
            // Same flow as CreateSourceWithPayment, differing only in the selector and in wrapping
            // a token completion instead of a source completion.
            if (payment is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (payment));

            var __handle1 = payment.GetNonNullHandle (nameof (payment));
            if (completion is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (completion));

            var block_completion = Trampolines.SDSTPTokenCompletionBlock.CreateBlock (completion);

            try {
                Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("createTokenWithPayment:completion:"), __handle1, (IntPtr) (&block_completion));
            } finally {
                block_completion.Dispose ();
            }
        }
#nullable restore
    }

    // @interface STPAPIClient (BankAccounts)
    public static class STPAPIClient_BankAccounts
    {
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        static readonly NativeHandle class_ptr = Class.GetHandle ("STPAPIClient");

        // -(void)createTokenWithBankAccount:(STPBankAccountParams * _Nonnull)bankAccount completion:(STPTokenCompletionBlock _Nullable)completion;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("createTokenWithBankAccount:completion:")]
        public static unsafe void CreateTokenWithBankAccount (this STPAPIClient This, STPBankAccountParams bankAccount, [BlockProxy (typeof (Trampolines.NIDSTPTokenCompletionBlock))] STPTokenCompletionBlock completion)
        {
            // The native signature marks completion as nullable here, so only the bank account is
            // checked and a null callback is allowed.
            if (bankAccount is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (bankAccount));

            var __handle1 = bankAccount.GetNonNullHandle (nameof (bankAccount));

            // CreateNullableBlock accepts a null delegate. The block variable exists either way,
            // so the finally below runs unchanged for a null callback.
            var block_completion = Trampolines.SDSTPTokenCompletionBlock.CreateNullableBlock (completion);

            try {
                // A null completion is sent as a null pointer rather than the address of an empty
                // block, so the native side sees nil for its nullable completion parameter.
                Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("createTokenWithBankAccount:completion:"), __handle1, (IntPtr) (completion is null ? null : &block_completion));
            } finally {
                block_completion.Dispose ();
            }
        }
    }

    // @interface STPAPIClient (ConnectAccounts)
    public static class STPAPIClient_ConnectAccounts
    {
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        static readonly NativeHandle class_ptr = Class.GetHandle ("STPAPIClient");

        // -(void)createTokenWithConnectAccount:(STPConnectAccountParams * _Nonnull)account completion:(STPTokenCompletionBlock _Nullable)completion;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("createTokenWithConnectAccount:completion:")]
        public static unsafe void CreateTokenWithConnectAccount (this STPAPIClient This, STPConnectAccountParams account, [BlockProxy (typeof (Trampolines.NIDSTPTokenCompletionBlock))] STPTokenCompletionBlock completion)
        {
            // Mirrors CreateTokenWithBankAccount: the account is required, and the token callback
            // is optional and passed as nil when absent.
            if (account is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (account));

            var __handle1 = account.GetNonNullHandle (nameof (account));

            var block_completion = Trampolines.SDSTPTokenCompletionBlock.CreateNullableBlock (completion);

            try {
                Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("createTokenWithConnectAccount:completion:"), __handle1, (IntPtr) (completion is null ? null : &block_completion));
            } finally {
                block_completion.Dispose ();
            }
        }
    }

    // @interface STPAPIClient (CreditCards)
    public static class STPAPIClient_CreditCards
    {
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        static readonly NativeHandle class_ptr = Class.GetHandle ("STPAPIClient");

#nullable enable
        // -(void)createTokenForCVCUpdate:(NSString * _Nonnull)cvc completion:(STPTokenCompletionBlock _Nullable)completion;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("createTokenForCVCUpdate:completion:")]
        public static unsafe void CreateTokenForCVCUpdate (this STPAPIClient This, string cvc, [BlockProxy (typeof (Trampolines.NIDSTPTokenCompletionBlock))] STPTokenCompletionBlock completion)
        {
            // The CVC string is required, while completion is optional as in the other token
            // methods.
            if (cvc is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (cvc));

            // CreateNative builds a native string from the managed one, and its handle stands in
            // for the NSString parameter of the selector.
            var __handle1 = CoreFoundation.CFString.CreateNative (cvc);

            var block_completion = Trampolines.SDSTPTokenCompletionBlock.CreateNullableBlock (completion);

            try {
                Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("createTokenForCVCUpdate:completion:"), __handle1, (IntPtr) (completion is null ? null : &block_completion));
                // The native string is released right after the send returns, inside the try and
                // before the block is disposed in the finally.
                CoreFoundation.CFString.ReleaseNative (__handle1);
            } finally {
                block_completion.Dispose ();
            }
        }

        // -(void)createTokenWithCard:(STPCardParams * _Nonnull)card completion:(STPTokenCompletionBlock _Nullable)completion;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("createTokenWithCard:completion:")]
        public static unsafe void CreateTokenWithCard (this STPAPIClient This, STPCardParams card, [BlockProxy (typeof (Trampolines.NIDSTPTokenCompletionBlock))] STPTokenCompletionBlock completion)
        {
            // Card parameters are passed as the handle of an existing native object, so unlike the
            // string-based methods there is nothing extra to release after the send.
            if (card is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (card));

            var __handle1 = card.GetNonNullHandle (nameof (card));

            var block_completion = Trampolines.SDSTPTokenCompletionBlock.CreateNullableBlock (completion);

            try {
                Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("createTokenWithCard:completion:"), __handle1, (IntPtr) (completion is null ? null : &block_completion));
            } finally {
                block_completion.Dispose ();
            }
        }
#nullable restore
    }

    // @interface STPAPIClient (PaymentIntents)
    public static class STPAPIClient_PaymentIntents
    {
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        static readonly NativeHandle class_ptr = Class.GetHandle ("STPAPIClient");

        // -(void)confirmPaymentIntentWithParams:(STPPaymentIntentParams * _Nonnull)paymentIntentParams completion:(STPPaymentIntentCompletionBlock _Nonnull)completion;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("confirmPaymentIntentWithParams:completion:")]
        public static unsafe void ConfirmPaymentIntentWithParams (this STPAPIClient This, STPPaymentIntentParams paymentIntentParams, [BlockProxy (typeof (Trampolines.NIDSTPPaymentIntentCompletionBlock))] STPPaymentIntentCompletionBlock completion)
        {
            // Both arguments are required because the native signature marks the completion
            // nonnull. CreateBlock is used instead of CreateNullableBlock, and the pointer sent is
            // always the block's address.
            if (paymentIntentParams is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (paymentIntentParams));

            var __handle1 = paymentIntentParams.GetNonNullHandle (nameof (paymentIntentParams));
            if (completion is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (completion));

            var block_completion = Trampolines.SDSTPPaymentIntentCompletionBlock.CreateBlock (completion);

            try {
                Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("confirmPaymentIntentWithParams:completion:"), __handle1, (IntPtr) (&block_completion));
            } finally {
                block_completion.Dispose ();
            }
        }

#nullable enable
        // -(void)retrievePaymentIntentWithClientSecret:(NSString * _Nonnull)secret completion:(STPPaymentIntentCompletionBlock _Nonnull)completion;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("retrievePaymentIntentWithClientSecret:completion:")]
        public static unsafe void RetrievePaymentIntentWithClientSecret (this STPAPIClient This, string secret, [BlockProxy (typeof (Trampolines.NIDSTPPaymentIntentCompletionBlock))] STPPaymentIntentCompletionBlock completion)
        {
            // All argument checks run before CreateNative, so a null secret or null completion
            // throws before any native string exists that would need releasing.
            if (secret is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (secret));

            if (completion is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (completion));

            var __handle1 = CoreFoundation.CFString.CreateNative (secret);

            var block_completion = Trampolines.SDSTPPaymentIntentCompletionBlock.CreateBlock (completion);

            try {
                Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("retrievePaymentIntentWithClientSecret:completion:"), __handle1, (IntPtr) (&block_completion));
                // Released after the send, since this method does not use the client secret string
                // again.
                CoreFoundation.CFString.ReleaseNative (__handle1);
            } finally {
                block_completion.Dispose ();
            }
        }
#nullable restore
    }

    // @interface STPAPIClient (PaymentMethods)
    public static class STPAPIClient_PaymentMethods
    {
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        static readonly NativeHandle class_ptr = Class.GetHandle ("STPAPIClient");

        // -(void)createPaymentMethodWithParams:(STPPaymentMethodParams * _Nonnull)paymentMethodParams completion:(STPPaymentMethodCompletionBlock _Nonnull)completion;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("createPaymentMethodWithParams:completion:")]
        public static unsafe void CreatePaymentMethodWithParams (this STPAPIClient This, STPPaymentMethodParams paymentMethodParams, [BlockProxy (typeof (Trampolines.NIDSTPPaymentMethodCompletionBlock))] STPPaymentMethodCompletionBlock completion)
        {
            // Same required-argument pattern as ConfirmPaymentIntentWithParams, with a payment
            // method completion block.
            if (paymentMethodParams is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (paymentMethodParams));

            var __handle1 = paymentMethodParams.GetNonNullHandle (nameof (paymentMethodParams));
            if (completion is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (completion));

            var block_completion = Trampolines.SDSTPPaymentMethodCompletionBlock.CreateBlock (completion);

            try {
                Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("createPaymentMethodWithParams:completion:"), __handle1, (IntPtr) (&block_completion));
            } finally {
                block_completion.Dispose ();
            }
        }
    }

    // @interface STPAPIClient (PII)
    public static class STPAPIClient_PII
    {
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        static readonly NativeHandle class_ptr = Class.GetHandle ("STPAPIClient");

#nullable enable
        // -(void)createTokenWithPersonalIDNumber:(NSString * _Nonnull)pii completion:(STPTokenCompletionBlock _Nullable)completion;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("createTokenWithPersonalIDNumber:completion:")]
        public static unsafe void CreateTokenWithPersonalIDNumber (this STPAPIClient This, string pii, [BlockProxy (typeof (Trampolines.NIDSTPTokenCompletionBlock))] STPTokenCompletionBlock completion)
        {
            // The identifier string is required and converted like the CVC above, while the token
            // completion may be null.
            if (pii is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (pii));

            var __handle1 = CoreFoundation.CFString.CreateNative (pii);

            var block_completion = Trampolines.SDSTPTokenCompletionBlock.CreateNullableBlock (completion);

            try {
                Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("createTokenWithPersonalIDNumber:completion:"), __handle1, (IntPtr) (completion is null ? null : &block_completion));
                // Frees the temporary native string once the message has returned.
                CoreFoundation.CFString.ReleaseNative (__handle1);
            } finally {
                block_completion.Dispose ();
            }
        }
#nullable restore
    }

    // @interface STPAPIClient (Sources)
    public static class STPAPIClient_Sources
    {
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        static readonly NativeHandle class_ptr = Class.GetHandle ("STPAPIClient");

        // -(void)createSourceWithParams:(STPSourceParams * _Nonnull)params completion:(STPSourceCompletionBlock _Nonnull)completion;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("createSourceWithParams:completion:")]
        public static unsafe void CreateSourceWithParams (this STPAPIClient This, STPSourceParams @params, [BlockProxy (typeof (Trampolines.NIDSTPSourceCompletionBlock))] STPSourceCompletionBlock completion)
        {
            // The escaped name @params is used because params is a C# keyword. The null check and
            // handle lookup work as for the other object arguments.
            if (@params is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (@params));

            var __handle1 = @params.GetNonNullHandle (nameof (@params));
            if (completion is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (completion));

            var block_completion = Trampolines.SDSTPSourceCompletionBlock.CreateBlock (completion);

            try {
                Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("createSourceWithParams:completion:"), __handle1, (IntPtr) (&block_completion));
            } finally {
                block_completion.Dispose ();
            }
        }

#nullable enable
        // -(void)retrieveSourceWithId:(NSString * _Nonnull)identifier clientSecret:(NSString * _Nonnull)secret completion:(STPSourceCompletionBlock _Nonnull)completion;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("retrieveSourceWithId:clientSecret:completion:")]
        public static unsafe void RetrieveSourceWithId (this STPAPIClient This, string identifier, string secret, [BlockProxy (typeof (Trampolines.NIDSTPSourceCompletionBlock))] STPSourceCompletionBlock completion)
        {
            // The three required arguments are checked in order before either native string is
            // created, so an exception here leaves nothing to clean up.
            if (identifier is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (identifier));

            if (secret is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (secret));

            if (completion is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (completion));

            var __handle1 = CoreFoundation.CFString.CreateNative (identifier);
            var __handle2 = CoreFoundation.CFString.CreateNative (secret);

            var block_completion = Trampolines.SDSTPSourceCompletionBlock.CreateBlock (completion);

            try {
                // A three-argument send variant is needed because the selector takes two strings
                // plus the block pointer.
                Messaging.void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("retrieveSourceWithId:clientSecret:completion:"), __handle1, __handle2, (IntPtr) (&block_completion));
                // Both temporary strings are released after the call, in the order they were
                // created.
                CoreFoundation.CFString.ReleaseNative (__handle1);
                CoreFoundation.CFString.ReleaseNative (__handle2);
            } finally {
                block_completion.Dispose ();
            }
        }
#nullable restore
    }

    // @interface STPAPIClient (Upload)
    public static class STPAPIClient_Upload
    {
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        static readonly NativeHandle class_ptr = Class.GetHandle ("STPAPIClient");

        // -(void)uploadImage:(UIImage * _Nonnull)image purpose:(STPFilePurpose)purpose completion:(STPFileCompletionBlock _Nullable)completion;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("uploadImage:purpose:completion:")]
        public static unsafe void UploadImage (this STPAPIClient This, UIKit.UIImage image, STPFilePurpose purpose, [BlockProxy (typeof (Trampolines.NIDSTPFileCompletionBlock))] STPFileCompletionBlock completion)
        {
            // The image is required, while the completion is optional and sent as nil when absent.
            if (image is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (image));

            var __handle2 = image.GetNonNullHandle (nameof (image));

            var block_completion = Trampolines.SDSTPFileCompletionBlock.CreateNullableBlock (completion);

            try {
                // The enum goes through long to IntPtr to match a pointer-sized integer argument,
                // so a purpose with underlying value 2 arrives as the native integer 2. This
                // argument is that value itself, not a handle.
                Messaging.void_objc_msgSend_NativeHandle_IntPtr_NativeHandle (This.Handle, Selector.GetHandle ("uploadImage:purpose:completion:"), __handle2, (IntPtr) (long) purpose, (IntPtr) (completion is null ? null : &block_completion));
            } finally {
                block_completion.Dispose ();
            }
        }
    }

    /// <summary>
    /// Register ties this managed type to the native class named STPAPIClient. The true flag marks
    /// it as a wrapper around an existing native class rather than a class to be created at run
    /// time.
    /// </summary>
    [Register ("STPAPIClient", true)]
    public class STPAPIClient : NSObject
    {
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        static readonly NativeHandle class_ptr = Class.GetHandle ("STPAPIClient");

        /// <summary>
        /// Returns the cached class handle, so the runtime and SharedClient both address the same
        /// native class.
        /// </summary>
        public override NativeHandle ClassHandle { get => class_ptr; }

        // -(instancetype _Nonnull)init;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Advanced)]
        [Export ("init")]
        public STPAPIClient () : base (NSObjectFlag.Empty)
        {
            // IsDirectBinding is true only when the runtime type is defined in this binding's own
            // assembly. For a subclass from another assembly it is false, and messages go through
            // objc_msgSendSuper so the native implementation runs instead of dispatching back into
            // a managed override.
            IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
            if (IsDirectBinding) {
                // InitializeHandle stores the handle returned by init. The selector name goes
                // along so that a nil result can be reported by name.
                InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
            } else {
                InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
            }
        }

        /// <summary>
        /// Lets subclasses skip the default init and initialize the native object themselves, so
        /// only IsDirectBinding is set here.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Advanced)]
        protected STPAPIClient (NSObjectFlag t) : base (t)
        {
            IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
        }

        /// <summary>
        /// Wraps a native object that already exists, as when Runtime.GetNSObject builds a managed
        /// instance for a returned handle, so no init message is sent.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Advanced)]
        protected internal STPAPIClient (NativeHandle handle) : base (handle)
        {
            IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
        }

        // -(instancetype _Nonnull)initWithConfiguration:(STPPaymentConfiguration * _Nonnull)configuration __attribute__((objc_designated_initializer));
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("initWithConfiguration:")]
        [DesignatedInitializer]
        public STPAPIClient (STPPaymentConfiguration configuration) : base (NSObjectFlag.Empty)
        {
            // Configuration is required, and its handle is read before the send path is chosen, so
            // a null argument throws before any initializer runs.
            if (configuration is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (configuration));

            var __handle = configuration.GetNonNullHandle (nameof (configuration));
            IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
            if (IsDirectBinding) {
                InitializeHandle (Messaging.IntPtr_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("initWithConfiguration:"), __handle), "initWithConfiguration:");
            } else {
                InitializeHandle (Messaging.IntPtr_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("initWithConfiguration:"), __handle), "initWithConfiguration:");
            }
        }

#nullable enable
        // -(instancetype _Nonnull)initWithPublishableKey:(NSString * _Nonnull)publishableKey;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("initWithPublishableKey:")]
        public STPAPIClient (string publishableKey) : base (NSObjectFlag.Empty)
        {
            // The key is turned into a native string for the initializer call. That string is
            // released once InitializeHandle has stored the result.
            if (publishableKey is null)
                ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (publishableKey));

            var __handle = CoreFoundation.CFString.CreateNative (publishableKey);
            IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
            if (IsDirectBinding) {
                InitializeHandle (Messaging.IntPtr_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("initWithPublishableKey:"), __handle), "initWithPublishableKey:");
            } else {
                InitializeHandle (Messaging.IntPtr_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("initWithPublishableKey:"), __handle), "initWithPublishableKey:");
            }
            // The release comes after both branches, so the string is freed whichever send path
            // was taken.
            CoreFoundation.CFString.ReleaseNative (__handle);
        }
#nullable restore

        /// <summary>
        /// This is a class method, so the message goes to class_ptr instead of an instance handle.
        /// GetNSObject returns the managed wrapper for the native shared instance, reusing one if
        /// it already exists.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("sharedClient")]
        public static STPAPIClient SharedClient ()
        {
            return Runtime.GetNSObject<STPAPIClient> (Messaging.NativeHandle_objc_msgSend (class_ptr, Selector.GetHandle ("sharedClient")))!;
        }

        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("configuration", ArgumentSemantic.Copy)]
        public virtual STPPaymentConfiguration Configuration {
            get {
                // Picks the direct or superclass send as the constructors do. The null-forgiving
                // operators only silence nullable warnings and do not check the handle.
                NativeHandle __result = IsDirectBinding ? ((NativeHandle) Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("configuration")))! : ((NativeHandle) Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("configuration")))!;
                return Runtime.GetNSObject<STPPaymentConfiguration> (__result)!;
            }
            set {
                // GetNonNullHandle rejects a null value before setConfiguration: is sent, matching
                // the getter's non-null contract.
                NativeHandle __v = value.GetNonNullHandle (nameof (value));
                if (IsDirectBinding) {
                    Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setConfiguration:"), __v);
                } else {
                    Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setConfiguration:"), __v);
                }
            }
        }

#nullable enable
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("publishableKey")]
        public virtual string PublishableKey {
            get {
                NativeHandle __result = IsDirectBinding ? Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("publishableKey")) : Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("publishableKey"));
                // FromHandle converts the returned NSString into a managed string. The
                // null-forgiving operator reflects the property being declared non-null and is not
                // a runtime check.
                return CoreFoundation.CFString.FromHandle (__result)!;
            }
            set {
                // The setter builds a temporary native string, sends it, and releases it below
                // once the send returns.
                NativeHandle __v = CoreFoundation.CFString.CreateNative (value);
                if (IsDirectBinding) {
                    Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setPublishableKey:"), __v);
                } else {
                    Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setPublishableKey:"), __v);
                }
                CoreFoundation.CFString.ReleaseNative (__v);
            }
        }
#nullable restore

#nullable enable
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("stripeAccount")]
        public virtual string? StripeAccount {
            get {
                NativeHandle __result = IsDirectBinding ? Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("stripeAccount")) : Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("stripeAccount"));
                return CoreFoundation.CFString.FromHandle (__result);
            }
            set {
                // Uses the same create, send and release sequence as the PublishableKey setter.
                NativeHandle __v = CoreFoundation.CFString.CreateNative (value);
                if (IsDirectBinding) {
                    Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setStripeAccount:"), __v);
                } else {
                    Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setStripeAccount:"), __v);
                }
                CoreFoundation.CFString.ReleaseNative (__v);
            }
        }
#nullable restore
    }
}
