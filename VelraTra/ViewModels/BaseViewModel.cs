/*
 * Base view model that gives Title and IsLoading as bindable properties with change notifications.
 * It also provides empty OnResume, OnPause and OnLoadMessages hooks for subclasses to override.
 */
using MvvmCross.Core.ViewModels;
using System.Linq.Expressions;

namespace VelraTra.ViewModels
{
    public class BaseViewModel : MvxViewModel
    {
        private string _title;
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        private bool _isLoading;
        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                _isLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }

		/// <summary>
		/// The parameterless Init only calls OnLoadMessages, which is empty here, so a subclass
		/// overrides that hook to add its message setup.
		/// </summary>
		public void Init()
		{
			OnLoadMessages ();
		}

		public virtual void OnResume()
		{
		}

		public virtual void OnLoadMessages()
		{
		}

		public virtual void OnPause()
		{
		}
	}
}
