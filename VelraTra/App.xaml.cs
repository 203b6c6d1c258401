/*
 * Sets up the application at startup and ties its lifecycle to the auto-update task. The
 * constructor hooks exception handlers that only log to the console, builds an AppShell from the
 * injected managers as the main page, indexes the merged resource dictionaries by a short key and
 * forces the light theme. On resume it clears the location-switching flag, restarts auto-update
 * and then prompts about swapping programs; on sleep it stops auto-update.
 */
using VelraTra.Helpers;
using VelraTra.Resources;
using VelraTra.ViewModels.Helpers;
using VelraTra.ViewModels.Managers;
using Shiny.Push;

namespace VelraTra;

public partial class App : Application
{
    /// <summary>
    /// Static and shared app-wide, so it is rebuilt each time an App is constructed.
    /// </summary>
    public static Dictionary<string, ResourceDictionary> ResourceDictionary;

    private readonly IUserManager _userManager;
    private readonly ISelectedSystemManager _selectedSystemManager;
    private readonly ConfirmSystemLocationHelper _confirmSystemLocationHelper;
    private readonly IAutoUpdateTaskHelper _autoUpdateTaskHelper;

    public App(IUserManager userManager, ISelectedSystemManager selectedSystemManager, ConfirmSystemLocationHelper confirmSystemLocationHelper, IAutoUpdateTaskHelper autoUpdateTaskHelper)
    {
        InitializeComponent();
        AppDomain.CurrentDomain.FirstChanceException += CurrentDomain_FirstChanceException;
        AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

        _userManager = userManager;
        _selectedSystemManager = selectedSystemManager;
        _confirmSystemLocationHelper = confirmSystemLocationHelper;
        _autoUpdateTaskHelper = autoUpdateTaskHelper;

        MainPage = new AppShell(_userManager, _selectedSystemManager);

        ResourceDictionary = new Dictionary<string, ResourceDictionary>();
        foreach (ResourceDictionary dictionary in Current.Resources.MergedDictionaries)
        {
            // Takes the file name without extension, e.g.
            // "/Resources/Styles/Colors.xaml;assembly=VelraTra" gives "Colors"; two dictionaries
            // with the same file name in different folders would make Add throw.
            var path = dictionary.Source.OriginalString.Split(';').First().Split('/').Last().Split('.').First();
            ResourceDictionary.Add(path, dictionary);
        }

        Current.UserAppTheme = AppTheme.Light;
    }

    private void CurrentDomain_FirstChanceException(object sender, System.Runtime.ExceptionServices.FirstChanceExceptionEventArgs e)
    {
        Console.WriteLine($"***** Handling FirstChance Exception *****: {e.Exception.Message}");
    }

    private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        Exception ex = (Exception)e.ExceptionObject;
        Console.WriteLine($"***** Handling Unhandled Exception *****: {ex.Message}");
    }

    protected async override void OnResume()
    {
        base.OnResume();

        _selectedSystemManager.IsSwitchingLocations = false;

        await _autoUpdateTaskHelper.StartAutoUpdateTask();

        await _confirmSystemLocationHelper.SwapProgramsPrompt();
    }

    protected async override void OnSleep()
    {
        base.OnSleep();

        await _autoUpdateTaskHelper.StopAutoUpdateTask();
    }
}
