/*
 * Exposes the read-only fields of a native STPPaymentIntent object to C#. Each getter sends its
 * selector to the native object and converts the reply. Strings go through CFString, objects
 * through Runtime.GetNSObject, enums through a pointer-sized integer and the array through
 * CFArray. Every call picks a direct send to Handle or a send to SuperHandle according to
 * IsDirectBinding. The constructors set that flag from whether the runtime type lives in this
 * binding's assembly. The native class handle is looked up once by name and shared by all
 * instances.
 */
using System;
using System.ComponentModel;

using CoreFoundation;
using Foundation;
using ObjCRuntime;
using UIKit;
using CoreGraphics;

namespace StripeBindings.iOS
{
    // @interface STPPaymentIntent : NSObject <STPAPIResponseDecodable>
    [Register ("STPPaymentIntent", true)]
    public class STPPaymentIntent : NSObject, ISTPAPIResponseDecodable
    {
        /// <summary>
        /// Reports the class found in class_ptr, so the runtime treats instances as native
        /// STPPaymentIntent objects.
        /// </summary>
        public override NativeHandle ClassHandle {
            get { return class_ptr; }
        }

        /// <summary>
        /// For derived classes that create their own native object; no handle is set here.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected STPPaymentIntent (NSObjectFlag t) : base (t)
        {
            // The flag is true only when the instance's runtime type is declared in this binding's
            // assembly. A managed subclass declared in another assembly gets false, so its calls
            // take the SuperHandle path.
            IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
        }

        /// <summary>
        /// Adopts a native STPPaymentIntent that already exists, such as one handed back from a
        /// native call and wrapped by Runtime.GetNSObject.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected internal STPPaymentIntent (NativeHandle handle) : base (handle)
        {
            // Same rule as the other constructor, applied to objects built from an existing
            // handle.
            IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
        }

        // @property (readonly, copy, nonatomic) NSString * _Nullable clientSecret;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual string ClientSecret {
            // CFString.FromHandle copies the native NSString into a new managed string on every
            // read. A nil clientSecret, allowed by the nullable declaration, comes back as null.
            [Export ("clientSecret")]
            get {
                // Direct path: a plain objc_msgSend to the object's own handle, used when the type
                // is this assembly's own class.
                if (IsDirectBinding)
                    return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, Selector.GetHandle ("clientSecret")));
                // Subclass path: objc_msgSendSuper on SuperHandle starts the method lookup at the
                // native superclass, so the native getter answers rather than a managed override
                // exported by the subclass.
                return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("clientSecret")));
            }
        }

        // @property (readonly, nonatomic) NSNumber * _Nonnull amount;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual NSNumber Amount {
            // The amount is returned as an NSNumber, not a C# number. Runtime.GetNSObject wraps
            // the returned handle, and the caller reads the numeric value from the NSNumber.
            [Export ("amount")]
            get {
                if (IsDirectBinding)
                    return Runtime.GetNSObject<NSNumber> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, Selector.GetHandle ("amount")));
                return Runtime.GetNSObject<NSNumber> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("amount")));
            }
        }

        // @property (readonly, nonatomic) NSDate * _Nullable canceledAt;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual NSDate CanceledAt {
            // Nullable natively: when the intent has no cancel date, the zero handle converts to
            // null.
            [Export ("canceledAt")]
            get {
                if (IsDirectBinding)
                    return Runtime.GetNSObject<NSDate> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, Selector.GetHandle ("canceledAt")));
                return Runtime.GetNSObject<NSDate> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("canceledAt")));
            }
        }

        // @property (readonly, nonatomic) STPPaymentIntentCaptureMethod captureMethod;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual STPPaymentIntentCaptureMethod CaptureMethod {
            // The native NSInteger arrives as an IntPtr and is widened to long before the enum
            // cast. A native 1 becomes the enum value whose underlying number is 1, and no check
            // is made that a member with that value is defined.
            [Export ("captureMethod")]
            get {
                if (IsDirectBinding)
                    return (STPPaymentIntentCaptureMethod) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSend (Handle, Selector.GetHandle ("captureMethod"));
                return (STPPaymentIntentCaptureMethod) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("captureMethod"));
            }
        }

        // @property (readonly, nonatomic) STPPaymentIntentConfirmationMethod confirmationMethod;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual STPPaymentIntentConfirmationMethod ConfirmationMethod {
            // Converted the same way as CaptureMethod, into STPPaymentIntentConfirmationMethod.
            [Export ("confirmationMethod")]
            get {
                if (IsDirectBinding)
                    return (STPPaymentIntentConfirmationMethod) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSend (Handle, Selector.GetHandle ("confirmationMethod"));
                return (STPPaymentIntentConfirmationMethod) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("confirmationMethod"));
            }
        }

        // @property (readonly, nonatomic) NSDate * _Nonnull created;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual NSDate Created {
            // Wrapped as an NSDate by the same GetNSObject conversion used for CanceledAt.
            [Export ("created")]
            get {
                if (IsDirectBinding)
                    return Runtime.GetNSObject<NSDate> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, Selector.GetHandle ("created")));
                return Runtime.GetNSObject<NSDate> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("created")));
            }
        }

        // @property (readonly, copy, nonatomic) NSString * _Nonnull currency;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual string Currency {
            // The currency string is copied into a new managed string on each read, like the other
            // string properties.
            [Export ("currency")]
            get {
                if (IsDirectBinding)
                    return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, Selector.GetHandle ("currency")));
                return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("currency")));
            }
        }

        // @property (readonly, nonatomic) BOOL livemode;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual bool Livemode {
            // The bool send variant returns the native BOOL directly as a managed bool, with no
            // further conversion.
            [Export ("livemode")]
            get {
                if (IsDirectBinding)
                    return global::ApiDefinition.Messaging.bool_objc_msgSend (Handle, Selector.GetHandle ("livemode"));
                return global::ApiDefinition.Messaging.bool_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("livemode"));
            }
        }

        // @property (readonly, nonatomic) STPPaymentIntentAction * _Nullable nextAction;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual STPPaymentIntentAction NextAction {
            // Returned as an STPPaymentIntentAction wrapper; a nil next action gives null.
            [Export ("nextAction")]
            get {
                if (IsDirectBinding)
                    return Runtime.GetNSObject<STPPaymentIntentAction> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, Selector.GetHandle ("nextAction")));
                return Runtime.GetNSObject<STPPaymentIntentAction> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("nextAction")));
            }
        }

        // @property (readonly, nonatomic) STPPaymentIntentAction * _Nullable nextSourceAction;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual STPPaymentIntentAction NextSourceAction {
            // Same type and conversion as NextAction, read from the separate nextSourceAction
            // selector.
            [Export ("nextSourceAction")]
            get {
                if (IsDirectBinding)
                    return Runtime.GetNSObject<STPPaymentIntentAction> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, Selector.GetHandle ("nextSourceAction")));
                return Runtime.GetNSObject<STPPaymentIntentAction> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("nextSourceAction")));
            }
        }

        // @property (readonly, copy, nonatomic) NSString * _Nonnull paymentMethodId;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual string PaymentMethodId {
            // A managed copy of the native string, fetched again on every read.
            [Export ("paymentMethodId")]
            get {
                if (IsDirectBinding)
                    return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, Selector.GetHandle ("paymentMethodId")));
                return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("paymentMethodId")));
            }
        }

        // @property (readonly, copy, nonatomic) NSArray<NSNumber *> * _Nonnull paymentMethodTypes;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual NSNumber[] PaymentMethodTypes {
            // CFArray.ArrayFromHandle builds a managed NSNumber[] holding one wrapper per native
            // element. Each read produces a new array, so changing it has no effect on the native
            // object.
            [Export ("paymentMethodTypes")]
            get {
                if (IsDirectBinding)
                    return CFArray.ArrayFromHandle<NSNumber> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, Selector.GetHandle ("paymentMethodTypes")));
                return CFArray.ArrayFromHandle<NSNumber> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("paymentMethodTypes")));
            }
        }

        // @property (readonly, copy, nonatomic) NSString * _Nullable receiptEmail;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual string ReceiptEmail {
            // Nullable natively; an absent receipt email reads as null.
            [Export ("receiptEmail")]
            get {
                if (IsDirectBinding)
                    return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, Selector.GetHandle ("receiptEmail")));
                return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("receiptEmail")));
            }
        }

        // @property (readonly, copy, nonatomic) NSString * _Nullable sourceId;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual string SourceId {
            // Nullable natively like ReceiptEmail, and copied on each read.
            [Export ("sourceId")]
            get {
                if (IsDirectBinding)
                    return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, Selector.GetHandle ("sourceId")));
                return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("sourceId")));
            }
        }

        // @property (readonly, nonatomic) STPPaymentIntentStatus status;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual STPPaymentIntentStatus Status {
            // Uses the same IntPtr-to-long-to-enum conversion as CaptureMethod, with no check on
            // the range of the value.
            [Export ("status")]
            get {
                if (IsDirectBinding)
                    return (STPPaymentIntentStatus) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSend (Handle, Selector.GetHandle ("status"));
                return (STPPaymentIntentStatus) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("status"));
            }
        }

        // @property (readonly, copy, nonatomic) NSString * _Nullable stripeDescription;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual string StripeDescription {
            // Nullable string, converted with CFString like the other text fields.
            [Export ("stripeDescription")]
            get {
                if (IsDirectBinding)
                    return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, Selector.GetHandle ("stripeDescription")));
                return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("stripeDescription")));
            }
        }

        // @property (readonly, copy, nonatomic) NSString * _Nonnull stripeId;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual string StripeId {
            // The identifier string is read fresh from the native object on every access; nothing
            // is cached in managed code.
            [Export ("stripeId")]
            get {
                if (IsDirectBinding)
                    return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, Selector.GetHandle ("stripeId")));
                return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("stripeId")));
            }
        }

        // -(NSDictionary * _Nonnull)allResponseFields;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual NSDictionary AllResponseFields {
            // The native member is a method but is bound here as a getter. The returned dictionary
            // is wrapped as NSDictionary, and the export records ArgumentSemantic.Copy.
            [Export ("allResponseFields", ArgumentSemantic.Copy)]
            get {
                if (IsDirectBinding)
                    return Runtime.GetNSObject<NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, Selector.GetHandle ("allResponseFields")));
                return Runtime.GetNSObject<NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("allResponseFields")));
            }
        }

        // -(STPAPIResponseDecodable * _Nullable)decodedObjectFromAPIResponse:(NSDictionary * _Nullable)response;
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export ("decodedObjectFromAPIResponse:")]
        public virtual STPAPIResponseDecodable DecodedObjectFromAPIResponse (NSDictionary response)
        {
            // A null response is passed as a zero handle, which the nullable native parameter
            // accepts.
            IntPtr native_response = response is null ? IntPtr.Zero : response.Handle;
            // The native result is wrapped as STPAPIResponseDecodable; a nil return becomes null
            // on either path.
            if (IsDirectBinding)
                return Runtime.GetNSObject<STPAPIResponseDecodable> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (Handle, Selector.GetHandle ("decodedObjectFromAPIResponse:"), native_response));
            return Runtime.GetNSObject<STPAPIResponseDecodable> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (SuperHandle, Selector.GetHandle ("decodedObjectFromAPIResponse:"), native_response));
        }

        /// <summary>
        /// Resolved once, when the type is first used, by looking up the native class name.
        /// ClassHandle returns this same value for every instance.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        static readonly NativeHandle class_ptr = Class.GetHandle ("STPPaymentIntent");
    }
}
