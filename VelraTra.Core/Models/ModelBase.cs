/*
 * Base for bindable models: SetField stores a new value and raises PropertyChanged with the
 * calling property's name. It skips the event and returns false when the value is equal by default
 * equality.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VelraTra.Core.Models
{
	public class ModelBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Copying the event to a local means a handler removed on another thread between the
			// check and the call cannot cause a null invocation.
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(field, value)) return false;
			field = value;
			OnPropertyChanged(propertyName);
			return true;
		}
	}
}
