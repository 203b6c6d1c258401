/*
 * Entry handler for iOS that attaches a toolbar above the keyboard of each text field it connects,
 * holding a Done button that dismisses the keyboard.
 */
using Foundation;
using Microsoft.Maui;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using UIKit;

namespace VelraTra
{
    public class QuaraVelEntryHandler : EntryHandler
    {
        protected override void ConnectHandler(MauiTextField platformView)
        {
            base.ConnectHandler(platformView);

            UIToolbar toolbar = new UIToolbar(new CoreGraphics.CGRect(0.0f, 0.0f, 50.0f, 44.0f));
            toolbar.BackgroundColor = UIColor.LightGray;

            UIBarButtonItem doneButton = new UIBarButtonItem(UIBarButtonSystemItem.Done, (sender, e) =>
            {
                // Resigning first responder on the native field closes its keyboard.
                PlatformView.ResignFirstResponder();
            });

            // The flexible space fills the toolbar's width and pushes Done to the right edge.
            toolbar.Items = new[]
            {
                new UIBarButtonItem(UIBarButtonSystemItem.FlexibleSpace),
                doneButton
            };

            PlatformView.InputAccessoryView = toolbar;
        }

        public static void AddDone()
        {
            Mapper.AppendToMapping("Done", (handler, view) =>
            {
            });
        }
    }
}
