#if IOS
using UIKit;
using Foundation;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
#endif

namespace VelraTra;

public class FormHandler
{
	public static void RemoveBorders()
	{
        #region Entry

#if IOS
        Microsoft.Maui.Handlers.EntryHandler.Mapper.AppendToMapping("Borderless", (handler, view) =>
        {
            handler.PlatformView.BackgroundColor = UIColor.Clear;
            handler.PlatformView.Layer.BorderWidth = 0; // Remove border line
            ((UITextField)handler.PlatformView).BorderStyle = UITextBorderStyle.None;
        });
#endif

        #endregion

        #region Editor

#if IOS
        Microsoft.Maui.Handlers.EditorHandler.Mapper.AppendToMapping("Borderless", (handler, view) =>
        {
        });
#endif

        #endregion

        #region Picker

#if IOS
        Microsoft.Maui.Handlers.PickerHandler.Mapper.AppendToMapping("Borderless", (handler, view) =>
        {
                handler.PlatformView.BackgroundColor = UIColor.Clear;
                handler.PlatformView.Layer.BorderWidth = 1;
                handler.PlatformView.Layer.CornerRadius = 5;
                ((UITextField)handler.PlatformView).BorderStyle = UITextBorderStyle.RoundedRect;        
        });

  #endif

        #endregion
    }
}
