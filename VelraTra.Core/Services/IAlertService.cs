using System.Threading.Tasks;

namespace VelraTra.Core.Services
{
	/// <summary>
	/// Shows alerts to the rider.
	/// </summary>
	public interface IAlertService
	{
		/// <summary>
		/// Returns true when the rider picks accept.
		/// </summary>
		Task<bool> ShowAlertAsync(string title, string message, string accept, string cancel);

		Task ShowAlertAsync(string title, string message, string cancel);

		/// <summary>
		/// Shows the alert without waiting for it to close.
		/// </summary>
		void ShowAlert(string title, string message, string cancel);
	}
}
