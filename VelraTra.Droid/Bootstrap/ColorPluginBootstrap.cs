/*
 * Lets MvvmCross setup load the color plugin through its PluginLoader.
 */
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.Color;

namespace VelraTra.Droid.Bootstrap
{
    public class ColorPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    { }
}
