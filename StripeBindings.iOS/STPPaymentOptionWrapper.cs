/*
 * Calls the payment-option protocol on a native object that conforms to it but has no managed
 * class of its own. Each getter sends its selector straight to the wrapped handle. There is no
 * super-send path, since this sealed wrapper has no subclasses.
 */
using System.Diagnostics;
using System.Drawing;
using Foundation;
using ObjCRuntime;
using UIKit;
using CoreFoundation;
using ApiDefinition;

namespace StripeBindings.iOS {
	internal sealed class STPPaymentOptionWrapper : BaseWrapper, ISTPPaymentOption {
		/// <summary>
		/// Preserve with Conditional=true keeps this constructor through linking only when the
		/// wrapper type itself is kept. owns says whether the wrapper takes over a reference to the
		/// handle.
		/// </summary>
		[Preserve (Conditional=true)]
		public STPPaymentOptionWrapper (NativeHandle handle, bool owns)
			: base (handle, owns)
		{
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public UIImage Image {
			[Export ("image", ArgumentSemantic.Retain)]
			get {
				return Runtime.GetNSObject<UIImage> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("image")));
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public UIImage TemplateImage {
			[Export ("templateImage", ArgumentSemantic.Retain)]
			get {
				return Runtime.GetNSObject<UIImage> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("templateImage")));
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public string Label {
			[Export ("label", ArgumentSemantic.Retain)]
			get {
				// A nil label from native code comes back as null.
				return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("label")));
			}
		}

	}
}
