/*
 * Managed proxy for a native object conforming to the form-encoding protocol. It forwards the
 * additional API parameters getter and setter as direct Objective-C messages. The owns flag tells
 * BaseWrapper whether the handle's reference is this wrapper's to release.
 */
using System;
using ObjCRuntime;
using Foundation;
using CoreFoundation;
using Security;

namespace StripeBindings.iOS {
	internal sealed class STPFormEncodableWrapper : BaseWrapper, ISTPFormEncodable {
		[Preserve (Conditional = true)]
		public STPFormEncodableWrapper (NativeHandle handle, bool owns) : base (handle, owns)
		{
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public NSDictionary AdditionalAPIParameters {
			[Export ("additionalAPIParameters", ArgumentSemantic.Copy)]
			get {
				return global::ObjCRuntime.Runtime.GetNSObject<NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("additionalAPIParameters")));
			}
			
			[Export ("setAdditionalAPIParameters:", ArgumentSemantic.Copy)]
			set {
				// A null dictionary throws instead of being sent as nil, so this setter cannot
				// clear the parameters.
				if (value is null)
					throw new ArgumentNullException (nameof (value));
				
				var arg0 = value.Handle;
				
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setAdditionalAPIParameters:"), arg0);
			}
		}
	}
}
