using CoreFoundation;
using Foundation;
using UIKit;
using ObjCRuntime;

namespace StripeBindings.iOS
{
	// @interface STPCoreTableViewController : STPCoreScrollViewController <UITableViewDataSource, UITableViewDelegate>
	[BaseType(typeof(STPCoreScrollViewController))]
	interface STPCoreTableViewController
	{
	}
}
