// Stands in for FFImageLoading.Svg.Maui (SvgCachedImage).
using FFImageLoading.Maui;

namespace FFImageLoading.Svg.Maui;

/// <summary>
/// A CachedImage whose Source is an SVG picture.
/// </summary>
public class SvgCachedImage : CachedImage
{
}
