// Stands in for CommunityToolkit.Maui.Markup.LeftToRight; the app imports this namespace but calls nothing in it.
namespace CommunityToolkit.Maui.Markup.LeftToRight;

/// <summary>Left-to-right alignment shorthands (none are used).</summary>
public static class TextAlignmentExtensions
{
}
