/*
 * Wraps a native Objective-C payment-method parameters object. Managed code can build one from
 * card or iDEAL details, read and set its billing details, metadata and extra API fields, and read
 * its type. Every member works by sending a selector to the native side. The factories and static
 * properties go to the class handle held in class_ptr. Instance members choose between a plain
 * send and a super send through IsDirectBinding. Only the iDEAL property also keeps a managed
 * reference, and Dispose clears it once the native handle is gone.
 */
using System;
using System.ComponentModel;
using Foundation;
using ObjCRuntime;
using UIKit;
using CoreFoundation;
using ApiDefinition;

namespace StripeBindings.iOS {
	/// <summary>
	/// Register with true binds this managed class to an existing native class of the same name
	/// instead of creating a new native class.
	/// </summary>
	[Register("STPPaymentMethodParams", true)]
	public class STPPaymentMethodParams : NSObject, ISTPFormEncodable {
		public override NativeHandle ClassHandle { get { return class_ptr; } }

		[Export ("init")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		public STPPaymentMethodParams ()
			: base (NSObjectFlag.Empty)
		{
			// True only when the runtime type is declared in this binding assembly. A managed
			// subclass from another assembly gets false, so its calls reach the native
			// implementation through SuperHandle instead of looping back into its own overrides.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
			if (IsDirectBinding) {
				// The base constructor was told to skip native allocation, so the pointer returned
				// by init becomes this wrapper's handle.
				InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		/// <summary>
		/// For subclasses that run their own native initialisation; no native object is created
		/// here.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected STPPaymentMethodParams (NSObjectFlag t)
			: base (t)
		{
			IsDirectBinding = GetType().Assembly == Messaging.this_assembly;
		}

		/// <summary>
		/// Wraps a native object that already exists. Runtime.GetNSObject relies on this when a
		/// returned handle has no managed wrapper yet.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal STPPaymentMethodParams (NativeHandle handle)
			: base (handle)
		{
			IsDirectBinding = GetType().Assembly == Messaging.this_assembly;
		}

		[Export ("paramsWithCard:billingDetails:metadata:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static STPPaymentMethodParams ParamsWithCard (STPPaymentMethodCardParams card, STPPaymentMethodBillingDetails billingDetails, NSDictionary<NSString, NSString> metadata)
		{
			// card is required, and a null card throws ArgumentNullException naming the parameter.
			// A null billingDetails or metadata is passed on as a nil handle.
			var nativeHandle = card.GetNonNullHandle (nameof (card));
			var nativeHandle2 = billingDetails.GetHandle ();
			var nativeHandle3 = metadata.GetHandle ();
			// Sent to the class handle rather than an instance. Runtime.GetNSObject reuses an
			// existing wrapper for the returned handle or makes a new one, and gives null for nil.
			return Runtime.GetNSObject<STPPaymentMethodParams> (Messaging.NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (class_ptr, Selector.GetHandle ("paramsWithCard:billingDetails:metadata:"), nativeHandle, nativeHandle2, nativeHandle3));
		}

		[Export ("paramsWithiDEAL:billingDetails:metadata:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static STPPaymentMethodParams ParamsWithiDEAL (STPPaymentMethodiDEALParams iDEAL, STPPaymentMethodBillingDetails billingDetails, NSDictionary<NSString, NSString> metadata)
		{
			// Same null rules as ParamsWithCard: only iDEAL must be non-null.
			var nativeHandle = iDEAL.GetNonNullHandle (nameof (iDEAL));
			var nativeHandle2 = billingDetails.GetHandle ();
			var nativeHandle3 = metadata.GetHandle ();
			return Runtime.GetNSObject<STPPaymentMethodParams> (Messaging.NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (class_ptr, Selector.GetHandle ("paramsWithiDEAL:billingDetails:metadata:"), nativeHandle, nativeHandle2, nativeHandle3));
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSDictionary AdditionalAPIParameters {
			[Export ("additionalAPIParameters", ArgumentSemantic.Copy)]
			get {
				NSDictionary result;
				if (IsDirectBinding) {
					result = Runtime.GetNSObject<NSDictionary> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("additionalAPIParameters")));
				} else {
					result = Runtime.GetNSObject<NSDictionary> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("additionalAPIParameters")));
				}
				return result;
			}
			[Export ("setAdditionalAPIParameters:", ArgumentSemantic.Copy)]
			set {
				// Unlike the other setters, this one rejects null with ArgumentNullException, so
				// an empty dictionary is the only way to clear the extra parameters from managed
				// code.
				var nativeHandle = value.GetNonNullHandle ("value");
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setAdditionalAPIParameters:"), nativeHandle);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setAdditionalAPIParameters:"), nativeHandle);
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPPaymentMethodBillingDetails BillingDetails {
			[Export ("billingDetails", ArgumentSemantic.Retain)]
			get {
				STPPaymentMethodBillingDetails result;
				if (IsDirectBinding) {
					result = Runtime.GetNSObject<STPPaymentMethodBillingDetails> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("billingDetails")));
				} else {
					result = Runtime.GetNSObject<STPPaymentMethodBillingDetails> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("billingDetails")));
				}
				return result;
			}
			[Export ("setBillingDetails:", ArgumentSemantic.Retain)]
			set {
				// Null is allowed here and is sent as nil.
				var nativeHandle = value.GetHandle ();
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setBillingDetails:"), nativeHandle);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setBillingDetails:"), nativeHandle);
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPPaymentMethodCardParams Card {
			[Export ("card", ArgumentSemantic.Retain)]
			get {
				STPPaymentMethodCardParams result;
				if (IsDirectBinding) {
					result = Runtime.GetNSObject<STPPaymentMethodCardParams> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("card")));
				} else {
					result = Runtime.GetNSObject<STPPaymentMethodCardParams> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("card")));
				}
				return result;
			}
			[Export ("setCard:", ArgumentSemantic.Retain)]
			set {
				var nativeHandle = value.GetHandle ();
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setCard:"), nativeHandle);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setCard:"), nativeHandle);
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPPaymentMethodiDEALParams IDEAL {
			// Assign semantics mean the native side keeps the pointer without owning it. This
			// wrapper therefore stores the object in __mt_IDEAL_var so the managed side keeps it
			// alive while it is referenced.
			[Export ("iDEAL", ArgumentSemantic.Assign)]
			get {
				STPPaymentMethodiDEALParams result;
				if (IsDirectBinding) {
					result = Runtime.GetNSObject<STPPaymentMethodiDEALParams> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("iDEAL")));
				} else {
					result = Runtime.GetNSObject<STPPaymentMethodiDEALParams> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("iDEAL")));
				}
				// MarkDirty flags this wrapper as holding managed state so the runtime does not
				// drop it, and with it the cached field, while the native object lives. The getter
				// caches too, so a value set from native code is held as well.
				MarkDirty ();
				__mt_IDEAL_var = result;
				return result;
			}
			[Export ("setIDEAL:", ArgumentSemantic.Assign)]
			set {
				var nativeHandle = value.GetHandle ();
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setIDEAL:"), nativeHandle);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setIDEAL:"), nativeHandle);
				}
				// The cache is updated after the send, so setting null also drops the held
				// reference.
				MarkDirty ();
				__mt_IDEAL_var = value;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSDictionary<NSString, NSString> Metadata {
			[Export ("metadata", ArgumentSemantic.Copy)]
			get {
				NSDictionary<NSString, NSString> result;
				if (IsDirectBinding) {
					result = Runtime.GetNSObject<NSDictionary<NSString, NSString>> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("metadata")));
				} else {
					result = Runtime.GetNSObject<NSDictionary<NSString, NSString>> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("metadata")));
				}
				return result;
			}
			[Export ("setMetadata:", ArgumentSemantic.Copy)]
			set {
				// Null clears the metadata by sending nil.
				var nativeHandle = value.GetHandle ();
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setMetadata:"), nativeHandle);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setMetadata:"), nativeHandle);
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static NSDictionary PropertyNamesToFormFieldNamesMapping {
			[Export ("propertyNamesToFormFieldNamesMapping")]
			get {
				// Sent to the class handle, so no instance is needed and IsDirectBinding plays no
				// part.
				var dictionary = Runtime.GetNSObject<NSDictionary> (Messaging.NativeHandle_objc_msgSend (class_ptr, Selector.GetHandle ("propertyNamesToFormFieldNamesMapping")));
				return dictionary;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string RawTypeString {
			[Export ("rawTypeString")]
			get {
				if (IsDirectBinding) {
					// CFString.FromHandle turns the returned native string into a managed string,
					// giving null for nil.
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("rawTypeString")));
				} else {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("rawTypeString")));
				}
			}
			[Export ("setRawTypeString:")]
			set {
				// Null is rejected before any native string is made, so nil can never be sent from
				// here.
				if (value is null)
					throw new ArgumentNullException ("value");
				// The native string exists only for the length of the send and is released
				// afterwards, so the receiver must retain or copy it if it needs it later.
				var nativeHandle = CFString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setRawTypeString:"), nativeHandle);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setRawTypeString:"), nativeHandle);
				}
				CFString.ReleaseNative (nativeHandle);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static string RootObjectName {
			[Export ("rootObjectName")]
			get {
				// Class-level like PropertyNamesToFormFieldNamesMapping; a nil result comes back
				// as null.
				return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (class_ptr, Selector.GetHandle ("rootObjectName")));
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPPaymentMethodType Type {
			[Export ("type")]
			get {
				STPPaymentMethodType result;
				if (IsDirectBinding) {
					// The native value comes back as an unsigned pointer-sized integer and is cast
					// to the enum unchecked, so an unknown native value becomes an unnamed enum
					// value instead of an error.
					result = (STPPaymentMethodType) Messaging.UIntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("type"));
				} else {
					result = (STPPaymentMethodType) Messaging.UIntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("type"));
				}
				return result;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		protected override void Dispose (bool disposing)
		{
			// Base disposal runs first, so Handle shows whether the native object was let go. Only
			// then is the cached iDEAL reference dropped, so it can be collected.
			base.Dispose (disposing);
			if (Handle == IntPtr.Zero) {
				__mt_IDEAL_var = default(STPPaymentMethodiDEALParams);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("STPPaymentMethodParams");

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		object __mt_IDEAL_var;
	}
}
