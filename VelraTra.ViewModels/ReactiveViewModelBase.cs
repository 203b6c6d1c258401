/*
 * Base for ReactiveUI view models, offering an overridable appearing hook.
 */
using ReactiveUI;
using System.Reactive;

namespace VelraTra.ViewModels
{
    public class ReactiveViewModelBase : ReactiveObject
    {
        public virtual void OnAppearing()
        {
        }
    }
}
