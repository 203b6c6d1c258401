// Stands in for Shiny.Hosting.Maui and Shiny.Push (UseShiny, AddPush).
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Maui.Hosting;
using Shiny.Push;

namespace Shiny;

public static class ShinyExtensions
{
    /// <summary>
    /// Starts Shiny's hosting for the app; the push manager needs nothing more from it here.
    /// </summary>
    public static MauiAppBuilder UseShiny(this MauiAppBuilder builder) => builder;

    /// <summary>
    /// Registers the push manager, as IPushManager and as itself, with the app's push delegate.
    /// </summary>
    public static IServiceCollection AddPush<TDelegate>(this IServiceCollection services) where TDelegate : class, IPushDelegate
    {
        services.AddSingleton<IPushDelegate, TDelegate>();
        services.TryAddSingleton<PushManager>();
        services.TryAddSingleton<IPushManager>(sp => sp.GetRequiredService<PushManager>());
        return services;
    }
}
