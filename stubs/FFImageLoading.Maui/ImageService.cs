// Stands in for FFImageLoading (ImageService).
namespace FFImageLoading;

/// <summary>
/// The image loader behind CachedImage; nothing in it is called, only its namespace is imported.
/// </summary>
internal static class ImageService
{
}
