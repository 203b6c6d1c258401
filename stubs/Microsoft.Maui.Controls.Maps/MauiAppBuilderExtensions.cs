// Stands in for Microsoft.Maui.Controls.Maps (the UseMauiMaps builder call).
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui.Controls.Hosting;

public static class MauiAppBuilderExtensions
{
    /// <summary>
    /// Sets the app up for maps. Map and Pin need no platform handlers here, so nothing is added.
    /// </summary>
    public static MauiAppBuilder UseMauiMaps(this MauiAppBuilder builder) => builder;
}
