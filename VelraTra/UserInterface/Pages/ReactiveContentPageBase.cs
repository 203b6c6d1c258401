/*
 * Gives pages one setup path: InitializePage stores the view model, makes it the binding context,
 * builds the content through the subclass's SetupUI and sets a translated back-button label.
 * OnAppearing forwards to the view model, and handler changes drive the subscribe and unsubscribe
 * hooks.
 */
using VelraTra.ViewModels;
using VelraTra.Resources.Translations;

namespace VelraTra.UserInterface.Pages;

public abstract class ReactiveContentPageBase<TViewModel> : ContentPage
    where TViewModel : ReactiveViewModelBase
{
    protected ReactiveContentPageBase()
    {
    }

    /// <summary>
    /// This is called from InitializePage after ViewModel is assigned, so implementations can read
    /// it.
    /// </summary>
    protected abstract View SetupUI();

    protected TViewModel ViewModel { get; private set; }

    public void InitializePage(TViewModel viewModel)
    {
        ViewModel = viewModel;
        BindingContext = ViewModel;
        Content = SetupUI();
        Shell.SetBackButtonBehavior(this, new BackButtonBehavior
        {
            TextOverride = AppResources.Back
        });
    }

    protected virtual void SubscribeToEvents()
    {
    }

    protected virtual void UnsubscribeFromEvents()
    {
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        ViewModel.OnAppearing();
    }

    protected override void OnHandlerChanging(HandlerChangingEventArgs args)
    {
        base.OnHandlerChanging(args);

        // The hooks unsubscribe only when the page loses its handler entirely; when one handler
        // replaces another, this branch is skipped and the hooks subscribe again below.
        if (args.OldHandler is not null &&
            args.NewHandler is null)
        {
            UnsubscribeFromEvents();
        }

        if (args.NewHandler is not null)
        {
            SubscribeToEvents();
        }
    }
}
