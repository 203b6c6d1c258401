// Stands in for CommunityToolkit.Maui (AppBuilderExtensions).
using Microsoft.Maui.Hosting;

namespace CommunityToolkit.Maui;

/// <summary>Adds the toolkit to the app.</summary>
public static class AppBuilderExtensions
{
	/// <summary>The parts the app uses need no services; the call keeps the app's builder chain as written.</summary>
	public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
}
