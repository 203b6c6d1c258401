/*
 * Wraps three native classes (a view controller, a customer record and a customer context) as
 * managed NSObject subclasses that forward every call to the native object by sending Objective-C
 * messages through the ApiDefinition.Messaging entry points. Each constructor and member first
 * chooses a dispatch path from IsDirectBinding: a plain send to Handle when the object's type is
 * declared in this binding assembly, or a send to SuperHandle when a subclass from another
 * assembly is in use. Before each send, managed arguments become native handles, strings, arrays
 * or block literals, and temporaries are released after it. Native results are mapped back through
 * Runtime.GetNSObject or the CFString and CFArray helpers.
 */
using ObjCRuntime;

namespace StripeBindings.iOS {
	/// <summary>
	/// The true argument marks this as a wrapper of an existing native class of that name rather
	/// than a new class to be registered with the Objective-C runtime.
	/// </summary>
	[Foundation.RegisterAttribute("STPCoreViewController", true)]
	public unsafe class STPCoreViewController : UIKit.UIViewController {
		/// <summary>
		/// Native class handle, looked up by name once when the type is initialized and shared by
		/// every instance.
		/// </summary>
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly ObjCRuntime.NativeHandle class_ptr = ObjCRuntime.Class.GetHandle ("STPCoreViewController");

		/// <summary>
		/// Gives the runtime the native class of this type without a per-call lookup.
		/// </summary>
		public override ObjCRuntime.NativeHandle ClassHandle { get {return class_ptr;}}

		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable), System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Advanced)]
		[Foundation.Export ("init")]
		public STPCoreViewController () : base (Foundation.NSObjectFlag.Empty)
		{
			// True only when the object's runtime type is declared in the binding assembly itself.
			// A subclass defined in another assembly makes it false, so its sends go to
			// SuperHandle and reach the native class's own implementation instead of dispatching
			// back into the subclass's overrides.
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				// The base call with NSObjectFlag.Empty created no native object, so init is sent
				// here and InitializeHandle adopts the returned pointer as this wrapper's Handle;
				// the selector name is passed so a failed initialization can be reported against
				// it.
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSend (Handle, ObjCRuntime.Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (SuperHandle, ObjCRuntime.Selector.GetHandle ("init")), "init");
			}
		}

		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable), ObjCRuntime.DesignatedInitializer, System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Advanced)]
		[Foundation.Export ("initWithCoder:")]
		public STPCoreViewController (Foundation.NSCoder coder) : base (Foundation.NSObjectFlag.Empty)
		{
			// Same two-path pattern as init. coder.Handle is read with no null check, so the coder
			// must be non-null.
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSend_IntPtr (Handle, ObjCRuntime.Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			} else {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_IntPtr (SuperHandle, ObjCRuntime.Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			}
		}
		/// <summary>
		/// For subclasses that create or attach the native object themselves: it only records the
		/// dispatch mode and sends no initializer.
		/// </summary>
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable), System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Advanced)]
		protected STPCoreViewController (Foundation.NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Wraps a native object that already exists, such as one returned by a message send and
		/// surfaced through Runtime.GetNSObject; no initializer is sent.
		/// </summary>
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable), System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Advanced)]
		protected internal STPCoreViewController (ObjCRuntime.NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
		}

		[Foundation.Export ("initWithTheme:")]
		[ObjCRuntime.DesignatedInitializer]
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		public STPCoreViewController (STPTheme theme) : base (Foundation.NSObjectFlag.Empty)
		{
			// Checking before taking the handle makes a missing theme fail on the managed side
			// with ArgumentNullException instead of reaching the native initializer.
			if (theme is null)
				throw new System.ArgumentNullException (nameof (theme));
			var theme__handle__ = theme.GetNonNullHandle (nameof (theme));
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle (Handle, ObjCRuntime.Selector.GetHandle ("initWithTheme:"), theme__handle__), "initWithTheme:");
			} else {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle (SuperHandle, ObjCRuntime.Selector.GetHandle ("initWithTheme:"), theme__handle__), "initWithTheme:");
			}
		}

		[Foundation.Export ("initWithNibName:bundle:")]
		[ObjCRuntime.DesignatedInitializer]
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		public STPCoreViewController (string nibNameOrNil, Foundation.NSBundle nibBundleOrNil) : base (Foundation.NSObjectFlag.Empty)
		{
			// The nib name is turned into a newly created native string that this constructor
			// owns; it must stay alive until the initializer send has returned.
			var nibNameOrNil__handle__ = CoreFoundation.CFString.CreateNative (nibNameOrNil);
			// No argument check is made for the bundle, unlike the theme in the initWithTheme:
			// constructor, and GetHandle is used rather than GetNonNullHandle.
			var nibBundleOrNil__handle__ = nibBundleOrNil.GetHandle ();
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle_NativeHandle (Handle, ObjCRuntime.Selector.GetHandle ("initWithNibName:bundle:"), nibNameOrNil__handle__, nibBundleOrNil__handle__), "initWithNibName:bundle:");
			} else {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle_NativeHandle (SuperHandle, ObjCRuntime.Selector.GetHandle ("initWithNibName:bundle:"), nibNameOrNil__handle__, nibBundleOrNil__handle__), "initWithNibName:bundle:");
			}
			// Pairs with CreateNative above; it runs only after both dispatch branches have
			// finished with the string.
			CoreFoundation.CFString.ReleaseNative (nibNameOrNil__handle__);
		}

		}

	/// <summary>
	/// Implements ISTPAPIResponseDecodable, so an instance can be passed where that interface is
	/// expected, and binds decodedObjectFromAPIResponse: below.
	/// </summary>
	[Foundation.RegisterAttribute("STPCustomer", true)]
	public unsafe class STPCustomer : Foundation.NSObject, ISTPAPIResponseDecodable {
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly ObjCRuntime.NativeHandle class_ptr = ObjCRuntime.Class.GetHandle ("STPCustomer");

		public override ObjCRuntime.NativeHandle ClassHandle { get {return class_ptr;}}

		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable), System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Advanced)]
		[Foundation.Export ("init")]
		public STPCustomer () : base (Foundation.NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSend (Handle, ObjCRuntime.Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (SuperHandle, ObjCRuntime.Selector.GetHandle ("init")), "init");
			}
		}
		/// <summary>
		/// Lets subclasses skip the init send; only the dispatch mode is recorded.
		/// </summary>
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable), System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Advanced)]
		protected STPCustomer (Foundation.NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Wraps an existing native customer, the path used when a send returns one.
		/// </summary>
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable), System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Advanced)]
		protected internal STPCustomer (ObjCRuntime.NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Sends customerWithStripeID:defaultSource:sources: to this instance, not to the class,
		/// and wraps the returned native object as an STPCustomer.
		/// </summary>
		[Foundation.Export ("customerWithStripeID:defaultSource:sources:")]
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual STPCustomer CustomerWithStripeID (string stripeID, STPSourceProtocol defaultSource, STPSourceProtocol[] sources)
		{
			// stripeID and sources are required; defaultSource is not checked and passes through
			// GetHandle.
			if (stripeID is null)
				throw new System.ArgumentNullException (nameof (stripeID));
			var defaultSource__handle__ = defaultSource.GetHandle ();
			if (sources is null)
				throw new System.ArgumentNullException (nameof (sources));
			// Both native temporaries are created only after every argument check, so a rejected
			// call throws before anything needs releasing.
			var stripeID__handle__ = CoreFoundation.CFString.CreateNative (stripeID);
			// A two-element sources array, for example, becomes a native array holding those two
			// elements' native objects.
			var nsa_sources = Foundation.NSArray.FromNSObjects (sources);
			STPCustomer retval;
			if (IsDirectBinding) {
				// The ! only silences nullable analysis; the value is whatever GetNSObject makes
				// of the returned handle.
				retval = Runtime.GetNSObject<STPCustomer> (ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (Handle, ObjCRuntime.Selector.GetHandle ("customerWithStripeID:defaultSource:sources:"), stripeID__handle__, defaultSource__handle__, nsa_sources.Handle))!;
			} else {
				retval = Runtime.GetNSObject<STPCustomer> (ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle (SuperHandle, ObjCRuntime.Selector.GetHandle ("customerWithStripeID:defaultSource:sources:"), stripeID__handle__, defaultSource__handle__, nsa_sources.Handle))!;
			}
			// Both temporaries are released only after the send has returned, in either dispatch
			// branch.
			CoreFoundation.CFString.ReleaseNative (stripeID__handle__);
			nsa_sources.Dispose ();
			return retval;
		}

		/// <summary>
		/// Passes the dictionary's handle with no null check and maps the result to the
		/// STPAPIResponseDecodable wrapper type.
		/// </summary>
		[Foundation.Export ("decodedObjectFromAPIResponse:")]
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual STPAPIResponseDecodable DecodedObjectFromAPIResponse (Foundation.NSDictionary response)
		{
			var response__handle__ = response.GetHandle ();
			if (IsDirectBinding) {
				return Runtime.GetNSObject<STPAPIResponseDecodable> (ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (Handle, ObjCRuntime.Selector.GetHandle ("decodedObjectFromAPIResponse:"), response__handle__))!;
			} else {
				return Runtime.GetNSObject<STPAPIResponseDecodable> (ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (SuperHandle, ObjCRuntime.Selector.GetHandle ("decodedObjectFromAPIResponse:"), response__handle__))!;
			}
		}

		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual Foundation.NSDictionary AllResponseFields {
			[Foundation.Export ("allResponseFields", ObjCRuntime.ArgumentSemantic.Strong)]
			get
			{
				// Every read sends the selector again; nothing is cached on the managed side, so
				// later native changes are seen.
				Foundation.NSDictionary retval;
				if (IsDirectBinding) {
					retval = Runtime.GetNSObject<Foundation.NSDictionary> (ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, ObjCRuntime.Selector.GetHandle ("allResponseFields")));
				} else {
					retval = Runtime.GetNSObject<Foundation.NSDictionary> (ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, ObjCRuntime.Selector.GetHandle ("allResponseFields")));
				}
				return retval;
			}
		}

		/// <summary>
		/// Read-only on the managed side: only the defaultSource getter selector is bound.
		/// </summary>
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual STPSourceProtocol DefaultSource {
			[Foundation.Export ("defaultSource")]
			get
			{
				STPSourceProtocol retval;
				if (IsDirectBinding) {
					retval = Runtime.GetNSObject<STPSourceProtocol> (ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, ObjCRuntime.Selector.GetHandle ("defaultSource")));
				} else {
					retval = Runtime.GetNSObject<STPSourceProtocol> (ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, ObjCRuntime.Selector.GetHandle ("defaultSource")));
				}
				return retval;
			}
		}

		/// <summary>
		/// Read-only; each read re-fetches the native shipping address and wraps it as STPAddress.
		/// </summary>
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual STPAddress ShippingAddress {
			[Foundation.Export ("shippingAddress")]
			get
			{
				STPAddress retval;
				if (IsDirectBinding) {
					retval = Runtime.GetNSObject<STPAddress> (ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, ObjCRuntime.Selector.GetHandle ("shippingAddress")));
				} else {
					retval = Runtime.GetNSObject<STPAddress> (ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, ObjCRuntime.Selector.GetHandle ("shippingAddress")));
				}
				return retval;
			}
		}

		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual STPSourceProtocol[] Sources {
			[Foundation.Export ("sources")]
			get
			{
				STPSourceProtocol[] retval;
				if (IsDirectBinding) {
					// CFArray.ArrayFromHandle builds a new managed array from the returned native
					// array on every read.
					retval = CoreFoundation.CFArray.ArrayFromHandle<STPSourceProtocol> (ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, ObjCRuntime.Selector.GetHandle ("sources")));
				} else {
					retval = CoreFoundation.CFArray.ArrayFromHandle<STPSourceProtocol> (ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, ObjCRuntime.Selector.GetHandle ("sources")));
				}
				return retval;
			}
		}

		/// <summary>
		/// Read-only; the native string returned by stripeID is converted to a managed string on
		/// each read.
		/// </summary>
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual string StripeID {
			[Foundation.Export ("stripeID")]
			get
			{
				if (IsDirectBinding) {
					// CFString.FromHandle turns the returned native string handle into a managed
					// string.
					return CoreFoundation.CFString.FromHandle (ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, ObjCRuntime.Selector.GetHandle ("stripeID")))!;
				} else {
					return CoreFoundation.CFString.FromHandle (ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, ObjCRuntime.Selector.GetHandle ("stripeID")))!;
				}
			}
		}
	}


	/// <summary>
	/// Implements ISTPBackendAPIAdapter; its customer operations report back through completion
	/// blocks passed to the native object.
	/// </summary>
	[Foundation.RegisterAttribute("STPCustomerContext", true)]
	public unsafe class STPCustomerContext : Foundation.NSObject, ISTPBackendAPIAdapter {
		/// <summary>
		/// Native class handle for STPCustomerContext, fetched once and shared.
		/// </summary>
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly ObjCRuntime.NativeHandle class_ptr = ObjCRuntime.Class.GetHandle ("STPCustomerContext");

		public override ObjCRuntime.NativeHandle ClassHandle { get {return class_ptr;}}

		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable), System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Advanced)]
		[Foundation.Export ("init")]
		public STPCustomerContext () : base (Foundation.NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSend (Handle, ObjCRuntime.Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (SuperHandle, ObjCRuntime.Selector.GetHandle ("init")), "init");
			}
		}
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable), System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Advanced)]
		protected STPCustomerContext (Foundation.NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Wraps an existing native context without sending an initializer.
		/// </summary>
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable), System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Advanced)]
		protected internal STPCustomerContext (ObjCRuntime.NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// The key provider is required; its handle is taken only after the managed null check,
		/// then initWithKeyProvider: is sent on the chosen path.
		/// </summary>
		[Foundation.Export ("initWithKeyProvider:")]
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		public STPCustomerContext (STPCustomerEphemeralKeyProvider keyProvider) : base (Foundation.NSObjectFlag.Empty)
		{
			if (keyProvider is null)
				throw new System.ArgumentNullException (nameof (keyProvider));
			var keyProvider__handle__ = keyProvider.GetNonNullHandle (nameof (keyProvider));
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle (Handle, ObjCRuntime.Selector.GetHandle ("initWithKeyProvider:"), keyProvider__handle__), "initWithKeyProvider:");
			} else {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle (SuperHandle, ObjCRuntime.Selector.GetHandle ("initWithKeyProvider:"), keyProvider__handle__), "initWithKeyProvider:");
			}
		}

		/// <summary>
		/// Both the source and the completion are required, so a null completion throws here
		/// instead of being sent as nil.
		/// </summary>
		[Foundation.Export ("attachSourceToCustomer:completion:")]
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void AttachSourceToCustomer (STPSourceProtocol source, [ObjCRuntime.BlockProxy (typeof (ObjCRuntime.Trampolines.NIDSTPErrorBlock))] STPErrorBlock completion)
		{
			if (source is null)
				throw new System.ArgumentNullException (nameof (source));
			var source__handle__ = source.GetNonNullHandle (nameof (source));
			if (completion is null)
				throw new System.ArgumentNullException (nameof (completion));
			// CreateBlock builds a block literal in this method's stack frame whose invoke
			// trampoline calls the managed completion delegate.
			var completion_blockLiteral = ObjCRuntime.Trampolines.SDSTPErrorBlock.CreateBlock (completion);
			if (IsDirectBinding) {
				// The literal's address is passed as the block argument; because it lives on this
				// stack frame it is valid only while this method runs.
				ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle (Handle, ObjCRuntime.Selector.GetHandle ("attachSourceToCustomer:completion:"), source__handle__, (ObjCRuntime.NativeHandle) (&completion_blockLiteral));
			} else {
				ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle (SuperHandle, ObjCRuntime.Selector.GetHandle ("attachSourceToCustomer:completion:"), source__handle__, (ObjCRuntime.NativeHandle) (&completion_blockLiteral));
			}
			// Runs after the send returns in either branch, undoing what CreateBlock set up for
			// the literal.
			completion_blockLiteral.CleanupBlock ();
		}

		/// <summary>
		/// Sends clearCachedCustomer with no arguments and no result.
		/// </summary>
		[Foundation.Export ("clearCachedCustomer")]
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void ClearCachedCustomer ()
		{
			if (IsDirectBinding) {
				ApiDefinition.Messaging.void_objc_msgSend (Handle, ObjCRuntime.Selector.GetHandle ("clearCachedCustomer"));
			} else {
				ApiDefinition.Messaging.void_objc_msgSendSuper (SuperHandle, ObjCRuntime.Selector.GetHandle ("clearCachedCustomer"));
			}
		}

		/// <summary>
		/// Same shape as AttachSourceToCustomer except that the completion may be null.
		/// </summary>
		[Foundation.Export ("detachSourceFromCustomer:completion:")]
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void DetachSourceFromCustomer (STPSourceProtocol source, [ObjCRuntime.BlockProxy (typeof (ObjCRuntime.Trampolines.NIDSTPErrorBlock))] STPErrorBlock completion)
		{
			if (source is null)
				throw new System.ArgumentNullException (nameof (source));
			var source__handle__ = source.GetNonNullHandle (nameof (source));
			// CreateNullableBlock accepts a null delegate, so the literal exists either way and
			// CleanupBlock below can always be called.
			var completion_blockLiteral = ObjCRuntime.Trampolines.SDSTPErrorBlock.CreateNullableBlock (completion);
			if (IsDirectBinding) {
				// With a null completion a null pointer is passed, so the native method receives
				// nil as its block.
				ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle (Handle, ObjCRuntime.Selector.GetHandle ("detachSourceFromCustomer:completion:"), source__handle__, (ObjCRuntime.NativeHandle) (completion is null ? null : &completion_blockLiteral));
			} else {
				ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle (SuperHandle, ObjCRuntime.Selector.GetHandle ("detachSourceFromCustomer:completion:"), source__handle__, (ObjCRuntime.NativeHandle) (completion is null ? null : &completion_blockLiteral));
			}
			completion_blockLiteral.CleanupBlock ();
		}

		/// <summary>
		/// The completion is optional; a null one is passed to the native side as nil.
		/// </summary>
		[Foundation.Export ("retrieveCustomer:")]
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void RetrieveCustomer ([ObjCRuntime.BlockProxy (typeof (ObjCRuntime.Trampolines.NIDSTPCustomerCompletionBlock))] STPCustomerCompletionBlock completion)
		{
			// Uses the STPCustomerCompletionBlock trampoline, so the callback's arguments are
			// converted for that delegate type rather than the error-only one.
			var completion_blockLiteral = ObjCRuntime.Trampolines.SDSTPCustomerCompletionBlock.CreateNullableBlock (completion);
			if (IsDirectBinding) {
				ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (Handle, ObjCRuntime.Selector.GetHandle ("retrieveCustomer:"), (ObjCRuntime.NativeHandle) (completion is null ? null : &completion_blockLiteral));
			} else {
				ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (SuperHandle, ObjCRuntime.Selector.GetHandle ("retrieveCustomer:"), (ObjCRuntime.NativeHandle) (completion is null ? null : &completion_blockLiteral));
			}
			// Cleanup follows the send whether or not a completion was given.
			completion_blockLiteral.CleanupBlock ();
		}

		/// <summary>
		/// Mirrors AttachSourceToCustomer: both the source and the completion are required and
		/// checked before any block is built.
		/// </summary>
		[Foundation.Export ("selectDefaultCustomerSource:completion:")]
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void SelectDefaultCustomerSource (STPSourceProtocol source, [ObjCRuntime.BlockProxy (typeof (ObjCRuntime.Trampolines.NIDSTPErrorBlock))] STPErrorBlock completion)
		{
			if (source is null)
				throw new System.ArgumentNullException (nameof (source));
			var source__handle__ = source.GetNonNullHandle (nameof (source));
			if (completion is null)
				throw new System.ArgumentNullException (nameof (completion));
			// Built only after both checks pass, so a rejected call leaves no block literal
			// behind.
			var completion_blockLiteral = ObjCRuntime.Trampolines.SDSTPErrorBlock.CreateBlock (completion);
			if (IsDirectBinding) {
				ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle (Handle, ObjCRuntime.Selector.GetHandle ("selectDefaultCustomerSource:completion:"), source__handle__, (ObjCRuntime.NativeHandle) (&completion_blockLiteral));
			} else {
				ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle (SuperHandle, ObjCRuntime.Selector.GetHandle ("selectDefaultCustomerSource:completion:"), source__handle__, (ObjCRuntime.NativeHandle) (&completion_blockLiteral));
			}
			completion_blockLiteral.CleanupBlock ();
		}

		/// <summary>
		/// Getter and setter each send their own selector; nothing is stored on the managed side.
		/// </summary>
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual bool IncludeApplePaySources {
			[Foundation.Export ("includeApplePaySources")]
			get
			{
				if (IsDirectBinding) {
					return ApiDefinition.Messaging.bool_objc_msgSend (Handle, ObjCRuntime.Selector.GetHandle ("includeApplePaySources"));
				} else {
					return ApiDefinition.Messaging.bool_objc_msgSendSuper (SuperHandle, ObjCRuntime.Selector.GetHandle ("includeApplePaySources"));
				}
			}
			[Foundation.Export ("setIncludeApplePaySources:")]
			set
			{
				if (IsDirectBinding) {
					// The managed bool is passed as the argument of setIncludeApplePaySources:.
					ApiDefinition.Messaging.void_objc_msgSend_bool (Handle, ObjCRuntime.Selector.GetHandle ("setIncludeApplePaySources:"), value);
				} else {
					ApiDefinition.Messaging.void_objc_msgSendSuper_bool (SuperHandle, ObjCRuntime.Selector.GetHandle ("setIncludeApplePaySources:"), value);
				}
			}
		}

		/// <summary>
		/// The shipping address is required while the completion is optional, as in
		/// DetachSourceFromCustomer.
		/// </summary>
		[Foundation.Export ("updateCustomerWithShippingAddress:completion:")]
		[ObjCRuntime.BindingImpl (ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void UpdateCustomerWithShippingAddress (STPAddress shipping, [ObjCRuntime.BlockProxy (typeof (ObjCRuntime.Trampolines.NIDSTPErrorBlock))] STPErrorBlock completion)
		{
			if (shipping is null)
				throw new System.ArgumentNullException (nameof (shipping));
			var shipping__handle__ = shipping.GetNonNullHandle (nameof (shipping));
			// Nullable block creation lets a null completion go out as nil instead of throwing.
			var completion_blockLiteral = ObjCRuntime.Trampolines.SDSTPErrorBlock.CreateNullableBlock (completion);
			if (IsDirectBinding) {
				ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle (Handle, ObjCRuntime.Selector.GetHandle ("updateCustomerWithShippingAddress:completion:"), shipping__handle__, (ObjCRuntime.NativeHandle) (completion is null ? null : &completion_blockLiteral));
			} else {
				ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle (SuperHandle, ObjCRuntime.Selector.GetHandle ("updateCustomerWithShippingAddress:completion:"), shipping__handle__, (ObjCRuntime.NativeHandle) (completion is null ? null : &completion_blockLiteral));
			}
			// Cleanup after the send, on both dispatch paths.
			completion_blockLiteral.CleanupBlock ();
		}
	}
}
