// Stands in for FFImageLoading.Maui (CachedImage).
using Microsoft.Maui.Controls;

namespace FFImageLoading.Maui;

/// <summary>
/// An Image whose Source (a URL, file or stream) is loaded once and kept.
/// </summary>
public class CachedImage : Image
{
}
