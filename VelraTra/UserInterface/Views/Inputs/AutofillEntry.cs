using VelraTra.Core.Models.User;
using Microsoft.Maui.Dispatching;

namespace VelraTra.UserInterface.Views;

/// <summary>
/// An entry that carries the autofill content type to use for the saved data
/// offered when the user opens the Entry. This is an overload of the Maui.Entry
/// </summary>
public class AutofillEntry: Microsoft.Maui.Controls.Entry
{
    /// <summary>
    /// Plain properties rather than bindable ones, so XAML bindings cannot target them.
    /// </summary>
    public UserAutofillContentTypes UserAutofillContentTypes { get; set; }
    public string _contentType { get; set; }
}
