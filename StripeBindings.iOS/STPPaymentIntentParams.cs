/*
 * Wraps a native Objective-C payment-intent parameter object so managed code can create it, read
 * and write its fields, and read two class-level values. Each instance accessor sends an
 * Objective-C message through the shared Messaging helpers. The target is either the object's own
 * handle or its superclass handle, chosen by IsDirectBinding, which every constructor sets before
 * any message is sent. Strings cross the boundary as temporary native CFStrings that are released
 * right after the call, and object values cross as raw handles. The static members message the
 * class handle cached in class_ptr, not an instance.
 */
using ObjCRuntime;

namespace StripeBindings.iOS {
	/// <summary>
	/// Registers the managed type under the native class name, so the runtime can match native
	/// instances of that class to this wrapper.
	/// </summary>
	[global::Foundation.RegisterAttribute ("STPPaymentIntentParams", true)]
	public unsafe class STPPaymentIntentParams : global::Foundation.NSObject, global::StripeBindings.iOS.ISTPFormEncodable {

		/// <summary>
		/// Returns the cached native class handle; the runtime uses it to allocate instances of
		/// this type.
		/// </summary>
		public override global::ObjCRuntime.NativeHandle ClassHandle { get { return class_ptr; } }

		/// <summary>
		/// Default constructor: passing NSObjectFlag.Empty to the base stops it from creating a
		/// native object, so this body can send init itself and adopt the returned pointer through
		/// InitializeHandle.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::Foundation.Export ("init")]
		public STPPaymentIntentParams () : base (global::Foundation.NSObjectFlag.Empty)
		{
			// True only when the runtime type sits in the same assembly as the Messaging helpers,
			// that is, this binding type itself rather than a subclass from user code. Every
			// accessor below branches on this flag.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				// Direct path: init is sent straight to the freshly allocated handle.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			} else {
				// Subclass path: init goes through objc_msgSendSuper on SuperHandle, so the bound
				// native class's own initializer runs instead of being dispatched back to an
				// override in the managed subclass.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			}
		}

		/// <summary>
		/// For subclasses that chain with NSObjectFlag and run their own initialization; no init
		/// message is sent here, and only the binding flag is computed.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected STPPaymentIntentParams (global::Foundation.NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Wraps a native object that already exists, for example when Runtime.GetNSObject surfaces
		/// one. The handle is taken as-is, with no init message.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected internal STPPaymentIntentParams (global::ObjCRuntime.NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Creates the native object through initWithClientSecret:, so the secret is set during
		/// initialization rather than by a later setter call.
		/// </summary>
		[global::Foundation.Export ("initWithClientSecret:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public STPPaymentIntentParams (string clientSecret) : base (global::Foundation.NSObjectFlag.Empty)
		{
			// A null secret is rejected before any native string is made, so nothing has to be
			// released when this throws.
			if (clientSecret is null)
				global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (clientSecret));
			// Makes a temporary native CFString from the managed string. It is needed only for the
			// duration of the message.
			var arg0 = CoreFoundation.CFString.CreateNative (clientSecret);
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				// The native initializer's return value becomes this wrapper's handle, just as in
				// the default constructor.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("initWithClientSecret:"), arg0), "initWithClientSecret:");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("initWithClientSecret:"), arg0), "initWithClientSecret:");
			}
			// Releases the temporary CFString once the initializer has returned; from then on the
			// native object holds whatever reference it needs.
			CoreFoundation.CFString.ReleaseNative (arg0);
		}

		/// <summary>
		/// The native property is declared with copy semantics, and the value crosses as an
		/// NSDictionary handle.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::Foundation.NSDictionary AdditionalAPIParameters {
			[global::Foundation.Export ("additionalAPIParameters", ArgumentSemantic.Copy)]
			get {
				global::Foundation.NSDictionary ret;
				if (IsDirectBinding) {
					// GetNSObject turns the returned handle into a managed NSDictionary, giving
					// null when the native side returns nil.
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("additionalAPIParameters")));
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("additionalAPIParameters")));
				}
				return ret;
			}

			// The setter passes the dictionary's handle to setAdditionalAPIParameters:, where the
			// native side applies the declared copy semantics.
			[global::Foundation.Export ("setAdditionalAPIParameters:", ArgumentSemantic.Copy)]
			set {
				// GetNonNullHandle throws for a null value, so this property cannot be cleared by
				// assigning null, unlike the Retain properties further down.
				var arg0 = value.GetNonNullHandle (nameof (value));
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setAdditionalAPIParameters:"), arg0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setAdditionalAPIParameters:"), arg0);
				}
			}
		}

		/// <summary>
		/// The getter converts the returned native string with CFString.FromHandle, which gives
		/// null for a nil result.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual string ClientSecret {
			[global::Foundation.Export ("clientSecret")]
			get {
				if (IsDirectBinding) {
					return CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("clientSecret")));
				} else {
					return CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("clientSecret")));
				}
			}

			// The setter mirrors the initWithClientSecret: constructor, making a temporary
			// CFString and releasing it after the message.
			[global::Foundation.Export ("setClientSecret:")]
			set {
				// Same null rule as the constructor: a null secret throws here instead of reaching
				// the native setter.
				if (value is null)
					global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (value));
				var arg0 = CoreFoundation.CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setClientSecret:"), arg0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setClientSecret:"), arg0);
				}
				CoreFoundation.CFString.ReleaseNative (arg0);
			}
		}

		/// <summary>
		/// A string property with no null check in its setter, unlike ClientSecret.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual string PaymentMethodId {
			[global::Foundation.Export ("paymentMethodId")]
			get {
				if (IsDirectBinding) {
					return CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("paymentMethodId")));
				} else {
					return CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("paymentMethodId")));
				}
			}

			[global::Foundation.Export ("setPaymentMethodId:")]
			set {
				// The value goes to CreateNative without a null check, so a null assignment is
				// handed through rather than rejected.
				var arg0 = CoreFoundation.CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setPaymentMethodId:"), arg0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setPaymentMethodId:"), arg0);
				}
				// The temporary string is released after either branch has sent the message,
				// pairing with CreateNative above.
				CoreFoundation.CFString.ReleaseNative (arg0);
			}
		}

		/// <summary>
		/// Holds a nested payment-method parameter object; the native property is declared Retain,
		/// so the native object keeps a reference to what is assigned.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::StripeBindings.iOS.STPPaymentMethodParams PaymentMethodParams {
			[global::Foundation.Export ("paymentMethodParams", ArgumentSemantic.Retain)]
			get {
				global::StripeBindings.iOS.STPPaymentMethodParams ret;
				if (IsDirectBinding) {
					// GetNSObject gives back the managed wrapper for the handle, or null when the
					// native property is nil.
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::StripeBindings.iOS.STPPaymentMethodParams> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("paymentMethodParams")));
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::StripeBindings.iOS.STPPaymentMethodParams> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("paymentMethodParams")));
				}
				return ret;
			}

			[global::Foundation.Export ("setPaymentMethodParams:", ArgumentSemantic.Retain)]
			set {
				// GetHandle, unlike GetNonNullHandle, accepts null and passes a zero handle, so
				// assigning null sends nil to the native setter.
				var arg0 = value.GetHandle ();
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setPaymentMethodParams:"), arg0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setPaymentMethodParams:"), arg0);
				}
			}
		}

		/// <summary>
		/// A static property: it messages the class, not an instance, so there is no
		/// IsDirectBinding branch.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public static global::Foundation.NSDictionary PropertyNamesToFormFieldNamesMapping {
			[global::Foundation.Export ("propertyNamesToFormFieldNamesMapping")]
			get {
				// class_ptr is the receiver of this class method, and the returned dictionary is
				// wrapped the same way as the instance getters.
				global::Foundation.NSDictionary ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (class_ptr, global::ObjCRuntime.Selector.GetHandle ("propertyNamesToFormFieldNamesMapping")));
				return ret;
			}
		}

		/// <summary>
		/// Same string pattern as PaymentMethodId: a getter through FromHandle and a setter with no
		/// null check.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual string ReceiptEmail {
			[global::Foundation.Export ("receiptEmail")]
			get {
				if (IsDirectBinding) {
					return CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("receiptEmail")));
				} else {
					return CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("receiptEmail")));
				}
			}

			[global::Foundation.Export ("setReceiptEmail:")]
			set {
				// The temporary CFString made from the value lives only until ReleaseNative below.
				var arg0 = CoreFoundation.CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setReceiptEmail:"), arg0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setReceiptEmail:"), arg0);
				}
				CoreFoundation.CFString.ReleaseNative (arg0);
			}
		}

		/// <summary>
		/// Bound to the returnURL and setReturnURL: selectors. ReturnUrl below uses differently
		/// cased selectors, and the two are bound separately.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual string ReturnURL {
			[global::Foundation.Export ("returnURL")]
			get {
				if (IsDirectBinding) {
					return CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("returnURL")));
				} else {
					return CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("returnURL")));
				}
			}

			[global::Foundation.Export ("setReturnURL:")]
			set {
				var arg0 = CoreFoundation.CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setReturnURL:"), arg0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setReturnURL:"), arg0);
				}
				CoreFoundation.CFString.ReleaseNative (arg0);
			}
		}

		/// <summary>
		/// Bound to returnUrl and setReturnUrl:. Nothing in this type links it to ReturnURL, so
		/// writing one does nothing to the other on the managed side.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual string ReturnUrl {
			[global::Foundation.Export ("returnUrl")]
			get {
				if (IsDirectBinding) {
					return CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("returnUrl")));
				} else {
					return CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("returnUrl")));
				}
			}

			[global::Foundation.Export ("setReturnUrl:")]
			set {
				var arg0 = CoreFoundation.CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setReturnUrl:"), arg0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setReturnUrl:"), arg0);
				}
				CoreFoundation.CFString.ReleaseNative (arg0);
			}
		}

		/// <summary>
		/// Another class-level value read through class_ptr, converted from the native string.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public static string RootObjectName {
			[global::Foundation.Export ("rootObjectName")]
			get {
				// FromHandle gives null if the class returns nil.
				return CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (class_ptr, global::ObjCRuntime.Selector.GetHandle ("rootObjectName")));
			}
		}

		/// <summary>
		/// Exposed as an NSNumber rather than a bool, so the getter can yield null when the native
		/// property is nil.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::Foundation.NSNumber SavePaymentMethod {
			[global::Foundation.Export ("savePaymentMethod", ArgumentSemantic.Retain)]
			get {
				global::Foundation.NSNumber ret;
				if (IsDirectBinding) {
					// The returned handle is wrapped as a managed NSNumber by GetNSObject.
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSNumber> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("savePaymentMethod")));
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSNumber> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("savePaymentMethod")));
				}
				return ret;
			}

			[global::Foundation.Export ("setSavePaymentMethod:", ArgumentSemantic.Retain)]
			set {
				// A null NSNumber becomes a zero handle, so assigning null sends nil to the native
				// property.
				var arg0 = value.GetHandle ();
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setSavePaymentMethod:"), arg0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setSavePaymentMethod:"), arg0);
				}
			}
		}

		/// <summary>
		/// Has the same NSNumber shape and null handling as SavePaymentMethod, but uses its own
		/// selectors.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::Foundation.NSNumber SaveSourceToCustomer {
			[global::Foundation.Export ("saveSourceToCustomer", ArgumentSemantic.Retain)]
			get {
				global::Foundation.NSNumber ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSNumber> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("saveSourceToCustomer")));
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSNumber> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("saveSourceToCustomer")));
				}
				return ret;
			}

			[global::Foundation.Export ("setSaveSourceToCustomer:", ArgumentSemantic.Retain)]
			set {
				// GetHandle lets a null value through as a zero handle, the same as in the other
				// Retain setters.
				var arg0 = value.GetHandle ();
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setSaveSourceToCustomer:"), arg0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setSaveSourceToCustomer:"), arg0);
				}
			}
		}

		/// <summary>
		/// A string property following the PaymentMethodId pattern.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual string SourceId {
			[global::Foundation.Export ("sourceId")]
			get {
				if (IsDirectBinding) {
					return CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("sourceId")));
				} else {
					return CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("sourceId")));
				}
			}

			[global::Foundation.Export ("setSourceId:")]
			set {
				// No null check is made before creating the native string; the release after the
				// message is paired with this call.
				var arg0 = CoreFoundation.CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setSourceId:"), arg0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setSourceId:"), arg0);
				}
				CoreFoundation.CFString.ReleaseNative (arg0);
			}
		}

		/// <summary>
		/// Holds a nested source-parameter object with Retain semantics, handled the same way as
		/// PaymentMethodParams.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::StripeBindings.iOS.STPSourceParams SourceParams {
			[global::Foundation.Export ("sourceParams", ArgumentSemantic.Retain)]
			get {
				global::StripeBindings.iOS.STPSourceParams ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::StripeBindings.iOS.STPSourceParams> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("sourceParams")));
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::StripeBindings.iOS.STPSourceParams> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("sourceParams")));
				}
				return ret;
			}

			[global::Foundation.Export ("setSourceParams:", ArgumentSemantic.Retain)]
			set {
				// A null value becomes a zero handle here too, so it clears the native property
				// instead of throwing.
				var arg0 = value.GetHandle ();
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setSourceParams:"), arg0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setSourceParams:"), arg0);
				}
			}
		}

		/// <summary>
		/// Has a getter only; no setter is bound, so this value can be read from managed code but
		/// not assigned.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual string StripeId {
			[global::Foundation.Export ("stripeId")]
			get {
				if (IsDirectBinding) {
					return CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("stripeId")));
				} else {
					return CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("stripeId")));
				}
			}
		}

		/// <summary>
		/// Resolved once, by class name, when the type is first used, and then shared by
		/// ClassHandle and both static properties.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly global::ObjCRuntime.NativeHandle class_ptr = global::ObjCRuntime.Class.GetHandle ("STPPaymentIntentParams");
	}
}
