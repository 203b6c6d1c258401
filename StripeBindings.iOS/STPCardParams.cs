/*
 * Exposes the native STPCardParams Objective-C class to managed code, forwarding every property
 * and the copy method to native selectors through objc_msgSend. Each constructor sets
 * IsDirectBinding, and each instance member checks it to choose its receiver. When it is true, the
 * message goes to this.Handle. When it is false, the message goes to SuperHandle through
 * objc_msgSendSuper, so a managed subclass from another assembly still reaches the native
 * STPCardParams implementation. Apart from the native handle and that flag, the wrapper keeps no
 * managed state, and every value is read from or written to the native object on each access. The
 * two static members send their selectors to the class handle rather than to an instance.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using ObjCRuntime;
using Foundation;
using UIKit;
using CoreGraphics;
using CoreFoundation;
using Security;

#nullable enable

namespace StripeBindings.iOS
{
	/// <summary>
	/// The true argument marks this type as a wrapper over an already existing native class named
	/// STPCardParams, so the runtime maps native instances of that class to this managed type
	/// instead of exporting a new native class.
	/// </summary>
	[Register ("STPCardParams", true)]
	public class STPCardParams : NSObject, INSCopying, ISTPFormEncodable {
		/// <summary>
		/// The native class handle is looked up once when the type is initialized. It is then
		/// reused both by ClassHandle and as the receiver for the static members at the end of the
		/// class.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("STPCardParams");

		/// <summary>
		/// Base NSObject machinery reads this to learn which native class the wrapper stands for,
		/// for example when allocating the native instance before init runs.
		/// </summary>
		public override NativeHandle ClassHandle { get { return class_ptr; } }

		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("init")]
		public STPCardParams () : base (NSObjectFlag.Empty)
		{
			// The flag is true only when the object's runtime type lives in the binding assembly
			// itself. A subclass declared in any other assembly gets false, which switches every
			// member below to the super-send path.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				// For a direct binding, init is sent to the freshly allocated handle.
				// InitializeHandle then adopts whatever handle init returns, which is why the
				// result is passed back in rather than discarded.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				// For a subclass, init goes through objc_msgSendSuper on SuperHandle, so the
				// STPCardParams implementation of init runs instead of any init the subclass's
				// registered native class might define.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		/// <summary>
		/// Sends no init message at all. Only the binding flag is computed, leaving native
		/// initialization to whichever derived constructor chose this path.
		/// </summary>
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		protected STPCardParams (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Wraps a native instance that already exists, so no init is sent and the handle is used
		/// as given; only the binding flag is computed.
		/// </summary>
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		protected internal STPCardParams (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[Export ("copyWithZone:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Preserve (Conditional = true)]
		public virtual NSObject Copy (NSZone zone)
		{
			// A null zone is rejected before any native call is made.
			if (zone == null)
				throw new ArgumentNullException ("zone");
			var nzone = zone.GetNonNullHandle ("zone");
			if (IsDirectBinding) {
				// The native copy comes back as a raw handle and is turned into a managed wrapper
				// by Runtime.GetNSObject. Because the declared return type is the base NSObject,
				// callers must cast the result themselves.
				return Runtime.GetNSObject (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("copyWithZone:"), zone.Handle));
			} else {
				return Runtime.GetNSObject (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("copyWithZone:"), zone.Handle));
			}
		}

		/// <summary>
		/// ArgumentSemantic.Copy tells the binding the native property copies the dictionary, so
		/// later changes to a mutable dictionary passed in are not expected to show through.
		/// </summary>
		[Export ("additionalAPIParameters", ArgumentSemantic.Copy)]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSDictionary AdditionalAPIParameters {
			get {
				NSDictionary ret;
				if (IsDirectBinding) {
					// The getter wraps whatever handle the native getter returns; the same pattern
					// is used by Address below.
					ret = Runtime.GetNSObject<NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("additionalAPIParameters")));
				} else {
					ret = Runtime.GetNSObject<NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("additionalAPIParameters")));
				}
				return ret;
			}
			set {
				// The setter throws on null, so this property cannot be cleared from managed code,
				// even though assigning a new dictionary is allowed.
				if (value == null)
					throw new ArgumentNullException ("value");
				var nvalue = value.GetNonNullHandle ("value");
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setAdditionalAPIParameters:"), nvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setAdditionalAPIParameters:"), nvalue);
				}
			}
		}

		/// <summary>
		/// Retain semantic means the native object keeps a reference to the same address object
		/// instead of copying it.
		/// </summary>
		[Export ("address", ArgumentSemantic.Retain)]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPAddress? Address {
			get {
				STPAddress? ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<STPAddress> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("address")));
				} else {
					ret = Runtime.GetNSObject<STPAddress> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("address")));
				}
				return ret;
			}
			set {
				// Even though the property type is nullable, and the getter may therefore return
				// null, the setter throws ArgumentNullException for null, so an address can be
				// replaced but not removed through this wrapper.
				if (value == null)
					throw new ArgumentNullException ("value");
				var nvalue = value.GetNonNullHandle ("value");
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setAddress:"), nvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setAddress:"), nvalue);
				}
			}
		}

		/// <summary>
		/// Each string property below follows one pattern. The getter converts the returned native
		/// string with CFString.FromHandle. The setter builds a temporary native string, sends it,
		/// then releases it.
		/// </summary>
		[Export ("addressCity")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? AddressCity {
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("addressCity")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("addressCity")));
				}
			}
			// NullAllowed means a null value is passed through to the native setter rather than
			// rejected, unlike the object-typed setters above.
			[param: NullAllowed]
			set {
				// The native string is created before the branch so that both send paths share one
				// handle and one release.
				var nvalue = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setAddressCity:"), nvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setAddressCity:"), nvalue);
				}
				// Release happens only after the message returns. Releasing it earlier would hand
				// the native setter a freed string, and skipping it would leak one native string
				// on every assignment.
				CFString.ReleaseNative (nvalue);
			}
		}

		/// <summary>
		/// Same marshalling as AddressCity; a null country is sent through as-is.
		/// </summary>
		[Export ("addressCountry")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? AddressCountry {
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("addressCountry")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("addressCountry")));
				}
			}
			[param: NullAllowed]
			set {
				var nvalue = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setAddressCountry:"), nvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setAddressCountry:"), nvalue);
				}
				CFString.ReleaseNative (nvalue);
			}
		}

		/// <summary>
		/// Same marshalling as AddressCity, for the first address line.
		/// </summary>
		[Export ("addressLine1")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? AddressLine1 {
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("addressLine1")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("addressLine1")));
				}
			}
			[param: NullAllowed]
			set {
				var nvalue = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setAddressLine1:"), nvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setAddressLine1:"), nvalue);
				}
				CFString.ReleaseNative (nvalue);
			}
		}

		/// <summary>
		/// Same marshalling as AddressCity, for the second address line.
		/// </summary>
		[Export ("addressLine2")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? AddressLine2 {
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("addressLine2")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("addressLine2")));
				}
			}
			[param: NullAllowed]
			set {
				var nvalue = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setAddressLine2:"), nvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setAddressLine2:"), nvalue);
				}
				CFString.ReleaseNative (nvalue);
			}
		}

		/// <summary>
		/// Same marshalling as AddressCity; the value is passed through unvalidated.
		/// </summary>
		[Export ("addressState")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? AddressState {
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("addressState")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("addressState")));
				}
			}
			[param: NullAllowed]
			set {
				var nvalue = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setAddressState:"), nvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setAddressState:"), nvalue);
				}
				CFString.ReleaseNative (nvalue);
			}
		}

		/// <summary>
		/// Same marshalling as AddressCity; no format check is made on the managed side.
		/// </summary>
		[Export ("addressZip")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? AddressZip {
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("addressZip")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("addressZip")));
				}
			}
			[param: NullAllowed]
			set {
				var nvalue = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setAddressZip:"), nvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setAddressZip:"), nvalue);
				}
				CFString.ReleaseNative (nvalue);
			}
		}

		/// <summary>
		/// Same string marshalling; the managed side does no validation, so any text, including
		/// empty or null, reaches the native setter.
		/// </summary>
		[Export ("currency")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? Currency {
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("currency")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("currency")));
				}
			}
			[param: NullAllowed]
			set {
				var nvalue = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setCurrency:"), nvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setCurrency:"), nvalue);
				}
				CFString.ReleaseNative (nvalue);
			}
		}

		/// <summary>
		/// Same string marshalling. The value lives only in the native object, and the temporary
		/// native copy made by the setter is released right after the call.
		/// </summary>
		[Export ("cvc")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? Cvc {
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("cvc")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("cvc")));
				}
			}
			[param: NullAllowed]
			set {
				var nvalue = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setCvc:"), nvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setCvc:"), nvalue);
				}
				CFString.ReleaseNative (nvalue);
			}
		}

		/// <summary>
		/// Numeric properties skip string marshalling and use the UIntPtr send variants, since
		/// nuint matches the native unsigned word size.
		/// </summary>
		[Export ("expMonth")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual nuint ExpMonth {
			get {
				if (IsDirectBinding) {
					return global::ApiDefinition.Messaging.UIntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("expMonth"));
				} else {
					return global::ApiDefinition.Messaging.UIntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("expMonth"));
				}
			}
			// No range check is made here, so a value such as 13 or 0 is forwarded unchanged to
			// setExpMonth:.
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_UIntPtr (this.Handle, Selector.GetHandle ("setExpMonth:"), value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_UIntPtr (this.SuperHandle, Selector.GetHandle ("setExpMonth:"), value);
				}
			}
		}

		/// <summary>
		/// Same numeric marshalling as ExpMonth.
		/// </summary>
		[Export ("expYear")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual nuint ExpYear {
			get {
				if (IsDirectBinding) {
					return global::ApiDefinition.Messaging.UIntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("expYear"));
				} else {
					return global::ApiDefinition.Messaging.UIntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("expYear"));
				}
			}
			// Passed through without validation; whether a two-digit or four-digit year is
			// expected is left entirely to the native side.
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_UIntPtr (this.Handle, Selector.GetHandle ("setExpYear:"), value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_UIntPtr (this.SuperHandle, Selector.GetHandle ("setExpYear:"), value);
				}
			}
		}

		/// <summary>
		/// Only a getter is bound, so Last4 is read-only from managed code and reflects whatever
		/// the native object reports.
		/// </summary>
		[Export ("last4")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? Last4 {
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("last4")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("last4")));
				}
			}
		}

		/// <summary>
		/// Same string marshalling as the address fields; a null name is allowed.
		/// </summary>
		[Export ("name")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? Name {
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("name")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("name")));
				}
			}
			[param: NullAllowed]
			set {
				var nvalue = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setName:"), nvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setName:"), nvalue);
				}
				CFString.ReleaseNative (nvalue);
			}
		}

		/// <summary>
		/// Same string marshalling. Reading Number and Last4 after setting Number both go to the
		/// native object, so no managed copy is kept.
		/// </summary>
		[Export ("number")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? Number {
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("number")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("number")));
				}
			}
			[param: NullAllowed]
			set {
				var nvalue = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setNumber:"), nvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setNumber:"), nvalue);
				}
				CFString.ReleaseNative (nvalue);
			}
		}

		/// <summary>
		/// Static members have no instance, so there is no IsDirectBinding branch; the selector is
		/// always sent to class_ptr.
		/// </summary>
		[Export ("propertyNamesToFormFieldNamesMapping")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static NSDictionary PropertyNamesToFormFieldNamesMapping {
			get {
				// The dictionary is wrapped as a managed NSDictionary on each read; nothing is
				// cached between calls.
				var ret = Runtime.GetNSObject<NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (class_ptr, Selector.GetHandle ("propertyNamesToFormFieldNamesMapping")));
				return ret;
			}
		}

		/// <summary>
		/// Class-level and read-only like the mapping above. Each access sends rootObjectName to
		/// class_ptr and converts the returned native string.
		/// </summary>
		[Export ("rootObjectName")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static string RootObjectName {
			get {
				return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (class_ptr, Selector.GetHandle ("rootObjectName")));
			}
		}
	}
}
