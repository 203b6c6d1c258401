/*
 * Exposes the native STPAddress class to managed code, so that address text, contact conversions
 * and field checks are all served by the native object through Objective-C messages. Each
 * constructor sets IsDirectBinding and then has the native side initialize the object, and every
 * instance member branches on that flag. When the flag is true the message goes to Handle;
 * otherwise it goes to the native superclass implementation through SuperHandle. Static members
 * send to the class handle looked up once by name. Strings are copied across the boundary, and
 * other objects come back as managed wrappers resolved by the runtime.
 */
#pragma warning disable APL0003

using System;
using System.ComponentModel;
using System.Runtime.Versioning;
using CoreFoundation;
using Foundation;
using ObjCRuntime;

namespace StripeBindings.iOS {
	/// <summary>
	/// Registers this managed type under the native class name STPAddress, so the runtime maps
	/// native instances of that class to this wrapper.
	/// </summary>
	[Register ("STPAddress", true)]
	public class STPAddress : NSObject, INSCopying, ISTPAPIResponseDecodable, ISTPFormEncodable {
		/// <summary>
		/// Returns the cached native class pointer rather than looking it up on each access.
		/// </summary>
		public override NativeHandle ClassHandle {
			get {
				return class_ptr;
			}
		}

		/// <summary>
		/// Resolved once when the type is first used. Every static member below sends its messages
		/// to this pointer because they call native class methods, not instance methods.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr =
			Class.GetHandle ("STPAddress");

		/// <summary>
		/// Default constructor. NSObjectFlag.Empty keeps the base from initializing the native
		/// side, so this body must send init itself and store the pointer that comes back.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		public STPAddress () : base (NSObjectFlag.Empty)
		{
			// True only when the runtime type is defined in the same assembly as the Messaging
			// helpers. For a subclass from another assembly it is false, and every call then goes
			// through the super path.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;

			// The direct path sends init to the object's own handle. The other path calls the
			// superclass implementation, so a managed subclass's own registered methods are not
			// reached through this call.
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			}
		}

		/// <summary>
		/// For subclasses that do their own native initialization. It records the dispatch mode
		/// only and sends no message.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected STPAddress (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Wraps a native object that already exists. The runtime uses it when it resolves a
		/// returned handle that has no managed peer yet. No init message is sent here.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal STPAddress (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Builds the address from a PassKit contact by sending initWithPKContact: with the
		/// contact's handle.
		/// </summary>
		[Export ("initWithPKContact:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public STPAddress (PassKit.PKContact contact) : base (NSObjectFlag.Empty)
		{
			// GetNonNullHandle throws ArgumentNullException for a null contact. That happens
			// before IsDirectBinding is set and before any native message, so no half-built native
			// object is left behind.
			var native_contact = contact.GetNonNullHandle (nameof (contact));

			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;

			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("initWithPKContact:"), native_contact), "initWithPKContact:");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("initWithPKContact:"), native_contact), "initWithPKContact:");
			}
		}

		/// <summary>
		/// Same flow as the PKContact constructor, but it sends initWithCNContact: with a Contacts
		/// framework contact. A null contact is rejected the same way, before any native call.
		/// </summary>
		[Export ("initWithCNContact:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public STPAddress (Contacts.CNContact contact) : base (NSObjectFlag.Empty)
		{
			var native_contact = contact.GetNonNullHandle (nameof (contact));

			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;

			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("initWithCNContact:"), native_contact), "initWithCNContact:");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("initWithCNContact:"), native_contact), "initWithCNContact:");
			}
		}

		/// <summary>
		/// Class method that converts billing-field flags to PassKit address-field flags. The enum
		/// goes out as a raw nuint, and the nuint result is cast straight back to PKAddressField,
		/// so any mapping between the two flag sets happens only on the native side.
		/// </summary>
		[Export ("applePayAddressFieldsFromBillingAddressFields:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static PassKit.PKAddressField ApplePayAddressFieldsFromBillingAddressFields (STPBillingAddressFields billingAddressFields)
		{
			// The cast goes through ulong in both directions, so the flag bits pass through
			// unchanged whatever the platform word size is.
			PassKit.PKAddressField retval = (PassKit.PKAddressField) (ulong) global::ApiDefinition.Messaging.UIntPtr_objc_msgSend_UIntPtr (class_ptr, global::ObjCRuntime.Selector.GetHandle ("applePayAddressFieldsFromBillingAddressFields:"), (nuint) (ulong) billingAddressFields);
			return retval;
		}

		/// <summary>
		/// Asks the native object whether it holds content for the given billing flags. The flags
		/// travel as a raw nuint, so combined flags are passed as one value.
		/// </summary>
		[Export ("containsContentForBillingAddressFields:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual bool ContainsContentForBillingAddressFields (STPBillingAddressFields desiredFields)
		{
			// This if/else pattern repeats in every instance member: the direct path uses Handle,
			// and the other path uses SuperHandle with objc_msgSendSuper.
			if (IsDirectBinding) {
				return global::ApiDefinition.Messaging.bool_objc_msgSend_UIntPtr (this.Handle, global::ObjCRuntime.Selector.GetHandle ("containsContentForBillingAddressFields:"), (nuint) (ulong) desiredFields);
			} else {
				return global::ApiDefinition.Messaging.bool_objc_msgSendSuper_UIntPtr (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("containsContentForBillingAddressFields:"), (nuint) (ulong) desiredFields);
			}
		}

		/// <summary>
		/// Checks content against a set of shipping field names.
		/// </summary>
		[Export ("containsContentForShippingAddressFields:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual bool ContainsContentForShippingAddressFields (NSSet<NSString> desiredFields)
		{
			// GetHandle, unlike GetNonNullHandle, turns a null set into a zero handle, so a null
			// argument reaches the native method as nil instead of throwing here.
			var native_desiredFields = desiredFields.GetHandle ();

			if (IsDirectBinding) {
				return global::ApiDefinition.Messaging.bool_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("containsContentForShippingAddressFields:"), native_desiredFields);
			} else {
				return global::ApiDefinition.Messaging.bool_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("containsContentForShippingAddressFields:"), native_desiredFields);
			}
		}

		/// <summary>
		/// The answer comes entirely from the native object. The managed side passes the flags as a
		/// raw nuint and adds no check of its own.
		/// </summary>
		[Export ("containsRequiredFields:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual bool ContainsRequiredFields (STPBillingAddressFields requiredFields)
		{
			if (IsDirectBinding) {
				return global::ApiDefinition.Messaging.bool_objc_msgSend_UIntPtr (this.Handle, global::ObjCRuntime.Selector.GetHandle ("containsRequiredFields:"), (nuint) (ulong) requiredFields);
			} else {
				return global::ApiDefinition.Messaging.bool_objc_msgSendSuper_UIntPtr (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("containsRequiredFields:"), (nuint) (ulong) requiredFields);
			}
		}

		/// <summary>
		/// Set-based counterpart of ContainsRequiredFields for shipping field names. A null set is
		/// passed through as nil, as in ContainsContentForShippingAddressFields.
		/// </summary>
		[Export ("containsRequiredShippingAddressFields:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual bool ContainsRequiredShippingAddressFields (NSSet<NSString> requiredFields)
		{
			var native_requiredFields = requiredFields.GetHandle ();

			if (IsDirectBinding) {
				return global::ApiDefinition.Messaging.bool_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("containsRequiredShippingAddressFields:"), native_requiredFields);
			} else {
				return global::ApiDefinition.Messaging.bool_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("containsRequiredShippingAddressFields:"), native_requiredFields);
			}
		}

		/// <summary>
		/// Implements INSCopying by sending copyWithZone:. Preserve with Conditional = true keeps
		/// this method when the type itself is kept, so the interface stays callable.
		/// </summary>
		[Export ("copyWithZone:")]
		[Preserve (Conditional = true)]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSObject Copy (NSZone zone)
		{
			// A null zone throws here. After that check the call reads zone.Handle directly, so
			// the local value is used only for the null check.
			var native_zone = zone.GetNonNullHandle (nameof (zone));

			if (IsDirectBinding) {
				// GetNSObject returns the managed peer for the returned handle, making one through
				// the NativeHandle constructor if none exists yet.
				return global::ObjCRuntime.Runtime.GetNSObject (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("copyWithZone:"), zone.Handle));
			} else {
				return global::ObjCRuntime.Runtime.GetNSObject (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("copyWithZone:"), zone.Handle));
			}
		}

		/// <summary>
		/// Implements ISTPAPIResponseDecodable. The response dictionary goes to the native decoder
		/// unchanged, and a null dictionary is sent as nil.
		/// </summary>
		[Export ("decodedObjectFromAPIResponse:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPAPIResponseDecodable DecodedObjectFromAPIResponse (NSDictionary response)
		{
			var native_response = response.GetHandle ();

			if (IsDirectBinding) {
				// The result is typed as STPAPIResponseDecodable. The runtime resolves the
				// returned handle to a managed object of that type, and a nil result comes back as
				// null.
				return global::ObjCRuntime.Runtime.GetNSObject<STPAPIResponseDecodable> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("decodedObjectFromAPIResponse:"), native_response));
			} else {
				return global::ObjCRuntime.Runtime.GetNSObject<STPAPIResponseDecodable> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("decodedObjectFromAPIResponse:"), native_response));
			}
		}

		/// <summary>
		/// Class method that maps a set of contact field names to PassKit address-field flags. The
		/// nuint result is cast straight to PKAddressField, as in
		/// ApplePayAddressFieldsFromBillingAddressFields.
		/// </summary>
		[Export ("pkAddressFieldsFromStripeContactFields:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static PassKit.PKAddressField PkAddressFieldsFromStripeContactFields (NSSet<NSString> contactFields)
		{
			var native_contactFields = contactFields.GetHandle ();
			PassKit.PKAddressField retval = (PassKit.PKAddressField) (ulong) global::ApiDefinition.Messaging.UIntPtr_objc_msgSend_NativeHandle (class_ptr, global::ObjCRuntime.Selector.GetHandle ("pkAddressFieldsFromStripeContactFields:"), native_contactFields);
			return retval;
		}

		/// <summary>
		/// Marked as supported from iOS 11.0 on. It returns a set of field names instead of flags,
		/// built natively from the input set.
		/// </summary>
		[SupportedOSPlatform ("ios11.0")]
		[Export ("pkContactFieldsFromStripeContactFields:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static NSSet<NSString> PkContactFieldsFromStripeContactFields (NSSet<NSString> contactFields)
		{
			// A null input set is sent as nil. The returned handle is wrapped as a typed NSSet, or
			// is null if the native side returns nil.
			var native_contactFields = contactFields.GetHandle ();
			return global::ObjCRuntime.Runtime.GetNSObject<NSSet<NSString>> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (class_ptr, global::ObjCRuntime.Selector.GetHandle ("pkContactFieldsFromStripeContactFields:"), native_contactFields));
		}

		/// <summary>
		/// Class method that builds a dictionary from an address and a PassKit shipping method.
		/// Either argument may be null and is then passed as nil. The dictionary's contents are
		/// decided natively.
		/// </summary>
		[Export ("shippingInfoForChargeWithAddress:shippingMethod:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static NSDictionary ShippingInfoForChargeWithAddress (STPAddress address, PassKit.PKShippingMethod method)
		{
			var native_address = address.GetHandle ();
			var native_method = method.GetHandle ();
			return global::ObjCRuntime.Runtime.GetNSObject<NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle_NativeHandle (class_ptr, global::ObjCRuntime.Selector.GetHandle ("shippingInfoForChargeWithAddress:shippingMethod:"), native_address, native_method));
		}

		/// <summary>
		/// Part of ISTPFormEncodable. The getter may return null when the native side holds nil,
		/// but the setter does not accept null.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSDictionary AdditionalAPIParameters {
			[Export ("additionalAPIParameters", ArgumentSemantic.Retain)]
			get {
				NSDictionary ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("additionalAPIParameters")));
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("additionalAPIParameters")));
				}
				return ret;
			}

			[Export ("setAdditionalAPIParameters:", ArgumentSemantic.Retain)]
			set {
				// Throws ArgumentNullException for a null dictionary, so extra parameters cannot
				// be cleared to nil through this setter.
				var native_value = value.GetNonNullHandle (nameof (value));
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setAdditionalAPIParameters:"), native_value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setAdditionalAPIParameters:"), native_value);
				}
			}
		}

		/// <summary>
		/// Read-only. It exposes the dictionary held by the native object, and the binding declares
		/// no setter.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSDictionary AllResponseFields {
			[Export ("allResponseFields", ArgumentSemantic.Retain)]
			get {
				NSDictionary ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("allResponseFields")));
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("allResponseFields")));
				}
				return ret;
			}
		}

		/// <summary>
		/// City text. The getter copies the native string into a new managed string, and a nil
		/// native value comes back as null.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string City {
			[Export ("city")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("city")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("city")));
				}
			}

			[Export ("setCity:")]
			set {
				// CreateNative makes a native string copy of value for the duration of the call. A
				// null value gives a zero handle, which clears the property on the native side.
				var native_value = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setCity:"), native_value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setCity:"), native_value);
				}
				// The temporary native string is released only after the setter message returns,
				// because the native setter must receive it while it is still alive. Without this
				// release each assignment would leak one native string.
				CFString.ReleaseNative (native_value);
			}
		}

		/// <summary>
		/// Country text, using the same string copy-in and copy-out rules as City.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Country {
			[Export ("country")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("country")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("country")));
				}
			}

			[Export ("setCountry:")]
			set {
				// Same temporary-string pattern as City: create, send, then release.
				var native_value = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setCountry:"), native_value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setCountry:"), native_value);
				}
				CFString.ReleaseNative (native_value);
			}
		}

		/// <summary>
		/// Email text, using the same nil-to-null mapping and temporary native string as the other
		/// string properties.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Email {
			[Export ("email")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("email")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("email")));
				}
			}

			[Export ("setEmail:")]
			set {
				// The native string is created before the branch so that both dispatch paths send
				// the same handle.
				var native_value = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setEmail:"), native_value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setEmail:"), native_value);
				}
				CFString.ReleaseNative (native_value);
			}
		}

		/// <summary>
		/// First address line. The getter and setter pattern matches City.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Line1 {
			[Export ("line1")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("line1")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("line1")));
				}
			}

			[Export ("setLine1:")]
			set {
				// A null value becomes a zero handle here and is sent as nil, so the native
				// property is cleared.
				var native_value = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setLine1:"), native_value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setLine1:"), native_value);
				}
				CFString.ReleaseNative (native_value);
			}
		}

		/// <summary>
		/// Second address line, bound the same way as Line1.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Line2 {
			[Export ("line2")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("line2")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("line2")));
				}
			}

			[Export ("setLine2:")]
			set {
				// The release below has to stay after both branches so that neither path receives
				// a string that is already freed.
				var native_value = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setLine2:"), native_value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setLine2:"), native_value);
				}
				CFString.ReleaseNative (native_value);
			}
		}

		/// <summary>
		/// Name text stored on the native address.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Name {
			[Export ("name")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("name")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("name")));
				}
			}

			[Export ("setName:")]
			set {
				// Each assignment makes and frees its own native copy, so changing the managed
				// string afterward has no effect on the stored value.
				var native_value = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setName:"), native_value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setName:"), native_value);
				}
				CFString.ReleaseNative (native_value);
			}
		}

		/// <summary>
		/// Read-only conversion to a PassKit contact. Each read sends PKContactValue again and
		/// wraps whatever handle comes back, or returns null if it is nil.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual PassKit.PKContact PKContactValue {
			[Export ("PKContactValue")]
			get {
				PassKit.PKContact ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<PassKit.PKContact> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("PKContactValue")));
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<PassKit.PKContact> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("PKContactValue")));
				}
				return ret;
			}
		}

		/// <summary>
		/// Phone text, using the same string bridging as City.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Phone {
			[Export ("phone")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("phone")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("phone")));
				}
			}

			[Export ("setPhone:")]
			set {
				// Create, send and release must stay in this order, as in the other string
				// setters.
				var native_value = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setPhone:"), native_value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setPhone:"), native_value);
				}
				CFString.ReleaseNative (native_value);
			}
		}

		/// <summary>
		/// Postal code text, using the same string bridging as the other address lines.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string PostalCode {
			[Export ("postalCode")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("postalCode")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("postalCode")));
				}
			}

			[Export ("setPostalCode:")]
			set {
				// A null value clears the native postal code, because CreateNative gives a zero
				// handle for it.
				var native_value = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setPostalCode:"), native_value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setPostalCode:"), native_value);
				}
				CFString.ReleaseNative (native_value);
			}
		}

		/// <summary>
		/// Part of ISTPFormEncodable. This class-level mapping dictionary is fetched from the
		/// native class on every read and is not cached here.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static NSDictionary PropertyNamesToFormFieldNamesMapping {
			[Export ("propertyNamesToFormFieldNamesMapping")]
			get {
				NSDictionary ret = global::ObjCRuntime.Runtime.GetNSObject<NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (class_ptr, global::ObjCRuntime.Selector.GetHandle ("propertyNamesToFormFieldNamesMapping")));
				return ret;
			}
		}

		/// <summary>
		/// Class-level name used with form encoding, read from the native class on each access and
		/// copied into a managed string.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static string RootObjectName {
			[Export ("rootObjectName")]
			get {
				return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (class_ptr, global::ObjCRuntime.Selector.GetHandle ("rootObjectName")));
			}
		}

		/// <summary>
		/// State text, bound like the other string properties. Despite its name, it holds only a
		/// string on the native object and does not track this wrapper's lifecycle.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string State {
			[Export ("state")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("state")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("state")));
				}
			}

			[Export ("setState:")]
			set {
				// Same temporary native string lifecycle as every other string setter in this
				// class: create, send, release.
				var native_value = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setState:"), native_value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setState:"), native_value);
				}
				CFString.ReleaseNative (native_value);
			}
		}
	}
}
