using VelraTra.Resources.Translations;
using VelraTra.ViewModels;

namespace VelraTra.UserInterface.Pages
{
    /// <summary>
    /// Base page that provides an MVVM-architectured page.
    /// </summary>
    /// <typeparam name="TViewModel">The type of view model associated with this page.</typeparam>
    public abstract class ContentPageBase<TViewModel> : ContentPage, IQueryAttributable
        where TViewModel : ViewModelBase
    {
        /// <summary>
        /// Sets up the user interface.
        /// </summary>
        /// <returns>The <see cref="View"/> to use as the page content.</returns>
        protected abstract View SetupUI();

        /// <summary>
        /// Gets the view model associated with the page.
        /// </summary>
        protected TViewModel ViewModel { get; private set; }

        /// <summary>
        /// Initializes the page with the specified ViewModel.
        /// </summary>
        /// <param name="viewModel">The ViewModel to associate with this page.</param>
        public void InitializePage(TViewModel viewModel)
        {
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior() { TextOverride = AppResources.Back });
            HideSoftInputOnTapped = true;
            // The view model is assigned before SetupUI runs, so subclasses can bind to ViewModel
            // while building the UI.
            BindingContext = ViewModel = viewModel;
            // SetupUI runs inside the constructor chain, so subclass fields set in their own
            // constructors after this call are not yet set when it runs.
            Content = SetupUI();
        }

        /// <summary>
        /// Subscribe to events when the user interface has loaded.
        /// </summary>
        protected virtual void SubscribeToEvents()
        {
        }

        /// <summary>
        ///  Unsubscribe from events when handler has been removed.
        /// </summary>
        protected virtual void UnsubscribeFromEvents()
        {
        }

        /// <summary>
        /// Occurs when the page becomes visible.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // ViewModel is not null-checked; a page whose InitializePage was never called throws
            // here.
            ViewModel.OnAppearing();
        }

        protected override void OnHandlerChanging(HandlerChangingEventArgs args)
        {
            base.OnHandlerChanging(args);

            // Unsubscribe from events
            if (args.OldHandler != null && args.NewHandler == null)
            {
                UnsubscribeFromEvents();
            }

            // Subscribing runs whenever a new handler is attached, including when one handler
            // replaces another, and events are not unsubscribed first on such a swap.
            if (args.NewHandler != null)
            {
                SubscribeToEvents();
            }
        }

        public void ApplyQueryAttributes(IDictionary<string, object> query)
        {
            // View models that do not implement the interface ignore navigation query parameters
            // without error.
            if (ViewModel is not IApplyQueryParameters applyQueryParameters) return;

            applyQueryParameters.ApplyQueryAttributes(query);
        }
    }
}
