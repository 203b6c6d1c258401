using System.Runtime.CompilerServices;
#if IOS
using UIKit;
#endif

namespace VelraTra.UserInterface.Views;

/// <summary>
/// Button whose image and title sit at the left edge on iOS, with the title shrinking to fit.
/// </summary>
public class LeftAlignedButton : Button
{
    public LeftAlignedButton()
    {
        ContentLayout = new ButtonContentLayout(ButtonContentLayout.ImagePosition.Left, 34);
    }

    protected override void OnHandlerChanged()
    {
        base.OnHandlerChanged();

        // These settings live on the native UIButton, so they wait for a handler and are reapplied
        // whenever it changes.
#if IOS
        if (Handler is not null)
        {
            if (Handler.PlatformView is UIButton button)
            {
                button.HorizontalAlignment = UIControlContentHorizontalAlignment.Left;
                button.TitleLabel.AdjustsFontSizeToFitWidth = true;
            }
        }
#endif
    }

    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        // Resizes the native button for new text; with no handler yet nothing happens.
        if (propertyName == "Text")
        {
#if IOS
            if (Handler is not null)
            {
                if (Handler.PlatformView is UIButton button)
                {
                    button.SizeToFit();
                }
            }
#endif
        }
    }
}
