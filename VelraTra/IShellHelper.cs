/*
 * Declares one method that hands callers a MAUI Shell instance.
 */
using Microsoft.Maui.Controls;
namespace VelraTra
{
    public interface IShellHelper
    {
        public Shell GetShell();
    }
}
