using Foundation;
using MapKit;
using ObjCRuntime;
using UIKit;
using Stripe;
using CoreFoundation;
using CoreTelephony;
using CoreGraphics;
using PassKit;
namespace Stripe {
	// typedef void (^STPVoidBlock)();
	public delegate void STPVoidBlock ();
}
