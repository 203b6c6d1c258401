namespace VelraTra.UserInterface.Components;

/// <summary>
/// Imported with <c>using static</c> by VerifyCredentialsPage; it holds no members of its own.
/// </summary>
public static class NavBar
{
}
