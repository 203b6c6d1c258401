/*
 * Exposes the Objective-C category method stp_errorFromStripeResponse: as a C# extension method on
 * NSError, so managed code can turn a Stripe JSON response dictionary into an NSError by messaging
 * the native runtime directly.
 */
using System.Runtime.CompilerServices;

using Foundation;
using AVFoundation;
using CoreGraphics;
using CoreImage;
using MobileCoreServices;
using Contacts;
using CoreFoundation;
using CoreMedia;
using Photos;
using CoreText;
using CoreAnimation;
using CoreLocation;
using ObjCRuntime;
using UIKit;
using SafariServices;
using CoreData;
using SystemConfiguration;

namespace StripeBindings.iOS {
	// @category NSError (Stripe)
	public static class NSError_Stripe {
		/// <summary>
		/// Handle of the NSError class object.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("NSError");

		// -(NSError *)stp_errorFromStripeResponse:(NSDictionary *)jsonDictionary;
		[Export ("stp_errorFromStripeResponse:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static NSError Stp_errorFromStripeResponse (this NSError This, NSDictionary jsonDictionary)
		{
			var handle = jsonDictionary.GetHandle ();
			// The message goes to the receiver instance This rather than the NSError class, and
			// GetNSObject wraps the returned pointer in a managed NSError.
			return Runtime.GetNSObject<NSError>(ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (This.Handle, Selector.GetHandle ("stp_errorFromStripeResponse:"), handle));
		}
	}
}
