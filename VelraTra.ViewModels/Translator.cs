namespace VelraTra.ViewModels;

/// <summary>
/// Imported with <c>using static</c> by the entry views; it holds no members of its own.
/// </summary>
public static class Translator
{
}
