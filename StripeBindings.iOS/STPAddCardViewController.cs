/*
 * Binds the native STPAddCardViewController and its delegate protocol to managed code.
 * Constructors create or adopt a native instance, and every property forwards its get or set as an
 * Objective-C message. The IsDirectBinding flag, fixed at construction, chooses between direct and
 * superclass dispatch. The controller holds its delegate weakly on the native side, while a
 * private field keeps a strong managed reference alive until the native object is released. The
 * protocol is surfaced three ways: an abstract model class that apps subclass, extension methods
 * that send the optional messages to any implementer, and an internal wrapper for native objects
 * that adopt the protocol.
 */
using System;
using ObjCRuntime;
using Foundation;
using System.Runtime.InteropServices;
using CoreGraphics;
using CoreFoundation;
using UIKit;
using NFloat = global::System.Runtime.InteropServices.NFloat;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using AVFoundation;
using CoreImage;
using MobileCoreServices;
using Contacts;
using CoreMedia;
using Photos;
using CoreText;
using CoreAnimation;
using CoreLocation;
using SafariServices;
using CoreData;
using SystemConfiguration;

namespace StripeBindings.iOS {
	// @interface STPAddCardViewController : STPCoreTableViewController
	[Register ("STPAddCardViewController", true)]
	public class STPAddCardViewController : STPCoreTableViewController {
		/// <summary>
		/// The native class is looked up once, and ClassHandle returns it so the runtime knows
		/// which Objective-C class this managed type maps to.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("STPAddCardViewController");

		/// <summary>
		/// Holds a strong managed reference to the delegate last set or read. Because the native
		/// property is weak, without this field the managed delegate could be collected while the
		/// controller still points at it.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		object __mt_WeakDelegate_var;

		public override NativeHandle ClassHandle {
			get { return class_ptr; }
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		public STPAddCardViewController ()
			: base (NSObjectFlag.Empty)
		{
			// IsDirectBinding is true only when the runtime type is declared in this binding
			// assembly. A subclass from another assembly is registered as its own Objective-C
			// class, so its calls go through objc_msgSendSuper on SuperHandle to reach the native
			// implementation instead of looping back into managed overrides.
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				// InitializeHandle stores the pointer that init returns, which replaces the one
				// allocated by the base constructor.
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[DesignatedInitializer]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("initWithCoder:")]
		public STPAddCardViewController (NSCoder coder)
			: base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				// coder.Handle is read without a null check, so a null coder raises
				// NullReferenceException before any message is sent.
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			} else {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected STPAddCardViewController (NSObjectFlag t)
			: base (t)
		{
			// Used by subclasses that run their own native init. It sends no message and only
			// records the dispatch mode.
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal STPAddCardViewController (NativeHandle handle)
			: base (handle)
		{
			// Adopts an existing native object, for example when the runtime surfaces a returned
			// pointer as this managed type.
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
		}

		// -(instancetype)initWithConfiguration:(STPPaymentConfiguration *)configuration theme:(STPTheme *)theme;
		[Export ("initWithConfiguration:theme:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public STPAddCardViewController (STPPaymentConfiguration configuration, STPTheme theme)
			: base (NSObjectFlag.Empty)
		{
			// Both arguments are checked before the dispatch mode is set, so a null argument
			// throws before any native initializer runs.
			if (configuration is null)
				ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (configuration));
			var native_configuration = configuration.GetNonNullHandle (nameof (configuration));
			if (theme is null)
				ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (theme));
			var native_theme = theme.GetNonNullHandle (nameof (theme));
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				// The two native pointers are passed in the selector's argument order,
				// configuration first and theme second.
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle_NativeHandle (this.Handle, Selector.GetHandle ("initWithConfiguration:theme:"), native_configuration, native_theme), "initWithConfiguration:theme:");
			} else {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle_NativeHandle (this.SuperHandle, Selector.GetHandle ("initWithConfiguration:theme:"), native_configuration, native_theme), "initWithConfiguration:theme:");
			}
		}

		// -(UIView *)customFooterView;
		// -(void)setCustomFooterView:(UIView *)customFooterView;
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual UIView CustomFooterView {
			// The returned pointer is wrapped by GetNSObject, and the Strong semantics mean the
			// controller retains the view.
			[Export ("customFooterView", ArgumentSemantic.Strong)]
			get {
				UIView ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<UIView> (ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("customFooterView")));
				} else {
					ret = Runtime.GetNSObject<UIView> (ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("customFooterView")));
				}
				return ret;
			}
			[Export ("setCustomFooterView:", ArgumentSemantic.Strong)]
			set {
				// Unlike the constructor, this setter makes no null check on value before
				// converting it to a native pointer.
				var native_value = value.GetHandle ();
				if (IsDirectBinding) {
					ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setCustomFooterView:"), native_value);
				} else {
					ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setCustomFooterView:"), native_value);
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public STPAddCardViewControllerDelegate Delegate {
			get {
				// The `as` cast yields null when the current weak delegate is an NSObject that
				// does not derive from STPAddCardViewControllerDelegate. WeakDelegate still
				// returns such an object.
				return WeakDelegate as STPAddCardViewControllerDelegate;
			}
			set {
				NSObject rvalue = value;
				if (!(value is null) && rvalue is null)
					throw new ArgumentException ("The object passed of type " + value.GetType () + " does not derive from NSObject");
				// The typed setter only forwards to WeakDelegate, so native assignment and caching
				// happen in one place.
				WeakDelegate = rvalue;
			}
		}

		// -(NSString *)managedAccountCurrency;
		// -(void)setManagedAccountCurrency:(NSString *)managedAccountCurrency;
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string ManagedAccountCurrency {
			[Export ("managedAccountCurrency")]
			get {
				if (IsDirectBinding) {
					// CFString.FromHandle converts the returned NSString pointer into a managed
					// string.
					return CFString.FromHandle (ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("managedAccountCurrency")));
				} else {
					return CFString.FromHandle (ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("managedAccountCurrency")));
				}
			}
			[Export ("setManagedAccountCurrency:")]
			set {
				// CreateNative builds a temporary native string for the call. It is released right
				// after the message, so the controller must retain or copy it if it keeps it.
				var native_value = CFString.CreateNative (value);
				if (IsDirectBinding) {
					ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setManagedAccountCurrency:"), native_value);
				} else {
					ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setManagedAccountCurrency:"), native_value);
				}
				CFString.ReleaseNative (native_value);
			}
		}

		// -(STPUserInformation *)prefilledInformation;
		// -(void)setPrefilledInformation:(STPUserInformation *)prefilledInformation;
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPUserInformation PrefilledInformation {
			[Export ("prefilledInformation", ArgumentSemantic.Strong)]
			get {
				STPUserInformation ret;
				if (IsDirectBinding) {
					// Follows the same pattern as CustomFooterView, wrapping the returned pointer
					// as a managed STPUserInformation.
					ret = Runtime.GetNSObject<STPUserInformation> (ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("prefilledInformation")));
				} else {
					ret = Runtime.GetNSObject<STPUserInformation> (ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("prefilledInformation")));
				}
				return ret;
			}
			[Export ("setPrefilledInformation:", ArgumentSemantic.Strong)]
			set {
				// As with the footer view, no null check is made before the value is converted and
				// sent.
				var native_value = value.GetHandle ();
				if (IsDirectBinding) {
					ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setPrefilledInformation:"), native_value);
				} else {
					ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setPrefilledInformation:"), native_value);
				}
			}
		}

		// -(NSObject<STPAddCardViewControllerDelegate> *)delegate;
		// -(void)setDelegate:(NSObject<STPAddCardViewControllerDelegate> *)delegate;
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSObject WeakDelegate {
			[Export ("delegate", ArgumentSemantic.Weak)]
			get {
				NSObject ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject (ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("delegate")));
				} else {
					ret = Runtime.GetNSObject (ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("delegate")));
				}
				// MarkDirty flags this instance as carrying managed state, so the runtime keeps
				// the managed object, and with it the cached delegate, alive.
				MarkDirty ();
				// Caching on read means a delegate assigned from native code is also held strongly
				// once managed code has read it.
				__mt_WeakDelegate_var = ret;
				return ret;
			}
			[Export ("setDelegate:", ArgumentSemantic.Weak)]
			set {
				var native_value = value.GetHandle ();
				if (IsDirectBinding) {
					ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setDelegate:"), native_value);
				} else {
					ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setDelegate:"), native_value);
				}
				// The native assignment happens first, then the cache is updated, keeping the
				// managed reference in step with what the controller points at.
				MarkDirty ();
				__mt_WeakDelegate_var = value;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
			// The cached delegate is cleared only once the native handle has been released. If the
			// handle survives Dispose, the delegate stays referenced.
			if (Handle == NativeHandle.Zero) {
				__mt_WeakDelegate_var = null;
			}
		}
	}

	/// <summary>
	/// These extension methods send the optional protocol messages to any
	/// ISTPAddCardViewControllerDelegate, including wrapped native implementers, by messaging its
	/// handle directly.
	/// </summary>
	public static class STPAddCardViewControllerDelegate_Extensions {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static unsafe void AddCardViewController (this ISTPAddCardViewControllerDelegate This, STPAddCardViewController addCardViewController, STPToken token, [BlockProxy (typeof (ObjCRuntime.Trampolines.NIDSTPErrorBlock))] STPErrorBlock completion)
		{
			var native_addCardViewController = addCardViewController.GetNonNullHandle (nameof (addCardViewController));
			var native_token = token.GetNonNullHandle (nameof (token));
			if (completion is null)
				ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (completion));
			// CreateBlock wraps the managed completion in a BlockLiteral on the stack, and its
			// address is passed as the Objective-C block argument. Native code that keeps the
			// block past this call must copy it.
			var block_completion = ObjCRuntime.Trampolines.SDSTPErrorBlock.CreateBlock (completion);
			try {
				BlockLiteral* block_ptr_completion = &block_completion;
				ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("addCardViewController:didCreateToken:completion:"), native_addCardViewController, native_token, (IntPtr) block_ptr_completion);
			} finally {
				// Runs in finally so the block's reference to the managed completion is released
				// even if the message throws. The block pointer is invalid after this.
				block_completion.Dispose ();
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static unsafe void AddCardViewController (this ISTPAddCardViewControllerDelegate This, STPAddCardViewController addCardViewController, STPSource source, [BlockProxy (typeof (ObjCRuntime.Trampolines.NIDSTPErrorBlock))] STPErrorBlock completion)
		{
			var native_addCardViewController = addCardViewController.GetNonNullHandle (nameof (addCardViewController));
			// This overload matches the token overload except for the source argument and the
			// didCreateSource selector.
			var native_source = source.GetNonNullHandle (nameof (source));
			if (completion is null)
				ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (completion));
			var block_completion = ObjCRuntime.Trampolines.SDSTPErrorBlock.CreateBlock (completion);
			try {
				BlockLiteral* block_ptr_completion = &block_completion;
				ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("addCardViewController:didCreateSource:completion:"), native_addCardViewController, native_source, (IntPtr) block_ptr_completion);
			} finally {
				block_completion.Dispose ();
			}
		}
	}

	/// <summary>
	/// Represents a native object that adopts the protocol but has no managed class. The owns flag
	/// is passed to BaseWrapper unchanged.
	/// </summary>
	internal sealed class STPAddCardViewControllerDelegateWrapper : BaseWrapper, ISTPAddCardViewControllerDelegate {
		/// <summary>
		/// Conditional preservation keeps this constructor whenever the linker keeps the type,
		/// because the runtime creates wrappers itself rather than through a visible call.
		/// </summary>
		[Preserve (Conditional = true)]
		public STPAddCardViewControllerDelegateWrapper (NativeHandle handle, bool owns)
			: base (handle, owns)
		{
		}

		[Export ("addCardViewControllerDidCancel:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public void AddCardViewControllerDidCancel (STPAddCardViewController addCardViewController)
		{
			var native_addCardViewController = addCardViewController.GetNonNullHandle (nameof (addCardViewController));
			// The class is sealed, so it always messages this.Handle directly and never needs
			// superclass dispatch.
			ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("addCardViewControllerDidCancel:"), native_addCardViewController);
		}
	}

	// @protocol STPAddCardViewControllerDelegate <NSObject>
	[Protocol]
	[Register ("ApiDefinition__StripeBindings_iOS_STPAddCardViewControllerDelegate", false)]
	[Model]
	public abstract class STPAddCardViewControllerDelegate : NSObject, ISTPAddCardViewControllerDelegate {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		protected STPAddCardViewControllerDelegate ()
			: base (NSObjectFlag.Empty)
		{
			// IsDirectBinding is always false here, because the model is only usable through
			// subclasses registered as new Objective-C classes. Init therefore goes to the
			// superclass through objc_msgSendSuper.
			IsDirectBinding = false;
			InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected STPAddCardViewControllerDelegate (NSObjectFlag t)
			: base (t)
		{
			// Leaves the native init to the subclass and records superclass dispatch.
			IsDirectBinding = false;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal STPAddCardViewControllerDelegate (NativeHandle handle)
			: base (handle)
		{
			// Adopting an existing handle still uses superclass dispatch, for the same reason as
			// the other constructors.
			IsDirectBinding = false;
		}

		// @optional -(void)addCardViewController:(STPAddCardViewController *)addCardViewController didCreateToken:(STPToken *)token completion:(STPErrorBlock)completion;
		[Export ("addCardViewController:didCreateToken:completion:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void AddCardViewController (STPAddCardViewController addCardViewController, STPToken token, [BlockProxy (typeof (ObjCRuntime.Trampolines.NIDSTPErrorBlock))] STPErrorBlock completion)
		{
			// Overrides must not call base, which throws. Only methods a subclass overrides are
			// exported to Objective-C, so the controller sees this optional method only when it is
			// overridden.
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		// @optional -(void)addCardViewController:(STPAddCardViewController *)addCardViewController didCreateSource:(STPSource *)source completion:(STPErrorBlock)completion;
		[Export ("addCardViewController:didCreateSource:completion:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void AddCardViewController (STPAddCardViewController addCardViewController, STPSource source, [BlockProxy (typeof (ObjCRuntime.Trampolines.NIDSTPErrorBlock))] STPErrorBlock completion)
		{
			// Calling base from the source overload likewise throws, and it is exported only when
			// overridden.
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		// @required -(void)addCardViewControllerDidCancel:(STPAddCardViewController *)addCardViewController;
		[Export ("addCardViewControllerDidCancel:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void AddCardViewControllerDidCancel (STPAddCardViewController addCardViewController)
		{
			// This method is required by the protocol, so subclasses should always override it,
			// and calling base throws.
			throw new You_Should_Not_Call_base_In_This_Method ();
		}
	}
}
