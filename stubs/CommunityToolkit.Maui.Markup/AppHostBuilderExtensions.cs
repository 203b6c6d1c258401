// Stands in for CommunityToolkit.Maui.Markup (AppHostBuilderExtensions).
using Microsoft.Maui.Hosting;

namespace CommunityToolkit.Maui.Markup;

/// <summary>Adds the Markup library to the app.</summary>
public static class AppHostBuilderExtensions
{
	/// <summary>Markup needs no services; the call keeps the app's builder chain as written.</summary>
	public static MauiAppBuilder UseMauiCommunityToolkitMarkup(this MauiAppBuilder builder) => builder;
}
