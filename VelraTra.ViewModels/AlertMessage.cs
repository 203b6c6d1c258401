/*
 * Carries the title and body text of an alert to display.
 */
namespace VelraTra.ViewModels
{
    public class AlertMessage
    {
        #region Public Properties
        public string Title { get; set; }
        public string Message { get; set; }
        #endregion Public Properties
    }

}
