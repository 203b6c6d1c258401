using System.Collections.Generic;
using System.Threading.Tasks;

namespace VelraTra.Core.Services
{
	/// <summary>
	/// Moves between the app's pages by route.
	/// </summary>
	public interface INavigationProvider
	{
		/// <summary>
		/// Set while a page change started by the user is under way.
		/// </summary>
		bool IsNavigating { get; set; }

		Task GoToAsync(string route, bool animate = true, Dictionary<string, object> parameters = null);
	}
}
