using CoreFoundation;
using Foundation;
using UIKit;
using ObjCRuntime;

namespace StripeBindings.iOS
{
	// @interface STPCoreScrollViewController : STPCoreViewController
	[BaseType(typeof(STPCoreViewController))]
	interface STPCoreScrollViewController
	{
	}
}
