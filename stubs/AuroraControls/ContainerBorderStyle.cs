// Stands in for AuroraControls (ContainerBorderStyle).
namespace AuroraControls;

/// <summary>
/// How a StyledInputLayout draws the frame around its content.
/// </summary>
public enum ContainerBorderStyle
{
    Underline,
    RoundedUnderline,
    Rectangle,
    RoundedRectangle,
    RoundedRectanglePlaceholderThrough,
}
