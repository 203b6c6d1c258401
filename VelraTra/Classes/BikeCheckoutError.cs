/*
 * Carries a failed bike checkout's title, message and action label, and whether a retry is
 * offered.
 */
namespace VelraTra.Classes
{
    public class BikeCheckoutError
    {
        public string Title { get; set; }

        public string Error { get; set; }

        public bool IsTryAgain { get; set; }

        public string ActionText { get; set; }
    }
}
