// Stands in for SkiaSharp.Extended.UI.Controls (SKLottieImageSource).
using Microsoft.Maui.Controls;

namespace SkiaSharp.Extended.UI.Controls;

/// <summary>
/// Where a Lottie animation comes from.
/// </summary>
public abstract class SKLottieImageSource : Element
{
    /// <summary>
    /// Reads the animation's length; null when it cannot be read.
    /// </summary>
    public abstract TimeSpan? LoadDuration();
}
