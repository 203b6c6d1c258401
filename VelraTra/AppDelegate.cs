/*
 * iOS application delegate that builds the MAUI app from MauiProgram.CreateMauiApp and forwards
 * the three remote-notification callbacks (token received, registration failed, notification
 * received) to Shiny's host lifecycle.
 */
using Foundation;
using Microsoft.Maui;
using Microsoft.Maui.Hosting;
using Shiny;
using UIKit;

namespace VelraTra
{
    [Register("AppDelegate")]
    public class AppDelegate : MauiUIApplicationDelegate
    {
        protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();

        /// <summary>
        /// Each Export binds the method to the Objective-C selector iOS calls, so the C# method
        /// name itself does not matter.
        /// </summary>
        [Export("application:didRegisterForRemoteNotificationsWithDeviceToken:")]
        public void RegisteredForRemoteNotifications(UIApplication application, NSData deviceToken)
        {
            Shiny.Hosting.Host.Lifecycle.OnRegisteredForRemoteNotifications(deviceToken);
        }

        [Export("application:didFailToRegisterForRemoteNotificationsWithError:")]
        public void FailedToRegisterForRemoteNotifications(UIApplication application, NSError error)
        {
            Shiny.Hosting.Host.Lifecycle.OnFailedToRegisterForRemoteNotifications(error);
        }

        [Export("application:didReceiveRemoteNotification:fetchCompletionHandler:")]
        public void DidReceiveRemoteNotification(UIApplication application, NSDictionary userInfo, Action<UIBackgroundFetchResult> completionHandler)
        {
            // The completion handler is passed on unchanged; this method does not call it itself.
            Shiny.Hosting.Host.Lifecycle.OnDidReceiveRemoteNotification(userInfo, completionHandler);
        }
    }
}
