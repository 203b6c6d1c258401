/*
 * Base for these view models; OnAppearing is an empty overridable hook.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace VelraTra.ViewModels
{
	public abstract class ViewModelBase : ObservableObject
	{
		#region Navigation Methods
		public virtual void OnAppearing()
		{

		}
		#endregion
	}
}
