/*
 * Wraps a native Objective-C STPCard object so managed code can create one and read its card,
 * address and response fields. Each instance getter sends one Objective-C message for its selector
 * and converts the native reply: strings through CFString, objects through Runtime.GetNSObject,
 * enums by casting the native integer. IsDirectBinding, set in every constructor, decides whether
 * a message goes to the object itself or to its superclass implementation through SuperHandle. The
 * static helpers message the class object held in class_ptr, which ClassHandle also returns.
 * Nothing is cached on the managed side, so every read reaches the native object.
 */
#nullable enable
using System;
using System.ComponentModel;
using ObjCRuntime;
using Foundation;
using CoreFoundation;
using CoreGraphics;
using CoreMedia;
using UIKit;
using CoreAnimation;

namespace StripeBindings.iOS
{
	/// <summary>
	/// The Register name ties this type to the native class of the same name, so native instances
	/// of that class come back as STPCard, and the listed interfaces let the object be passed
	/// wherever those protocol types are expected.
	/// </summary>
	[Foundation.Register ("STPCard", true)]
	public class STPCard : NSObject, ISTPAPIResponseDecodable, INativeObject, IDisposable, ISTPPaymentOption, ISTPSourceProtocol {
		/// <summary>
		/// The runtime reads this to learn which native class backs the object; it hands back the
		/// handle looked up once in class_ptr.
		/// </summary>
		public override global::ObjCRuntime.NativeHandle ClassHandle {
			get {
				return class_ptr;
			}
		}

		/// <summary>
		/// Lets a subclass be constructed without running any native initializer here; that
		/// subclass must then initialize the native object itself.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected STPCard (NSObjectFlag t) : base (t)
		{
			// True only when the concrete type lives in this binding assembly; a subclass from
			// another assembly gets false, so calls are sent through SuperHandle to the native
			// superclass implementation rather than dispatching back into managed overrides.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Wraps a native instance that already exists, such as one surfaced by GetNSObject, and
		/// sends no init message.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal STPCard (global::ObjCRuntime.NativeHandle handle) : base (handle)
		{
			// Must be set before any property is read, because every getter below branches on it.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Builds a native card through the six-argument initializer; cardID and last4 must be
		/// non-null, while the enum and unsigned values pass through unchanged.
		/// </summary>
		[Export ("initWithID:brand:last4:expMonth:expYear:funding:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public STPCard (string cardID, global::StripeBindings.iOS.STPCardBrand brand, string last4, nuint expMonth, nuint expYear, global::StripeBindings.iOS.STPCardFundingType funding) : base (NSObjectFlag.Empty)
		{
			// Both null checks run before any native string is created, so a null argument throws
			// before anything needs releasing.
			if (cardID is null)
				global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (cardID));
			if (last4 is null)
				global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (last4));
			// Each managed string becomes a native string handle owned by this constructor, which
			// releases it once the init call has returned.
			var nscardID = CFString.CreateNative (cardID);
			var nslast4 = CFString.CreateNative (last4);
			// Set before the send because the branch below depends on it; base(NSObjectFlag.Empty)
			// left the native object allocated but not yet initialized.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				// Each enum travels as a native integer, widened to long and then to IntPtr to fit
				// the message signature; the value the native init returns becomes this object's
				// handle.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle_IntPtr_NativeHandle_UIntPtr_UIntPtr_IntPtr (this.Handle, global::ObjCRuntime.Selector.GetHandle ("initWithID:brand:last4:expMonth:expYear:funding:"), nscardID, (IntPtr) (long) brand, nslast4, expMonth, expYear, (IntPtr) (long) funding), "initWithID:brand:last4:expMonth:expYear:funding:");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle_IntPtr_NativeHandle_UIntPtr_UIntPtr_IntPtr (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("initWithID:brand:last4:expMonth:expYear:funding:"), nscardID, (IntPtr) (long) brand, nslast4, expMonth, expYear, (IntPtr) (long) funding), "initWithID:brand:last4:expMonth:expYear:funding:");
			}
			// Releasing only after the init returns gives the native initializer the chance to
			// retain or copy the strings it keeps.
			CFString.ReleaseNative (nscardID);
			CFString.ReleaseNative (nslast4);
		}

		/// <summary>
		/// Returns the managed wrapper for the native address object, reusing an existing one or
		/// creating it, and null when the native property is nil.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual global::StripeBindings.iOS.STPAddress Address {
			[Export ("address")]
			get {
				global::StripeBindings.iOS.STPAddress ret;
				// Direct instances message the object; others message the superclass
				// implementation so a managed override of this property is not re-entered.
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::StripeBindings.iOS.STPAddress> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("address")));
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::StripeBindings.iOS.STPAddress> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("address")));
				}
				return ret;
			}
		}

		/// <summary>
		/// CFString.FromHandle copies the native string into a new managed string; a nil reply
		/// gives null, the same for every string getter in this class.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string AddressCity {
			[Export ("addressCity")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("addressCity")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("addressCity")));
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string AddressCountry {
			[Export ("addressCountry")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("addressCountry")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("addressCountry")));
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string AddressLine1 {
			[Export ("addressLine1")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("addressLine1")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("addressLine1")));
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string AddressLine2 {
			[Export ("addressLine2")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("addressLine2")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("addressLine2")));
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string AddressState {
			[Export ("addressState")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("addressState")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("addressState")));
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string AddressZip {
			[Export ("addressZip")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("addressZip")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("addressZip")));
				}
			}
		}

		/// <summary>
		/// Hands back the native response dictionary as a managed NSDictionary wrapper, or null
		/// when the native side holds none.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual global::Foundation.NSDictionary AllResponseFields {
			[Export ("allResponseFields", ArgumentSemantic.Copy)]
			get {
				global::Foundation.NSDictionary ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("allResponseFields")));
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("allResponseFields")));
				}
				return ret;
			}
		}

		/// <summary>
		/// The native integer reply is cast through long to the enum; C# accepts a number with no
		/// named member, so a caller cannot assume the result is a defined value.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual global::StripeBindings.iOS.STPCardBrand Brand {
			[Export ("brand")]
			get {
				global::StripeBindings.iOS.STPCardBrand ret;
				if (IsDirectBinding) {
					ret = (StripeBindings.iOS.STPCardBrand) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("brand"));
				} else {
					ret = (StripeBindings.iOS.STPCardBrand) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("brand"));
				}
				return ret;
			}
		}

		/// <summary>
		/// Reads the identifier stored natively, for example the one passed as cardID to the
		/// constructor above.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string CardId {
			[Export ("cardId")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("cardId")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("cardId")));
				}
			}
		}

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
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Currency {
			[Export ("currency")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("currency")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("currency")));
				}
			}
		}

		/// <summary>
		/// Sends decodedObjectFromAPIResponse: to this instance rather than to the class, passing
		/// the dictionary's handle and wrapping whatever object the native code returns.
		/// </summary>
		[Export ("decodedObjectFromAPIResponse:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual global::StripeBindings.iOS.STPAPIResponseDecodable DecodedObjectFromAPIResponse (global::Foundation.NSDictionary? response)
		{
			// A null response yields a zero handle, so the native method receives nil instead of
			// the call throwing here.
			var nsarray = global::ObjCRuntime.NativeObjectExtensions.GetHandle (response);
			global::ObjCRuntime.NativeHandle ret;
			if (IsDirectBinding) {
				ret = global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("decodedObjectFromAPIResponse:"), nsarray);
			} else {
				ret = global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("decodedObjectFromAPIResponse:"), nsarray);
			}
			// A nil reply becomes null; otherwise the existing or newly made managed wrapper for
			// that native object is returned.
			return global::ObjCRuntime.Runtime.GetNSObject<StripeBindings.iOS.STPAPIResponseDecodable> (ret);
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string DynamicLast4 {
			[Export ("dynamicLast4")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("dynamicLast4")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("dynamicLast4")));
				}
			}
		}

		/// <summary>
		/// The native unsigned integer arrives as a pointer-sized nuint; no range check on the
		/// month happens on this side.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual nuint ExpMonth {
			[Export ("expMonth")]
			get {
				nuint ret;
				if (IsDirectBinding) {
					ret = global::ApiDefinition.Messaging.UIntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("expMonth"));
				} else {
					ret = global::ApiDefinition.Messaging.UIntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("expMonth"));
				}
				return ret;
			}
		}

		/// <summary>
		/// Same pointer-sized unsigned read as ExpMonth, with no range check on the year value.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual nuint ExpYear {
			[Export ("expYear")]
			get {
				nuint ret;
				if (IsDirectBinding) {
					ret = global::ApiDefinition.Messaging.UIntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("expYear"));
				} else {
					ret = global::ApiDefinition.Messaging.UIntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("expYear"));
				}
				return ret;
			}
		}

		/// <summary>
		/// Cast through long from the native integer, so an undefined number still converts to the
		/// enum type.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual global::StripeBindings.iOS.STPCardFundingType Funding {
			[Export ("funding")]
			get {
				global::StripeBindings.iOS.STPCardFundingType ret;
				if (IsDirectBinding) {
					ret = (StripeBindings.iOS.STPCardFundingType) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("funding"));
				} else {
					ret = (StripeBindings.iOS.STPCardFundingType) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("funding"));
				}
				return ret;
			}
		}

		/// <summary>
		/// Wraps the native image object, or returns null when the native property is nil.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual global::UIKit.UIImage Image {
			[Export ("image", ArgumentSemantic.Strong)]
			get {
				global::UIKit.UIImage ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::UIKit.UIImage> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("image")));
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::UIKit.UIImage> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("image")));
				}
				return ret;
			}
		}

		/// <summary>
		/// The native BOOL reply is marshalled straight to a managed bool.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual bool IsApplePayCard {
			[Export ("isApplePayCard")]
			get {
				if (IsDirectBinding) {
					return global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("isApplePayCard"));
				} else {
					return global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("isApplePayCard"));
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Label {
			[Export ("label", ArgumentSemantic.Strong)]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("label")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("label")));
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Last4 {
			[Export ("last4")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("last4")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("last4")));
				}
			}
		}

		/// <summary>
		/// Returns the native metadata dictionary wrapped with NSString keys and values, or null
		/// when nil.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual global::Foundation.NSDictionary<global::Foundation.NSString, global::Foundation.NSString> Metadata {
			[Export ("metadata", ArgumentSemantic.Copy)]
			get {
				global::Foundation.NSDictionary<global::Foundation.NSString, global::Foundation.NSString> ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSDictionary<global::Foundation.NSString, global::Foundation.NSString>> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("metadata")));
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSDictionary<global::Foundation.NSString, global::Foundation.NSString>> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("metadata")));
				}
				return ret;
			}
		}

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
		}

		/// <summary>
		/// Read fresh from the native object on each access, like every getter here.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string StripeID {
			[Export ("stripeID")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("stripeID")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("stripeID")));
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual global::UIKit.UIImage TemplateImage {
			[Export ("templateImage", ArgumentSemantic.Strong)]
			get {
				global::UIKit.UIImage ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::UIKit.UIImage> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("templateImage")));
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::UIKit.UIImage> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("templateImage")));
				}
				return ret;
			}
		}

		/// <summary>
		/// Class method: sent to class_ptr, so it needs no instance and no IsDirectBinding branch;
		/// the argument is converted to a native string, passed, and released once the reply is
		/// read.
		/// </summary>
		[Export ("brandFromString:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static public STPCardBrand BrandFromString (string @string)
		{
			if (@string is null)
				global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (@string));
			var nsstring = CFString.CreateNative (@string);
			STPCardBrand ret;
			// The native integer reply is cast to the brand enum; how an unrecognized string maps
			// is decided by the native code.
			ret = (STPCardBrand) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle (class_ptr, global::ObjCRuntime.Selector.GetHandle ("brandFromString:"), nsstring);
			CFString.ReleaseNative (nsstring);
			return ret;
		}

		/// <summary>
		/// Same steps as BrandFromString, with the reply cast to the funding enum.
		/// </summary>
		[Export ("fundingFromString:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static public STPCardFundingType FundingFromString (string @string)
		{
			if (@string is null)
				global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (@string));
			var nsstring = CFString.CreateNative (@string);
			STPCardFundingType ret;
			ret = (STPCardFundingType) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle (class_ptr, global::ObjCRuntime.Selector.GetHandle ("fundingFromString:"), nsstring);
			CFString.ReleaseNative (nsstring);
			return ret;
		}

		/// <summary>
		/// Runs the other way from BrandFromString: the enum is widened through long to IntPtr and
		/// the native string reply is copied into a managed string, null if nil.
		/// </summary>
		[Export ("stringFromBrand:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static public string StringFromBrand (STPCardBrand brand)
		{
			return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_IntPtr (class_ptr, global::ObjCRuntime.Selector.GetHandle ("stringFromBrand:"), (IntPtr) (long) brand));
		}

		/// <summary>
		/// Looked up once when the type is first used and shared by ClassHandle and all three
		/// static helpers.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly global::ObjCRuntime.NativeHandle class_ptr = global::ObjCRuntime.Class.GetHandle ("STPCard");
	}
}
