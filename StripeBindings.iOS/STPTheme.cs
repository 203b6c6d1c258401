/*
 * Wraps a native theme object so managed code can read and set its colors, fonts, bar style and
 * navigation-bar translucency. Each instance member forwards to the native object by sending an
 * Objective-C message named by a selector string. Each one picks between two dispatch paths using
 * IsDirectBinding, which every constructor sets once from the instance's runtime type. Object
 * results come back through Runtime.GetNSObject, which maps a native pointer onto a managed
 * wrapper, and object setters hand over the argument's native handle. The static class pointer is
 * shared by ClassHandle and the class-level DefaultTheme lookup.
 */
using System;
using System.ComponentModel;

using ObjCRuntime;
using Foundation;
using UIKit;


namespace StripeBindings.iOS
{
	/// <summary>
	/// The true flag in Register marks this type as a wrapper for a native class that already
	/// exists under the name STPTheme, so the runtime maps onto that class instead of creating a
	/// new one; INSCopying is met by the copyWithZone: export below.
	/// </summary>
	[Register ("STPTheme", true)]
	public class STPTheme : NSObject, INSCopying {
		/// <summary>
		/// The runtime reads this when it needs this type's native class, for example to allocate
		/// an instance, so it must return the pointer looked up from the same class name given in
		/// Register.
		/// </summary>
		public override NativeHandle ClassHandle { get { return class_ptr; } }

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		public STPTheme () : base ((NSObjectFlag)0)
		{
			// True when the object's runtime type is declared in the same assembly as the
			// Messaging helpers; a subclass declared in another assembly gets false and takes the
			// super-send path in every member.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				// Direct path: init is sent to the object the base allocated, and InitializeHandle
				// adopts the returned pointer; the "init" text names the selector in the error
				// raised if init hands back a null pointer.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			} else {
				// Subclass path: the super-send runs the native superclass's init on SuperHandle,
				// so the call is not routed back into a managed override that a subclass may have
				// exported under the same selector.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			}
		}

		/// <summary>
		/// Skips the native init so a subclass can run its own initializer; it still sets
		/// IsDirectBinding, because every member branches on it and it must be set before any call.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected STPTheme (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Wraps a native object that already exists, without sending init; this is the path
		/// Runtime.GetNSObject takes when DefaultTheme, Copy or a getter returns a pointer that has
		/// no managed wrapper yet.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal STPTheme (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// The declared result is NSObject, so a caller that wants the theme members on the copy
		/// has to cast it.
		/// </summary>
		[Export ("copyWithZone:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Preserve (Conditional = true)]
		public virtual NSObject Copy (NSZone zone)
		{
			// GetNonNullHandle throws ArgumentNullException naming the zone parameter when it is
			// null, so a null zone never reaches native code.
			var zone__handle__ = zone.GetNonNullHandle (nameof (zone));
			
			if (IsDirectBinding) {
				return Runtime.GetNSObject (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("copyWithZone:"), zone__handle__));
			} else {
				return Runtime.GetNSObject (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("copyWithZone:"), zone__handle__));
			}
		}
		
		/// <summary>
		/// Strong semantics: the native object retains the color it is given, so the managed caller
		/// need not keep its own reference alive.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual UIColor AccentColor {
			[Export ("accentColor", ArgumentSemantic.Strong)]
			get {
				UIColor ret;
				if (IsDirectBinding) {
					// Runtime.GetNSObject reuses a live wrapper for the same pointer or builds a
					// new one; a null native pointer comes back as null.
					ret = Runtime.GetNSObject<UIColor>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("accentColor")));
				} else {
					ret = Runtime.GetNSObject<UIColor>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("accentColor")));
				}
				return ret;
			}
			[Export ("setAccentColor:", ArgumentSemantic.Strong)]
			set {
				// A null value throws ArgumentNullException before any message is sent, so this
				// binding cannot clear the accent color by assigning null.
				var value__handle__ = value.GetNonNullHandle (nameof (value));
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setAccentColor:"), value__handle__);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setAccentColor:"), value__handle__);
				}
			}
		}
		/// <summary>
		/// Assign semantics: the bar style is a plain integer on the native side, so nothing is
		/// retained.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual UIBarStyle BarStyle {
			[Export ("barStyle", ArgumentSemantic.Assign)]
			get {
				UIBarStyle ret;
				if (IsDirectBinding) {
					// The pointer-sized integer is cast straight to the enum with no range check;
					// native 1 arrives as UIBarStyle.Black, and a value outside the enum arrives
					// as an undefined UIBarStyle number.
					ret = (UIBarStyle) global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("barStyle"));
				} else {
					ret = (UIBarStyle) global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("barStyle"));
				}
				return ret;
			}
			[Export ("setBarStyle:", ArgumentSemantic.Assign)]
			set {
				if (IsDirectBinding) {
					// The enum is widened to nint to match the pointer-sized integer parameter;
					// UIBarStyle.Black is sent as 1.
					global::ApiDefinition.Messaging.void_objc_msgSend_IntPtr (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setBarStyle:"), (nint) value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setBarStyle:"), (nint) value);
				}
			}
		}

		/// <summary>
		/// Static and readonly, so the class is looked up by name once for the type and the same
		/// pointer serves ClassHandle and DefaultTheme.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("STPTheme");

		/// <summary>
		/// Static, so the message goes to the class pointer itself and there is no IsDirectBinding
		/// branch; each read asks native code again rather than caching a wrapper here.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static STPTheme DefaultTheme {
			[Export ("defaultTheme")]
			get {
				STPTheme ret = Runtime.GetNSObject<STPTheme> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (class_ptr, global::ObjCRuntime.Selector.GetHandle ("defaultTheme")));
				return ret;
			}
		}
		
		/// <summary>
		/// Same dispatch and null rule as AccentColor: reads may return null, writes reject null
		/// and the native side retains the font.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual UIFont EmphasisFont {
			[Export ("emphasisFont", ArgumentSemantic.Strong)]
			get {
				UIFont ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<UIFont>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("emphasisFont")));
				} else {
					ret = Runtime.GetNSObject<UIFont>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("emphasisFont")));
				}
				return ret;
			}
			[Export ("setEmphasisFont:", ArgumentSemantic.Strong)]
			set {
				var value__handle__ = value.GetNonNullHandle (nameof (value));
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setEmphasisFont:"), value__handle__);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setEmphasisFont:"), value__handle__);
				}
			}
		}
		
		/// <summary>
		/// Writes reject null with ArgumentNullException, so the error color can be replaced but
		/// not cleared from here.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual UIColor ErrorColor {
			[Export ("errorColor", ArgumentSemantic.Strong)]
			get {
				UIColor ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<UIColor>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("errorColor")));
				} else {
					ret = Runtime.GetNSObject<UIColor>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("errorColor")));
				}
				return ret;
			}
			[Export ("setErrorColor:", ArgumentSemantic.Strong)]
			set {
				var value__handle__ = value.GetNonNullHandle (nameof (value));
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setErrorColor:"), value__handle__);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setErrorColor:"), value__handle__);
				}
			}
		}
		
		/// <summary>
		/// Follows the same pattern as EmphasisFont; the setter passes the font's native handle and
		/// the native property retains it.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual UIFont Font {
			[Export ("font", ArgumentSemantic.Strong)]
			get {
				UIFont ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<UIFont>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("font")));
				} else {
					ret = Runtime.GetNSObject<UIFont>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("font")));
				}
				return ret;
			}
			[Export ("setFont:", ArgumentSemantic.Strong)]
			set {
				var value__handle__ = value.GetNonNullHandle (nameof (value));
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setFont:"), value__handle__);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setFont:"), value__handle__);
				}
			}
		}
		
		/// <summary>
		/// Read-only here: only the getter is exported, so any change to this font has to come
		/// through the native object itself.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual UIFont LargeFont {
			[Export ("largeFont")]
			get {
				UIFont ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<UIFont>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("largeFont")));
				} else {
					ret = Runtime.GetNSObject<UIFont>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("largeFont")));
				}
				return ret;
			}
		}
		
		/// <summary>
		/// Writes reject null; reads map the native pointer back through Runtime.GetNSObject and
		/// may yield null.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual UIColor PrimaryBackgroundColor {
			[Export ("primaryBackgroundColor", ArgumentSemantic.Strong)]
			get {
				UIColor ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<UIColor>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("primaryBackgroundColor")));
				} else {
					ret = Runtime.GetNSObject<UIColor>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("primaryBackgroundColor")));
				}
				return ret;
			}
			[Export ("setPrimaryBackgroundColor:", ArgumentSemantic.Strong)]
			set {
				var value__handle__ = value.GetNonNullHandle (nameof (value));
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setPrimaryBackgroundColor:"), value__handle__);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setPrimaryBackgroundColor:"), value__handle__);
				}
			}
		}
		
		/// <summary>
		/// Same getter and setter shape as PrimaryBackgroundColor, sending the
		/// primaryForegroundColor selectors instead.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual UIColor PrimaryForegroundColor {
			[Export ("primaryForegroundColor", ArgumentSemantic.Strong)]
			get {
				UIColor ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<UIColor>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("primaryForegroundColor")));
				} else {
					ret = Runtime.GetNSObject<UIColor>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("primaryForegroundColor")));
				}
				return ret;
			}
			[Export ("setPrimaryForegroundColor:", ArgumentSemantic.Strong)]
			set {
				var value__handle__ = value.GetNonNullHandle (nameof (value));
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setPrimaryForegroundColor:"), value__handle__);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setPrimaryForegroundColor:"), value__handle__);
				}
			}
		}
		
		/// <summary>
		/// Read-only: only the getter is exported, so this color cannot be assigned from managed
		/// code.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual UIColor QuaternaryBackgroundColor {
			[Export ("quaternaryBackgroundColor")]
			get {
				UIColor ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<UIColor>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("quaternaryBackgroundColor")));
				} else {
					ret = Runtime.GetNSObject<UIColor>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("quaternaryBackgroundColor")));
				}
				return ret;
			}
		}
		
		/// <summary>
		/// Writes reject null before dispatch, and the chosen path depends on IsDirectBinding
		/// exactly as in the other color setters.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual UIColor SecondaryBackgroundColor {
			[Export ("secondaryBackgroundColor", ArgumentSemantic.Strong)]
			get {
				UIColor ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<UIColor>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("secondaryBackgroundColor")));
				} else {
					ret = Runtime.GetNSObject<UIColor>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("secondaryBackgroundColor")));
				}
				return ret;
			}
			[Export ("setSecondaryBackgroundColor:", ArgumentSemantic.Strong)]
			set {
				var value__handle__ = value.GetNonNullHandle (nameof (value));
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setSecondaryBackgroundColor:"), value__handle__);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setSecondaryBackgroundColor:"), value__handle__);
				}
			}
		}
		
		/// <summary>
		/// The setter passes the color's native handle under strong semantics, so the native theme
		/// retains it after the call returns.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual UIColor SecondaryForegroundColor {
			[Export ("secondaryForegroundColor", ArgumentSemantic.Strong)]
			get {
				UIColor ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<UIColor>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("secondaryForegroundColor")));
				} else {
					ret = Runtime.GetNSObject<UIColor>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("secondaryForegroundColor")));
				}
				return ret;
			}
			[Export ("setSecondaryForegroundColor:", ArgumentSemantic.Strong)]
			set {
				var value__handle__ = value.GetNonNullHandle (nameof (value));
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setSecondaryForegroundColor:"), value__handle__);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setSecondaryForegroundColor:"), value__handle__);
				}
			}
		}
		
		/// <summary>
		/// Read-only font: only a getter is exported, and a null native result comes back as null.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual UIFont SmallFont {
			[Export ("smallFont")]
			get {
				UIFont ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<UIFont>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("smallFont")));
				} else {
					ret = Runtime.GetNSObject<UIFont>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("smallFont")));
				}
				return ret;
			}
		}
		
		/// <summary>
		/// Read-only color with no exported setter; the value is only ever fetched from the native
		/// object.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual UIColor TertiaryBackgroundColor {
			[Export ("tertiaryBackgroundColor")]
			get {
				UIColor ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<UIColor>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("tertiaryBackgroundColor")));
				} else {
					ret = Runtime.GetNSObject<UIColor>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("tertiaryBackgroundColor")));
				}
				return ret;
			}
		}
		
		/// <summary>
		/// Read-only like TertiaryBackgroundColor: there is no setter, so the getter is the only
		/// access.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual UIColor TertiaryForegroundColor {
			[Export ("tertiaryForegroundColor")]
			get {
				UIColor ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<UIColor>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("tertiaryForegroundColor")));
				} else {
					ret = Runtime.GetNSObject<UIColor>(global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("tertiaryForegroundColor")));
				}
				return ret;
			}
		}
		
		/// <summary>
		/// A value type, so there is no null check and no retain; the bool goes through
		/// bool-specific messaging helpers both ways.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual bool TranslucentNavigationBar {
			[Export ("translucentNavigationBar")]
			get {
				if (IsDirectBinding) {
					// The getter returns straight from the helper, with no temporary, because a
					// bool result needs no wrapper lookup.
					return global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("translucentNavigationBar"));
				} else {
					return global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("translucentNavigationBar"));
				}
			}
			[Export ("setTranslucentNavigationBar:")]
			set {
				if (IsDirectBinding) {
					// The managed bool is handed to the bool-typed send helper as is, and the
					// native setter receives it as its flag.
					global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setTranslucentNavigationBar:"), value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setTranslucentNavigationBar:"), value);
				}
			}
		}
	}
}
