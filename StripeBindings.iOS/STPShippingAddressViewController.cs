/*
 * Wraps a native shipping-address table view controller. Every constructor sets IsDirectBinding,
 * and all but the NSObjectFlag and handle constructors send one native init selector.
 * DismissWithCompletion turns a managed callback into a block for the duration of one message.
 * Delegate and WeakDelegate store the delegate natively as a weak property while also keeping it
 * in a managed field, so the delegate object stays referenced from this wrapper. The internal
 * wrapper class does the reverse: it implements the delegate protocol by forwarding each call as a
 * message to a native object's handle.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using CoreFoundation;
using Foundation;
using ObjCRuntime;
using PassKit;
using Stripe;
using UIKit;

namespace StripeBindings.iOS
{
	// @interface STPShippingAddressViewController : STPCoreTableViewController <STPAddressViewModelDelegate>
	[Register ("STPShippingAddressViewController", true)]
	public partial class STPShippingAddressViewController : STPCoreTableViewController
	{
		/// <summary>
		/// Native class handle, looked up once and returned by ClassHandle.
		/// </summary>
		static readonly NativeHandle class_ptr = Class.GetHandle ("STPShippingAddressViewController");

		/// <summary>
		/// Holds the delegate last read or written. This keeps the managed delegate reachable while
		/// the native side holds it only weakly. Dispose drops it once the native handle is gone.
		/// </summary>
		object __mt_WeakDelegate_var;

		public override NativeHandle ClassHandle {
			get { return class_ptr; }
		}

		// -(instancetype)init;
		[Export ("init")]
		public STPShippingAddressViewController () : base (NSObjectFlag.Empty)
		{
			// False for subclasses declared in other assemblies. Those send init to SuperHandle so
			// the native initializer runs rather than an exported override.
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
			var selector = Selector.GetHandle ("init");
			var handle = IsDirectBinding
				? ApiDefinition.Messaging.IntPtr_objc_msgSend (Handle, selector)
				: ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (SuperHandle, selector);
			// Adopts the handle returned by init. The base constructor with NSObjectFlag.Empty
			// sent no initializer of its own.
			InitializeHandle ((NativeHandle) handle, "init");
		}

		// -(instancetype)initWithCoder:(NSCoder *)coder __attribute__((objc_designated_initializer));
		[DesignatedInitializer]
		[Export ("initWithCoder:")]
		public STPShippingAddressViewController (NSCoder coder) : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
			var selector = Selector.GetHandle ("initWithCoder:");
			var handle = IsDirectBinding
				? ApiDefinition.Messaging.IntPtr_objc_msgSend_IntPtr (Handle, selector, coder.Handle)
				: ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_IntPtr (SuperHandle, selector, coder.Handle);
			InitializeHandle ((NativeHandle) handle, "initWithCoder:");
		}

		/// <summary>
		/// For subclasses that run their own native initializer instead of one of the selectors
		/// above.
		/// </summary>
		protected STPShippingAddressViewController (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Used when wrapping a native controller that already exists.
		/// </summary>
		protected internal STPShippingAddressViewController (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
		}

		// -(instancetype)initWithPaymentContext:(STPPaymentContext *)paymentContext;
		[Export ("initWithPaymentContext:")]
		public STPShippingAddressViewController (STPPaymentContext paymentContext) : base (NSObjectFlag.Empty)
		{
			// A null payment context throws ArgumentNullException before any message is sent.
			var contextHandle = paymentContext.GetNonNullHandle (nameof (paymentContext));
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
			var selector = Selector.GetHandle ("initWithPaymentContext:");
			var handle = IsDirectBinding
				? ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle (Handle, selector, contextHandle)
				: ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle (SuperHandle, selector, contextHandle);
			InitializeHandle ((NativeHandle) handle, "initWithPaymentContext:");
		}

		// -(instancetype)initWithConfiguration:(STPPaymentConfiguration *)configuration theme:(STPTheme *)theme currency:(NSString *)currency shippingAddress:(STPAddress * _Nullable)shippingAddress selectedShippingMethod:(PKShippingMethod * _Nullable)selectedShippingMethod prefilledInformation:(STPUserInformation * _Nullable)prefilledInformation;
		[Export ("initWithConfiguration:theme:currency:shippingAddress:selectedShippingMethod:prefilledInformation:")]
		public STPShippingAddressViewController (STPPaymentConfiguration configuration, STPTheme theme, string currency, STPAddress shippingAddress, PKShippingMethod selectedShippingMethod, STPUserInformation prefilledInformation) : base (NSObjectFlag.Empty)
		{
			// Configuration and theme are required and throw ArgumentNullException when null.
			// Shipping address, selected method and prefilled information may be null and go to
			// native code as zero handles.
			var configurationHandle = configuration.GetNonNullHandle (nameof (configuration));
			var themeHandle = theme.GetNonNullHandle (nameof (theme));
			var addressHandle = shippingAddress.GetHandle ();
			var methodHandle = selectedShippingMethod.GetHandle ();
			var informationHandle = prefilledInformation.GetHandle ();
			// Currency is converted to a native string before the send and released at the end of
			// the constructor.
			var nscurrency = CFString.CreateNative (currency);
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
			// The same name serves for the selector and for InitializeHandle's reporting, so the
			// two cannot drift apart.
			const string selectorName = "initWithConfiguration:theme:currency:shippingAddress:selectedShippingMethod:prefilledInformation:";
			var selector = Selector.GetHandle (selectorName);
			var handle = IsDirectBinding
				? ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle (Handle, selector, configurationHandle, themeHandle, nscurrency, addressHandle, methodHandle, informationHandle)
				: ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle (SuperHandle, selector, configurationHandle, themeHandle, nscurrency, addressHandle, methodHandle, informationHandle);
			InitializeHandle ((NativeHandle) handle, selectorName);
			// Released only after init has returned, so the native string is valid throughout the
			// call. This balances CreateNative.
			CFString.ReleaseNative (nscurrency);
		}

		// -(void)dismissWithCompletion:(void (^ _Nullable)(void))completion;
		[Export ("dismissWithCompletion:")]
		public virtual unsafe void DismissWithCompletion ([BlockProxy (typeof (ObjCRuntime.Trampolines.NIDSTPVoidBlock))] STPVoidBlock completion)
		{
			// Builds a block literal on the stack around the managed delegate. A null completion
			// yields a block that is not used.
			var block_completion = ObjCRuntime.Trampolines.SDSTPVoidBlock.CreateNullableBlock (completion);
			try {
				// A null completion is passed as a null block pointer, so the native method
				// receives nil rather than an empty block.
				var arg0 = completion == null ? (BlockLiteral*) null : &block_completion;
				if (IsDirectBinding) {
					ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (Handle, Selector.GetHandle ("dismissWithCompletion:"), (NativeHandle) (IntPtr) arg0);
				} else {
					ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (SuperHandle, Selector.GetHandle ("dismissWithCompletion:"), (NativeHandle) (IntPtr) arg0);
				}
			} finally {
				// Runs even if the send throws, releasing the block literal's hold on the managed
				// delegate.
				block_completion.Dispose ();
			}

		}

		// @property (nonatomic, weak) id<STPShippingAddressViewControllerDelegate> delegate;
		public STPShippingAddressViewControllerDelegate Delegate {
			// The cast yields null when the stored weak delegate is not of this type, for example
			// one set through WeakDelegate.
			get { return WeakDelegate as STPShippingAddressViewControllerDelegate; }
			set {
				// Null clears the delegate. A non-null value that is not an NSObject throws
				// ArgumentException, because only an NSObject has a handle to hand to native code.
				var type = value == null? null : value.GetType ();
				var nsobj = value == null? null : value as NSObject;
				if (value != null && nsobj == null)
					throw new ArgumentException ("The object passed of type " + type.ToString () + " does not derive from NSObject");
				WeakDelegate = nsobj;
			}
		}

		// @property (nonatomic, weak) id<STPShippingAddressViewControllerDelegate> _Nullable delegate;
		public virtual NSObject WeakDelegate {
			[Export ("delegate", ArgumentSemantic.Weak)]
			get {
				var selector = Selector.GetHandle ("delegate");
				var handle = IsDirectBinding
					? ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, selector)
					: ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, selector);
				// A zero handle gives null. Otherwise the existing or a new managed wrapper is
				// returned.
				var ret = Runtime.GetNSObject (handle);
				// Called after both reading and writing. The managed field now holds the delegate,
				// and MarkDirty records that this wrapper carries managed state.
				MarkDirty ();
				__mt_WeakDelegate_var = ret;
				return ret;
			}
			[Export ("setDelegate:", ArgumentSemantic.Weak)]
			set {
				var selector = Selector.GetHandle ("setDelegate:");
				// GetHandle gives a zero handle for null, which clears the native delegate.
				if (IsDirectBinding)
					ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (Handle, selector, value.GetHandle ());
				else
					ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (SuperHandle, selector, value.GetHandle ());
				MarkDirty ();
				__mt_WeakDelegate_var = value;
			}
		}

		/// <summary>
		/// Base disposal runs first. The cached delegate is dropped only if that left the handle
		/// zero, so a wrapper still bound to a native object keeps its delegate referenced.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
			if (Handle == NativeHandle.Zero)
				__mt_WeakDelegate_var = null;
		}
	}

	/// <summary>
	/// Forwards protocol calls to a native object by handle. It always uses plain objc_msgSend,
	/// because the target is the native implementation itself and not a managed subclass.
	/// </summary>
	internal sealed class STPShippingAddressViewControllerDelegateWrapper : BaseWrapper, ISTPShippingAddressViewControllerDelegate
	{
		/// <summary>
		/// Conditional preservation keeps this constructor from being linked away whenever the
		/// wrapper type itself is kept. The runtime needs it to wrap native delegates.
		/// </summary>
		[Preserve (Conditional = true)]
		public STPShippingAddressViewControllerDelegateWrapper (NativeHandle handle, bool owns) : base (handle, owns)
		{
		}

		// @required -(void)shippingAddressViewControllerDidCancel:(STPShippingAddressViewController *)addressViewController;
		[Export ("shippingAddressViewControllerDidCancel:")]
		public void ShippingAddressViewControllerDidCancel (STPShippingAddressViewController addressViewController)
		{
			// A null controller throws ArgumentNullException before the message is sent.
			var controllerHandle = addressViewController.GetNonNullHandle (nameof (addressViewController));
			ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (Handle, Selector.GetHandle ("shippingAddressViewControllerDidCancel:"), controllerHandle);
		}

		// @required -(void)shippingAddressViewController:(STPShippingAddressViewController *)addressViewController didEnterAddress:(STPAddress *)address completion:(STPShippingMethodsCompletionBlock)completion;
		[Export ("shippingAddressViewController:didEnterAddress:completion:")]
		public unsafe void ShippingAddressViewController (STPShippingAddressViewController addressViewController, STPAddress address, [BlockProxy (typeof (ObjCRuntime.Trampolines.NIDSTPShippingMethodsCompletionBlock))] STPShippingMethodsCompletionBlock completion)
		{
			// Controller, address and completion are all required. Each null check runs before the
			// block is created, so a failure leaves nothing to dispose.
			var controllerHandle = addressViewController.GetNonNullHandle (nameof (addressViewController));
			var addressHandle = address.GetNonNullHandle (nameof (address));
			if (completion == null)
				throw new ArgumentNullException (nameof (completion));
			// CreateBlock, not CreateNullableBlock, because completion has been checked to be
			// non-null.
			var block_completion = ObjCRuntime.Trampolines.SDSTPShippingMethodsCompletionBlock.CreateBlock (completion);
			try {
				var blockPointer = &block_completion;
				ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (Handle, Selector.GetHandle ("shippingAddressViewController:didEnterAddress:completion:"), controllerHandle, addressHandle, (NativeHandle) (IntPtr) blockPointer);
			} finally {
				// Releases the stack block's hold on the managed callback once the send returns or
				// throws.
				block_completion.Dispose ();
			}
		}

		// @required -(void)shippingAddressViewController:(STPShippingAddressViewController *)addressViewController didFinishWithAddress:(STPAddress *)address shippingMethod:(PKShippingMethod *)method;
		[Export ("shippingAddressViewController:didFinishWithAddress:shippingMethod:")]
		public void ShippingAddressViewController (STPShippingAddressViewController addressViewController, STPAddress address, PKShippingMethod method)
		{
			var controllerHandle = addressViewController.GetNonNullHandle (nameof (addressViewController));
			var addressHandle = address.GetNonNullHandle (nameof (address));
			// Only the shipping method may be null and is sent as a zero handle. Controller and
			// address throw ArgumentNullException when null.
			var methodHandle = method.GetHandle ();
			ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (Handle, Selector.GetHandle ("shippingAddressViewController:didFinishWithAddress:shippingMethod:"), controllerHandle, addressHandle, methodHandle);
		}
	}
}
