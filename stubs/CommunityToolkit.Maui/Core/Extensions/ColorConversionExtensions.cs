// Stands in for CommunityToolkit.Maui.Core.Extensions; the app imports this namespace but calls nothing in it.
namespace CommunityToolkit.Maui.Core.Extensions;

/// <summary>Color conversions (none are used).</summary>
public static class ColorConversionExtensions
{
}
