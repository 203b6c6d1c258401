// Stands in for SkiaSharp.Extended.UI.Controls (SKFileLottieImageSource).
using System.Text.Json;
using Microsoft.Maui.Controls;

namespace SkiaSharp.Extended.UI.Controls;

/// <summary>
/// A Lottie animation in a file shipped with the app.
/// </summary>
public class SKFileLottieImageSource : SKLottieImageSource
{
    public static readonly BindableProperty FileProperty =
        BindableProperty.Create(nameof(File), typeof(string), typeof(SKFileLottieImageSource), default(string));

    public string File
    {
        get => (string)GetValue(FileProperty);
        set => SetValue(FileProperty, value);
    }

    /// <summary>
    /// The length from the file's frame rate ("fr") and its in and out frames ("ip", "op").
    /// </summary>
    public override TimeSpan? LoadDuration()
    {
        if (string.IsNullOrEmpty(File))
            return null;

        var path = Path.Combine(AppContext.BaseDirectory, File);
        if (!System.IO.File.Exists(path))
            return null;

        try
        {
            using var document = JsonDocument.Parse(System.IO.File.ReadAllText(path));
            var root = document.RootElement;
            var frames = root.GetProperty("op").GetDouble() - root.GetProperty("ip").GetDouble();
            return TimeSpan.FromSeconds(frames / root.GetProperty("fr").GetDouble());
        }
        catch (Exception ex) when (ex is JsonException or KeyNotFoundException or InvalidOperationException)
        {
            return null;
        }
    }
}
