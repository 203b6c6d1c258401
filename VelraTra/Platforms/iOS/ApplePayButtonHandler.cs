/*
 * Replaces the MAUI button's native view with a PassKit Buy button in the white-outline style,
 * with a corner radius of 10 and a 2-point border; ConnectHandler adds nothing to the base wiring.
 */
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Controls;
using VelraTra.UserInterface.Views.Buttons;
using UIKit;
using PassKit;

namespace VelraTra.Platforms.iOS
{
    public class ApplePayButtonHandler : ButtonHandler
    {
        protected override void ConnectHandler(UIButton platformView)
        {
            base.ConnectHandler(platformView);
        }

        protected override UIButton CreatePlatformView()
        {
            var platformView = new PKPaymentButton(PKPaymentButtonType.Buy, PKPaymentButtonStyle.WhiteOutline) { CornerRadius = 10 };
            platformView.Layer.CornerRadius = 10;
            platformView.Layer.BorderWidth = 2;
            return platformView;
        }
    }
}
