/*
 * Wraps the native STPPaymentMethodBillingDetails class so managed code can create an instance,
 * read and set its name, email, phone and address, and read the response dictionaries it exposes.
 * Every instance member chooses its send path from IsDirectBinding, which each constructor sets.
 * Plain instances message their own native handle, and instances of subclasses declared in other
 * assemblies message the superclass instead. Strings are turned into native strings and released
 * around each setter call, and object results are wrapped through Runtime.GetNSObject. The two
 * static members send their selectors to the class object held in class_ptr rather than to any
 * instance.
 */
using System;
using System.ComponentModel;

using ApiDefinition;
using CoreFoundation;
using CoreGraphics;
using CoreMedia;
using Foundation;
using ObjCRuntime;

namespace StripeBindings.iOS {
	[Register ("STPPaymentMethodBillingDetails", true)]
	public class STPPaymentMethodBillingDetails : NSObject, ISTPAPIResponseDecodable, ISTPFormEncodable
	{
		/// <summary>
		/// Returning the cached class pointer lets the runtime match this managed type to its
		/// native class without a lookup each time.
		/// </summary>
		public override ObjCRuntime.NativeHandle ClassHandle => class_ptr;

		/// <summary>
		/// The native class is looked up by name once, when the type is initialised, and is reused
		/// by ClassHandle and by both static properties.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly ObjCRuntime.NativeHandle class_ptr = ObjCRuntime.Class.GetHandle ("STPPaymentMethodBillingDetails");

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		public STPPaymentMethodBillingDetails () : base (NSObjectFlag.Empty)
		{
			// True only when the object's runtime type lives in the same assembly as Messaging, so
			// it is this class itself and not a managed subclass declared elsewhere. Every member
			// below reads this flag to choose between objc_msgSend and objc_msgSendSuper.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
			if (IsDirectBinding) {
				// The base constructor ran with NSObjectFlag.Empty and skipped native setup, so
				// this call to init is what creates the native side and stores its pointer as
				// Handle.
				InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				// A subclass may override init itself, so sending to SuperHandle runs the native
				// class's own init and does not re-enter the subclass.
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		/// <summary>
		/// Used by subclasses that will create the native object themselves, so only the binding
		/// flag is set here.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected STPPaymentMethodBillingDetails (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		/// <summary>
		/// Wraps an existing native object, as Runtime.GetNSObject does for values returned by the
		/// getters; no init is sent.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal STPPaymentMethodBillingDetails (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[Export ("decodedObjectFromAPIResponse:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPAPIResponseDecodable? DecodedObjectFromAPIResponse (NSDictionary response)
		{
			// A null response turns into a zero handle and is passed to native code as nil; no
			// managed check is made.
			var __handle = response.GetHandle ();
			if (IsDirectBinding) {
				// If native code returns nil, GetNSObject gives null, which is why the return type
				// is nullable.
				return Runtime.GetNSObject<STPAPIResponseDecodable> (Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("decodedObjectFromAPIResponse:"), __handle));
			} else {
				return Runtime.GetNSObject<STPAPIResponseDecodable> (Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("decodedObjectFromAPIResponse:"), __handle));
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSDictionary? AdditionalAPIParameters {
			[Export ("additionalAPIParameters", ArgumentSemantic.Copy)]
			get {
				NSDictionary ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<NSDictionary> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("additionalAPIParameters")));
				} else {
					ret = Runtime.GetNSObject<NSDictionary> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("additionalAPIParameters")));
				}
				return ret;
			}
			[Export ("setAdditionalAPIParameters:", ArgumentSemantic.Copy)]
			set {
				// Unlike Address, this setter refuses null, so there is no managed way to set the
				// dictionary to nil.
				if (value is null)
					throw new ArgumentNullException (nameof (value));
				var __handle = value.GetNonNullHandle ("value");
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setAdditionalAPIParameters:"), __handle);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setAdditionalAPIParameters:"), __handle);
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPPaymentMethodAddress? Address {
			[Export ("address", ArgumentSemantic.Retain)]
			get {
				STPPaymentMethodAddress ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<STPPaymentMethodAddress> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("address")));
				} else {
					ret = Runtime.GetNSObject<STPPaymentMethodAddress> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("address")));
				}
				return ret;
			}
			[Export ("setAddress:", ArgumentSemantic.Retain)]
			set {
				// A null value becomes a zero handle and is sent as nil, which lets callers clear
				// the address.
				var __handle = value.GetHandle ();
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setAddress:"), __handle);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setAddress:"), __handle);
				}
			}
		}
		/// <summary>
		/// Read-only; nil from native code comes back as null.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSDictionary? AllResponseFields {
			[Export ("allResponseFields", ArgumentSemantic.Copy)]
			get {
				NSDictionary ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<NSDictionary> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("allResponseFields")));
				} else {
					ret = Runtime.GetNSObject<NSDictionary> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("allResponseFields")));
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? Email {
			[Export ("email")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("email")));
				} else {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("email")));
				}
			}
			[Export ("setEmail:")]
			set {
				// CreateNative gives a native string that this setter owns. A null value gives a
				// zero handle, so setting null sends nil.
				var __handle = CFString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setEmail:"), __handle);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setEmail:"), __handle);
				}
				// Released only after the send returns, so native code receives a live string and
				// must keep its own reference if it stores it.
				CFString.ReleaseNative (__handle);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? Name {
			[Export ("name")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("name")));
				} else {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("name")));
				}
			}
			[Export ("setName:")]
			set {
				var __handle = CFString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setName:"), __handle);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setName:"), __handle);
				}
				CFString.ReleaseNative (__handle);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? Phone {
			[Export ("phone")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("phone")));
				} else {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("phone")));
				}
			}
			[Export ("setPhone:")]
			set {
				var __handle = CFString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setPhone:"), __handle);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setPhone:"), __handle);
				}
				CFString.ReleaseNative (__handle);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static NSDictionary PropertyNamesToFormFieldNamesMapping {
			[Export ("propertyNamesToFormFieldNamesMapping")]
			get {
				// Sent straight to class_ptr with objc_msgSend, because the receiver is the class
				// object and no subclass instance is involved.
				var ret = Runtime.GetNSObject<NSDictionary> (Messaging.NativeHandle_objc_msgSend (class_ptr, Selector.GetHandle ("propertyNamesToFormFieldNamesMapping")));
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static string RootObjectName {
			[Export ("rootObjectName")]
			get {
				// Read from the class each time it is accessed; no managed value is cached.
				return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (class_ptr, Selector.GetHandle ("rootObjectName")));
			}
		}
	} /* class STPPaymentMethodBillingDetails */
}
