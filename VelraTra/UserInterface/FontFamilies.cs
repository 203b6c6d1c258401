namespace VelraTra.UserInterface;

/// <summary>
/// Font family names the pages set in code; they are the aliases the fonts are registered under.
/// </summary>
public static class FontFamilies
{
    public const string OpenSansRegular = "OpenSansRegular";
    public const string OpenSansBold = "OpenSansBold";
}
