using Microsoft.Maui.Hosting;
using VelraTra.ViewModels;
using Xunit;

namespace VelraTra.Tests;

/// <summary>
/// The app as MauiProgram.CreateMauiApp joins it.
/// </summary>
public class AppTests
{
    /// <summary>
    /// App builds from the app's services, and every constructor parameter of every page and view
    /// model the app registers is a service that builds: a parameter nothing registers fails here.
    /// Pages and view models themselves are not built, since they read the program and the rider
    /// the running app has loaded by the time they are shown.
    /// </summary>
    [Fact]
    public void CreateMauiApp_RegistersAppAndWhatEveryPageAndViewModelAsksFor()
    {
        var app = MauiProgram.CreateMauiApp();

        // The app's own lists of pages and view models: what they add to a new builder.
        var defaults = MauiApp.CreateBuilder().Services.Select(descriptor => descriptor.ServiceType).ToHashSet();
        var registered = MauiApp.CreateBuilder().RegisterViewModels().RegisterViews().Services
            .Select(descriptor => descriptor.ServiceType)
            .Where(type => !defaults.Contains(type))
            .ToHashSet();
        Assert.Contains(typeof(MapViewModel), registered);
        Assert.Contains(typeof(UserInterface.Pages.MapPage), registered);

        Assert.IsType<App>(app.Services.GetRequiredService<IApplication>());

        var isService = app.Services.GetRequiredService<IServiceProviderIsService>();
        foreach (var type in registered.Where(type => !type.IsInterface))
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            foreach (var parameter in constructor.GetParameters())
            {
                Assert.True(isService.IsService(parameter.ParameterType), $"{type.Name} asks for {parameter.ParameterType.Name}, which nothing registers");
                if (!registered.Contains(parameter.ParameterType))
                    Assert.NotNull(app.Services.GetRequiredService(parameter.ParameterType));
            }
        }
    }
}
