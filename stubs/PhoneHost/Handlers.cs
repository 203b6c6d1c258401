// Stands in for the phone's platform handlers: the native window and views behind MAUI's elements.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Handlers;

namespace PhoneHost;

/// <summary>An alert or action sheet the app is showing, waiting for the user's answer.</summary>
public sealed class OpenAlert
{
    private readonly Action<string> _answer;

    internal OpenAlert(string title, string message, IReadOnlyList<string> buttons, Action<string> answer)
    {
        Title = title;
        Message = message;
        Buttons = buttons;
        _answer = answer;
    }

    public string Title { get; }

    public string Message { get; }

    public IReadOnlyList<string> Buttons { get; }

    internal void Answer(string button) => _answer(button);

    public override string ToString() =>
        $"[Alert] {Title}{(string.IsNullOrEmpty(Title) || string.IsNullOrEmpty(Message) ? "" : ": ")}{Message}  " +
        string.Join(" ", Buttons.Select(b => "[" + b + "]"));
}

/// <summary>
/// The app's services as the window sees them, plus the alert presenters MAUI asks the window's
/// services for (keyed by AlertManager's service keys) before it falls back to a platform's own.
/// </summary>
internal sealed class WindowServices : IServiceProvider, IKeyedServiceProvider
{
    private const string DisplayAlertKey = "Microsoft.Maui.Controls.DisplayAlert";
    private const string DisplayActionSheetKey = "Microsoft.Maui.Controls.DisplayActionSheet";

    private readonly IServiceProvider _inner;
    private readonly Func<Page, AlertArguments, Task<bool>> _alert;
    private readonly Func<Page, ActionSheetArguments, Task<string>> _actionSheet;

    public WindowServices(IServiceProvider inner, Action<OpenAlert> show, Action<OpenAlert> close)
    {
        _inner = inner;
        _alert = (page, args) =>
        {
            var answered = new TaskCompletionSource<bool>();
            var buttons = new[] { args.Accept, args.Cancel }.Where(b => b != null).ToList();
            OpenAlert alert = null;
            alert = new OpenAlert(args.Title, args.Message, buttons, b => { close(alert); answered.TrySetResult(b == args.Accept); });
            show(alert);
            return answered.Task;
        };
        _actionSheet = (page, args) =>
        {
            var answered = new TaskCompletionSource<string>();
            var buttons = new[] { args.Destruction }.Concat(args.Buttons ?? Enumerable.Empty<string>()).Append(args.Cancel).Where(b => b != null).ToList();
            OpenAlert alert = null;
            alert = new OpenAlert(args.Title, null, buttons, b => { close(alert); answered.TrySetResult(b); });
            show(alert);
            return answered.Task;
        };
    }

    public object GetService(Type serviceType) => _inner.GetService(serviceType);

    public object GetKeyedService(Type serviceType, object serviceKey) =>
        serviceKey as string == DisplayAlertKey && serviceType == _alert.GetType() ? _alert
        : serviceKey as string == DisplayActionSheetKey && serviceType == _actionSheet.GetType() ? _actionSheet
        : (_inner as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey);

    public object GetRequiredKeyedService(Type serviceType, object serviceKey) =>
        GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"No service {serviceType} keyed {serviceKey}.");
}

/// <summary>A native element: it holds no drawing, so it only links the element to the window's context.</summary>
internal class PhoneElementHandler : IElementHandler
{
    public PhoneElementHandler(IMauiContext context) => MauiContext = context;

    public object PlatformView { get; } = new object();

    public IElement VirtualView { get; private set; }

    public IMauiContext MauiContext { get; private set; }

    public void SetMauiContext(IMauiContext mauiContext) => MauiContext = mauiContext;

    public virtual void SetVirtualView(IElement view) => VirtualView = view;

    public virtual void UpdateValue(string property) { }

    public virtual void Invoke(string command, object args)
    {
        // Requests that wait for the platform's answer get the one a view with no pixels gives.
        switch (args)
        {
            case RetrievePlatformValueRequest<float> request: request.SetResult(1f); break;
            case TaskCompletionSource<string> request: request.TrySetResult(null); break;
        }
    }

    public virtual void DisconnectHandler() => VirtualView = null;
}

/// <summary>A native view: it takes no room on the text screen.</summary>
internal class PhoneViewHandler : PhoneElementHandler, IViewHandler
{
    public PhoneViewHandler(IMauiContext context) : base(context) { }

    public bool HasContainer { get => false; set { } }

    public object ContainerView => null;

    IView IViewHandler.VirtualView => (IView)VirtualView;

    public Size GetDesiredSize(double widthConstraint, double heightConstraint) => Size.Zero;

    public void PlatformArrange(Rect frame) { }
}

/// <summary>The native window.</summary>
internal sealed class PhoneWindowHandler : PhoneElementHandler, IWindowHandler
{
    public PhoneWindowHandler(IMauiContext context) : base(context) { }

    IWindow IWindowHandler.VirtualView => (IWindow)VirtualView;

    object IWindowHandler.PlatformView => PlatformView;
}
