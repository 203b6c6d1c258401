/*
 * Pairs a payment token string with a zip code.
 */
namespace VelraTra.Core.Models.Registration
{
    public class PlatformSpecificPayBundle
    {
        public string Token { get; set; }
        public string ZipCode { get; set; }
    }
}
