// Stands in for Componentizer (MauiBuilderExtensions).
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;

namespace Componentizer;

public static class MauiBuilderExtensions
{
    /// <summary>
    /// Registers IComponentNavigation as a singleton; registerAction maps each view model to its view.
    /// </summary>
    public static MauiAppBuilder RegisterComponents(this MauiAppBuilder builder, Action<IComponentNavigation> registerAction)
    {
        builder.Services.AddSingleton<IComponentNavigation>(serviceProvider =>
        {
            var componentNavigation = new ComponentNavigation(serviceProvider);
            registerAction(componentNavigation);
            return componentNavigation;
        });

        return builder;
    }
}
