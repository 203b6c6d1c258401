/*
 * Gives managed code a typed view of a native object that conforms to ISTPAPIResponseDecodable but
 * has no managed class of its own. Each member sends the matching Objective-C selector to that
 * object and wraps any returned handle with Runtime.GetNSObject.
 */
using Foundation;
using ObjCRuntime;
using Messaging = ApiDefinition.Messaging;

namespace StripeBindings.iOS {
	internal sealed class STPAPIResponseDecodableWrapper : BaseWrapper, ISTPAPIResponseDecodable {
		[Preserve (Conditional = true)]
		public STPAPIResponseDecodableWrapper (NativeHandle handle, bool owns) : base (handle, owns)
		{
		}

		[Export ("decodedObjectFromAPIResponse:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public STPAPIResponseDecodable DecodedObjectFromAPIResponse (NSDictionary response)
		{
			var __handle = response.GetHandle ();
			return Runtime.GetNSObject<STPAPIResponseDecodable> (Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("decodedObjectFromAPIResponse:"), __handle));
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public NSDictionary AllResponseFields {
			[Export ("allResponseFields", ArgumentSemantic.Copy)]
			get {
				// The getter is exported with copy semantics. The handle it returns is wrapped as
				// an NSDictionary.
				return Runtime.GetNSObject<NSDictionary> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("allResponseFields")));
			}
		}
	}
}
