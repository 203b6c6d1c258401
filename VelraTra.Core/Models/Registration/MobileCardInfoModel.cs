/*
 * Carries the card details typed into the mobile app, all as strings, including an expiration
 * month and year kept as text rather than numbers.
 */
namespace VelraTra.Core.Models.Registration
{
    public class MobileCardInfoModel
    {
        public string CardNumber { get; set; }
        public string ExpirationMonth { get; set; }
        public string ExpirationYear { get; set; }
        public string Cvc { get; set; }
        public string ZipCode { get; set; }
        public string CardFullName { get; set; }
    }
}
