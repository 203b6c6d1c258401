/*
 * Binds a themed navigation bar in two forms: extension methods that send the theme selectors to
 * any object implementing IUINavigationBar_Stripe_Theme, and a UINavigationBar subclass that wraps
 * a native class of the same name and exposes those selectors as virtual members. The subclass
 * routes each message either straight to its own handle or through SuperHandle to the superclass
 * implementation, depending on whether the runtime type is declared in this assembly. Its
 * appearance members wrap the native UIAppearance proxy in a nested typed class, scoped to this
 * class, a subclass, a container chain or a trait collection.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using ApiDefinition;
using CoreLocation;
using Foundation;
using ObjCRuntime;
using UIKit;

namespace StripeBindings.iOS
{
	/// <summary>
	/// Each extension sends its selector straight to This.Handle with no superclass routing, so
	/// every implementer is treated the same way.
	/// </summary>
	public static class UINavigationBar_Stripe_Theme_Extensions
	{
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static void Stp_setTheme (this IUINavigationBar_Stripe_Theme This, STPTheme theme)
		{
			// A null theme throws ArgumentNullException before the message is sent.
			var __theme = theme.GetNonNullHandle (nameof (theme));
			Messaging.void_objc_msgSend_NativeHandle (This.Handle, Selector.GetHandle ("stp_setTheme:"), __theme);
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static STPTheme GetStp_theme (this IUINavigationBar_Stripe_Theme This)
		{
			// The ! performs no check at run time; a zero handle from the native getter still
			// comes back as null.
			return Runtime.GetNSObject<STPTheme> (Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("stp_theme")))!;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static void SetStp_theme (this IUINavigationBar_Stripe_Theme This, STPTheme value)
		{
			// GetHandle, unlike GetNonNullHandle in Stp_setTheme, accepts null and passes it as a
			// zero handle, so this setter does not throw on null.
			var __value = value.GetHandle ();
			Messaging.void_objc_msgSend_NativeHandle (This.Handle, Selector.GetHandle ("setStp_theme:"), __value);
		}
	}

	/// <summary>
	/// Wraps a native object that conforms to the interface but has no managed class of its own, so
	/// the extension methods can be called on it; the conditional Preserve keeps this constructor
	/// from being removed by the linker whenever the type itself is kept.
	/// </summary>
	internal sealed class UINavigationBar_Stripe_ThemeWrapper : BaseWrapper, IUINavigationBar_Stripe_Theme {
		[Preserve (Conditional = true)]
		public UINavigationBar_Stripe_ThemeWrapper (NativeHandle handle, bool owns) : base (handle, owns)
		{
		}
	}

	/// <summary>
	/// Registered as a wrapper of the existing native class UINavigationBar_Stripe_Theme, so no new
	/// Objective-C class is created for it.
	/// </summary>
	[Protocol]
	[Register("UINavigationBar_Stripe_Theme", true)]
	public class UINavigationBar_Stripe_Theme : UINavigationBar, IUINavigationBar_Stripe_Theme
	{
		/// <summary>
		/// Typed proxy returned by the appearance members below; it reuses the UINavigationBar
		/// appearance proxy and only wraps the handle it is given.
		/// </summary>
		public class UINavigationBar_Stripe_ThemeAppearance : UIKit.UINavigationBar.UINavigationBarAppearance {

			protected internal UINavigationBar_Stripe_ThemeAppearance (IntPtr handle)
				: base (handle)
			{
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("UINavigationBar_Stripe_Theme");

		public override NativeHandle ClassHandle => class_ptr;

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		public UINavigationBar_Stripe_Theme () : base (NSObjectFlag.Empty)
		{
			// Same routing as in the other bindings: init is sent directly for a type declared in
			// this assembly and to the superclass implementation for a type declared anywhere
			// else.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[DesignatedInitializer]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("initWithCoder:")]
		public UINavigationBar_Stripe_Theme (NSCoder coder) : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (Messaging.IntPtr_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected UINavigationBar_Stripe_Theme (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected internal UINavigationBar_Stripe_Theme (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[Export ("stp_setTheme:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void Stp_setTheme (STPTheme theme)
		{
			// Null is rejected before the IsDirectBinding choice, so both routes receive a valid
			// handle.
			var __theme = theme.GetNonNullHandle (nameof (theme));
			if (IsDirectBinding) {
				Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("stp_setTheme:"), __theme);
			} else {
				Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("stp_setTheme:"), __theme);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPTheme Stp_theme {
			[Export ("stp_theme", ArgumentSemantic.Retain)]
			get {
				STPTheme ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<STPTheme> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("stp_theme")));
				} else {
					ret = Runtime.GetNSObject<STPTheme> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("stp_theme")));
				}
				return ret!;
			}
			[Export ("setStp_theme:", ArgumentSemantic.Retain)]
			set {
				var __value = value.GetHandle ();
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setStp_theme:"), __value);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setStp_theme:"), __value);
				}
			}
		}
		/// <summary>
		/// Each read asks the native class for its appearance proxy and wraps it in a new managed
		/// object; the result is not cached.
		/// </summary>
		public new static UINavigationBar_Stripe_Theme.UINavigationBar_Stripe_ThemeAppearance Appearance {
			get {
				return new UINavigationBar_Stripe_Theme.UINavigationBar_Stripe_ThemeAppearance (Messaging.IntPtr_objc_msgSend (class_ptr, Selector.GetHandle ("appearance")));
			}
		}


		/// <summary>
		/// Uses the native class registered for T, so the proxy covers that subclass and its
		/// descendants, not every UINavigationBar_Stripe_Theme.
		/// </summary>
		public static new UINavigationBar_Stripe_Theme.UINavigationBar_Stripe_ThemeAppearance GetAppearance<T> () where T: UINavigationBar_Stripe_Theme {
			return new UINavigationBar_Stripe_Theme.UINavigationBar_Stripe_ThemeAppearance (Messaging.IntPtr_objc_msgSend (Class.GetHandle (typeof (T)), Selector.GetHandle ("appearance")));
		}


		/// <summary>
		/// containers limits the proxy to bars placed inside that chain of container types, as
		/// UIAppearance.GetAppearance resolves them.
		/// </summary>
		public new static UINavigationBar_Stripe_Theme.UINavigationBar_Stripe_ThemeAppearance AppearanceWhenContainedIn (params Type [] containers)
		{
			return new UINavigationBar_Stripe_Theme.UINavigationBar_Stripe_ThemeAppearance (UIAppearance.GetAppearance (class_ptr, containers));
		}

		/// <summary>
		/// Scopes the proxy to a trait collection; the next overload narrows it further by
		/// containers as well.
		/// </summary>
		public new static UINavigationBar_Stripe_Theme.UINavigationBar_Stripe_ThemeAppearance GetAppearance (UITraitCollection traits)
		{
			return new UINavigationBar_Stripe_Theme.UINavigationBar_Stripe_ThemeAppearance (UIAppearance.GetAppearance (class_ptr, traits));
		}

		public new static UINavigationBar_Stripe_Theme.UINavigationBar_Stripe_ThemeAppearance GetAppearance (UITraitCollection traits, params Type [] containers)
		{
			return new UINavigationBar_Stripe_Theme.UINavigationBar_Stripe_ThemeAppearance (UIAppearance.GetAppearance (class_ptr, traits, containers));
		}

		/// <summary>
		/// Combines the per-subclass class handle for T with trait scoping; the overload after it
		/// also adds a container chain.
		/// </summary>
		public new static UINavigationBar_Stripe_Theme.UINavigationBar_Stripe_ThemeAppearance GetAppearance<T> (UITraitCollection traits) where T: UINavigationBar_Stripe_Theme {
			return new UINavigationBar_Stripe_Theme.UINavigationBar_Stripe_ThemeAppearance (UIAppearance.GetAppearance (Class.GetHandle (typeof (T)), traits));
		}

		public new static UINavigationBar_Stripe_Theme.UINavigationBar_Stripe_ThemeAppearance GetAppearance<T> (UITraitCollection traits, params Type [] containers) where T: UINavigationBar_Stripe_Theme {
			return new UINavigationBar_Stripe_Theme.UINavigationBar_Stripe_ThemeAppearance (UIAppearance.GetAppearance (Class.GetHandle (typeof (T)), traits, containers));
		}
	}
}
