/*
 * Abstract managed base for implementing a native payment-option protocol in C#: a subclass
 * supplies the image, template image and label. Because it stands for a protocol rather than an
 * existing native class, IsDirectBinding is always false and init is sent to the superclass.
 */
using System.ComponentModel;
using System.Drawing;
using Foundation;
using ObjCRuntime;
using UIKit;
using CoreFoundation;
using ApiDefinition;

namespace StripeBindings.iOS {
	[Model]
	[Protocol]
	[Register("ApiDefinition__StripeBindings_iOS_STPPaymentOption", false)]
	public abstract class STPPaymentOption : NSObject, ISTPPaymentOption {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		protected STPPaymentOption ()
			: base (NSObjectFlag.Empty)
		{
			IsDirectBinding = false;
			// With no native class of its own to call, init goes through SuperHandle to the native
			// base.
			InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected STPPaymentOption (NSObjectFlag t)
			: base (t)
		{
			IsDirectBinding = false;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal STPPaymentOption (NativeHandle handle)
			: base (handle)
		{
			IsDirectBinding = false;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual UIImage Image {
			[Export ("image", ArgumentSemantic.Retain)]
			get {
				// Throws unless a subclass overrides the property; Label and TemplateImage behave
				// the same way.
				throw new ModelNotImplementedException ();
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Label {
			[Export ("label", ArgumentSemantic.Retain)]
			get {
				throw new ModelNotImplementedException ();
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual UIImage TemplateImage {
			[Export ("templateImage", ArgumentSemantic.Retain)]
			get {
				throw new ModelNotImplementedException ();
			}
		}

	}
}
