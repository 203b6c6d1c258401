/*
 * Gives the main page as a Shell, or null otherwise.
 */
namespace VelraTra;

public class ShellHelper : IShellHelper
{
	public Shell GetShell()
	{
        return Application.Current.MainPage as Shell;
    }
}
