// Stands in for the phone itself: starts the app as iOS would and lets a person or a test use it.
using System.Globalization;
using System.Reflection;
using System.Text;
using AngleSharp;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Dispatching;

namespace PhoneHost;

/// <summary>
/// A phone running the app. Every call runs on the phone's UI thread; the Task returned completes
/// once the touch has been delivered (use <see cref="WaitFor"/> or <see cref="Settle"/> for what
/// follows from it).
/// </summary>
public sealed class Phone : IDisposable
{
    private static readonly object ConsoleLock = new();
    private static readonly PropertyInfo TemplateType = typeof(DataTemplate).GetProperty("Type", BindingFlags.Instance | BindingFlags.NonPublic)!;
    private static NoticeWriter _console;

    private readonly Func<MauiApp> _createApp;
    private readonly List<OpenAlert> _alerts = new();
    private readonly List<string> _notices = new();
    private readonly List<Exception> _errors = new();
    private int _noticesShownFrom;
    private MauiContext _context;
    private Shell _watchedShell;

    public Phone(PhoneSettings settings = null, Func<MauiApp> createApp = null)
    {
        Settings = settings ?? new PhoneSettings();
        _createApp = createApp ?? VelraTra.MauiProgram.CreateMauiApp;
        Ui = new UiThread();
        Ui.Unhandled += ex =>
        {
            lock (_errors) _errors.Add(ex);
            Notify("[Error] " + ex.GetType().Name + ": " + ex.Message);
        };
    }

    public PhoneSettings Settings { get; }

    public UiThread Ui { get; }

    public DeviceParts Device { get; private set; }

    public MauiApp MauiApp { get; private set; }

    public Application App { get; private set; }

    public Window Window { get; private set; }

    /// <summary>The alerts open now, the newest last.</summary>
    public IReadOnlyList<OpenAlert> Alerts { get { lock (_alerts) return _alerts.ToList(); } }

    /// <summary>Everything the phone showed outside the app's pages: snackbars, opened links, mails, calls, settings.</summary>
    public IReadOnlyList<string> Notices { get { lock (_notices) return _notices.ToList(); } }

    /// <summary>Exceptions the app let escape on the UI thread (on a real phone, a crash or a lost error).</summary>
    public IReadOnlyList<Exception> Errors { get { lock (_errors) return _errors.ToList(); } }

    #region Start and lifecycle

    /// <summary>
    /// Installs the device parts and dispatcher, builds the app through MauiProgram.CreateMauiApp(),
    /// creates its window as a platform does and sends it created and activated (OnStart).
    /// </summary>
    public Task Start() => Ui.Invoke(() =>
    {
        DispatcherProvider.SetCurrent(Ui);
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo(Settings.Culture);
        Shiny.Push.PushManager.DeviceAccess = Enum.Parse<Shiny.AccessState>(Settings.PushAccess, true);
        lock (ConsoleLock)
        {
            if (_console == null)
            {
                _console = new NoticeWriter(Console.Out);
                Console.SetOut(_console);
            }
            _console.Listener = line => Notify(line, print: false);
        }

        // The web view's HTML engine probes the text encodings once; done here, before the app watches exceptions.
        BrowsingContext.New().OpenAsync(r => r.Content("")).GetAwaiter().GetResult();

        Device = new DeviceParts(Settings, _createApp.Method.DeclaringType?.Assembly ?? Assembly.GetEntryAssembly(), line => Notify(line));
        Device.Install(Ui);

        MauiApp = _createApp();
        _context = new MauiContext(new WindowServices(MauiApp.Services, ShowAlert, CloseAlert));
        var platform = new PlatformApplication(MauiApp.Services);
        IPlatformApplication.Current = platform;
        App = (Application)MauiApp.Services.GetRequiredService<IApplication>();
        platform.Application = App;
        App.Handler = new PhoneElementHandler(_context);

        var window = ((IApplication)App).CreateWindow(new ActivationState(_context));
        Window = (Window)window;
        Window.DescendantAdded += (_, e) => Realize(e.Element);
        Window.Handler = new PhoneWindowHandler(_context);
        Window.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(Window.Page))
                ShowShellContent();
        };
        // The shell gets its handler (and the window its alert presenter) before the shell makes its first page.
        RealizeTree(Window);
        ShowShellContent();
        window.Created();
        window.Activated();
    });

    /// <summary>The user leaves the app (home button): the window deactivates and stops, OnSleep.</summary>
    public Task Sleep() => Ui.Invoke(() =>
    {
        ((IWindow)Window).Deactivated();
        ((IWindow)Window).Stopped();
    });

    /// <summary>The user comes back: the window resumes and activates, OnResume.</summary>
    public Task Resume() => Ui.Invoke(() =>
    {
        ((IWindow)Window).Resumed();
        ((IWindow)Window).Activated();
    });

    /// <summary>
    /// Builds the page of the shown tab when it is first shown, as the platform's shell renderer
    /// does (MAUI leaves the ContentTemplate to the platform).
    /// </summary>
    private void ShowShellContent()
    {
        if (Window.Page is not Shell shell)
            return;
        if (_watchedShell != shell)
        {
            _watchedShell = shell;
            void OnChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (e.PropertyName == nameof(Shell.CurrentItem))
                    ShowShellContent();
            }
            shell.PropertyChanged += OnChanged;
            foreach (var item in shell.Items)
            {
                item.PropertyChanged += OnChanged;
                foreach (var section in item.Items)
                    section.PropertyChanged += OnChanged;
            }
        }
        if (shell.CurrentItem?.CurrentItem?.CurrentItem is not ShellContent content || ((IShellContentController)content).Page != null)
            return;
        // The platform makes the page with its native view before the page joins the shell, so the page is loaded (and
        // navigated to) with its handler.
        if (content.ContentTemplate is { } template && TemplateType.GetValue(template) is Type type)
            content.ContentTemplate = new DataTemplate(() =>
            {
                var page = (Page)(_context.Services.GetService(type) ?? ActivatorUtilities.CreateInstance(_context.Services, type));
                Realize(page);
                return page;
            });
        ((IShellContentController)content).GetOrCreateContent();
    }

    /// <summary>Gives each page and web view its native counterpart once it joins the window.</summary>
    private void Realize(Element element)
    {
        if (element is Page { Handler: null } page)
            page.Handler = new PhoneViewHandler(_context);
        else if (element is WebView { Handler: null } web)
            web.Handler = new WebViewHandler(_context);
    }

    private void RealizeTree(Element element)
    {
        Realize(element);
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
            RealizeTree(child);
        if (element is Shell shell)
            foreach (var page in shell.Items.SelectMany(i => i.Items).SelectMany(s => s.Stack.Concat(s.Items.Select(c => ((IShellContentController)c).Page))).Where(p => p != null))
                RealizeTree(page);
    }

    #endregion

    #region Screen

    /// <summary>Runs the function on the UI thread and returns its result.</summary>
    public Task<T> Run<T>(Func<T> func) => Ui.Invoke(func);

    /// <summary>Runs the async function on the UI thread.</summary>
    public Task Run(Func<Task> func) => Ui.InvokeAsync(func);

    private ScreenText Draw()
    {
        if (Window != null)
            ShowShellContent();
        var page = Window == null ? null : ScreenText.CurrentPage(Window);
        if (page != null)
            RealizeTree(page);
        var screen = new ScreenText(web => web.Handler as WebViewHandler);
        screen.Draw(Window);
        return screen;
    }

    private T OnUi<T>(Func<T> func) => Ui.IsCurrent ? func() : Ui.Invoke(func).GetAwaiter().GetResult();

    /// <summary>The screen as text: tabs, title, the page's contents, open alerts and recent notices.</summary>
    public string Screen() => OnUi(() =>
    {
        var text = new StringBuilder();
        foreach (var line in Draw().Lines)
            text.AppendLine(line);
        foreach (var alert in Alerts)
            text.AppendLine(alert.ToString());
        lock (_notices)
            foreach (var notice in _notices.Skip(_noticesShownFrom))
                text.AppendLine(notice);
        return text.ToString();
    });

    /// <summary>The controls on screen now, numbered as <see cref="Screen"/> shows them.</summary>
    public IReadOnlyList<Control> Controls() => OnUi(() => Draw().Controls);

    /// <summary>Waits until the screen shows the text (ignoring case); false when the time runs out first.</summary>
    public async Task<bool> WaitFor(string text, TimeSpan timeout)
    {
        var until = DateTime.UtcNow + timeout;
        while (true)
        {
            if (Screen().Contains(text, StringComparison.OrdinalIgnoreCase))
                return true;
            if (DateTime.UtcNow > until)
                return false;
            await Task.Delay(100);
        }
    }

    /// <summary>Waits until the screen has stayed the same for the quiet time (at most the limit).</summary>
    public async Task Settle(TimeSpan? quiet = null, TimeSpan? limit = null)
    {
        var until = DateTime.UtcNow + (limit ?? TimeSpan.FromSeconds(10));
        var last = Screen();
        var since = DateTime.UtcNow;
        while (DateTime.UtcNow < until && DateTime.UtcNow - since < (quiet ?? TimeSpan.FromMilliseconds(500)))
        {
            await Task.Delay(50);
            var now = Screen();
            if (now != last)
            {
                last = now;
                since = DateTime.UtcNow;
            }
        }
    }

    private void Notify(string line, bool print = true)
    {
        lock (_notices) _notices.Add(line);
        if (print)
            (_console?.Inner ?? Console.Out).WriteLine(line);
    }

    /// <summary>Leaves the notices shown so far off later screens (each touch does, and a console once it has shown them).</summary>
    public void NoticesShown()
    {
        lock (_notices) _noticesShownFrom = _notices.Count;
    }

    private void ShowAlert(OpenAlert alert)
    {
        lock (_alerts) _alerts.Add(alert);
    }

    private void CloseAlert(OpenAlert alert)
    {
        lock (_alerts) _alerts.Remove(alert);
    }

    #endregion

    #region Touches

    private static Control Find(IReadOnlyList<Control> controls, string text, Func<Control, bool> kind)
    {
        var number = text.TrimStart('#');
        var candidates = controls.Where(kind).ToList();
        return candidates.FirstOrDefault(c => string.Equals(c.Text?.Trim(), text, StringComparison.OrdinalIgnoreCase))
            ?? (int.TryParse(number, out var n) ? candidates.FirstOrDefault(c => c.Number == n) : null)
            ?? candidates.FirstOrDefault(c => c.Text?.Contains(text, StringComparison.OrdinalIgnoreCase) == true)
            ?? throw new InvalidOperationException($"Nothing to touch named \"{text}\" on screen.");
    }

    /// <summary>Taps the button, link, list item, pin, toolbar item or web button with that text or number; with an alert open, answers it.</summary>
    public Task Tap(string text) => Ui.InvokeAsync(async () =>
    {
        NoticesShown();
        if (Alerts.Count > 0)
        {
            AnswerTop(text);
            return;
        }
        var control = Find(Draw().Controls, text, c => c.TapAction != null);
        await control.TapAction();
    });

    /// <summary>Types the text into the entry (or picks it in the picker) found by its placeholder, label or number.</summary>
    public Task Type(string target, string text) => Ui.Invoke(() =>
    {
        NoticesShown();
        Find(Draw().Controls, target, c => c.TypeAction != null).TypeAction(text);
    });

    /// <summary>Presses the button of the open alert with that text.</summary>
    public Task Answer(string button) => Ui.Invoke(() =>
    {
        NoticesShown();
        AnswerTop(button);
    });

    private void AnswerTop(string button)
    {
        var alert = Alerts.LastOrDefault() ?? throw new InvalidOperationException("No alert is open.");
        var chosen = alert.Buttons.FirstOrDefault(b => string.Equals(b, button, StringComparison.OrdinalIgnoreCase))
            ?? throw new InvalidOperationException($"The alert has no button \"{button}\"; it has {string.Join(", ", alert.Buttons)}.");
        alert.Answer(chosen);
    }

    /// <summary>Swipes the shown carousel one item, as a finger does: "left" brings the next item, "right" the one before.</summary>
    public Task Swipe(string direction) => Ui.Invoke(() =>
    {
        NoticesShown();
        var carousel = Shown<CarouselView>().FirstOrDefault() ?? throw new InvalidOperationException("No carousel on screen.");
        var items = carousel.ItemsSource?.Cast<object>().ToList() ?? new();
        var step = direction.ToLowerInvariant() switch { "left" => 1, "right" => -1, _ => throw new ArgumentException("swipe left|right") };
        var position = (carousel.CurrentItem == null ? carousel.Position : items.IndexOf(carousel.CurrentItem)) + step;
        if (carousel.Loop && items.Count > 0)
            position = (position + items.Count) % items.Count;
        if (position < 0 || position >= items.Count)
            return;
        carousel.Position = position;
        carousel.CurrentItem = items[position];
    });

    /// <summary>Touches the tab with that title, as the tab bar does.</summary>
    public Task Tab(string name) => Ui.Invoke(() =>
    {
        NoticesShown();
        var shell = Window.Page as Shell ?? throw new InvalidOperationException("The app shows no tabs.");
        var section = shell.CurrentItem?.Items.FirstOrDefault(s => string.Equals(s.Title, name, StringComparison.OrdinalIgnoreCase))
            ?? throw new InvalidOperationException($"No tab \"{name}\" on screen.");
        ((IShellItemController)shell.CurrentItem).ProposeSection(section, true);
    });

    /// <summary>Goes back: closes the top modal page, or pops the current tab's page (the navigation bar's back button).</summary>
    public Task Back() => Ui.InvokeAsync(async () =>
    {
        NoticesShown();
        var shell = Window.Page as Shell;
        var navigation = shell?.Navigation ?? Window.Navigation;
        if (navigation.ModalStack.Count > 0)
            await navigation.PopModalAsync();
        else if (Shell.GetBackButtonBehavior(ScreenText.CurrentPage(Window))?.Command is { } command)
            command.Execute(Shell.GetBackButtonBehavior(ScreenText.CurrentPage(Window)).CommandParameter);
        else if (shell?.CurrentItem?.CurrentItem?.Navigation.NavigationStack.Count > 1)
            await shell.GoToAsync("..");
        else
            throw new InvalidOperationException("There is nothing to go back to.");
    });

    #endregion

    #region Web view

    /// <summary>The views of that kind visible on the current page.</summary>
    private IEnumerable<T> Shown<T>() where T : Element =>
        ScreenText.CurrentPage(Window) is { } page ? ScreenText.Visible<T>(page) : Enumerable.Empty<T>();

    private WebViewHandler ShownWeb() =>
        Shown<WebView>().Select(w => w.Handler).OfType<WebViewHandler>().FirstOrDefault() ?? throw new InvalidOperationException("No web page on screen.");

    /// <summary>Types the value into the web page's form field with that id, name or label.</summary>
    public Task Fill(string field, string value) => Ui.Invoke(() =>
    {
        NoticesShown();
        if (!ShownWeb().Fill(field, value))
            throw new InvalidOperationException($"The web page has no field \"{field}\".");
    });

    /// <summary>Submits the web page's form, with the named button or its first submit button.</summary>
    public Task Submit(string button = null) => Ui.Invoke(() =>
    {
        NoticesShown();
        if (!ShownWeb().Press(button))
            throw new InvalidOperationException("The web page has no form to submit" + (button == null ? "." : $" with \"{button}\"."));
    });

    #endregion

    public void Dispose()
    {
        lock (ConsoleLock)
            if (_console != null)
                _console.Listener = null;
        // The app goes to the background before the phone closes it, so it stops its own work (OnSleep).
        try { Sleep().Wait(TimeSpan.FromSeconds(5)); }
        catch (AggregateException) { }
        try { Ui.Invoke(() => (MauiApp as IDisposable)?.Dispose()).Wait(TimeSpan.FromSeconds(5)); }
        catch (AggregateException) { }
        Ui.Dispose();
    }

    private sealed class PlatformApplication : IPlatformApplication
    {
        public PlatformApplication(IServiceProvider services) => Services = services;

        public IServiceProvider Services { get; }

        public IApplication Application { get; set; }
    }

    /// <summary>The console as the app writes to it, a line at a time; snackbar lines become notices.</summary>
    private sealed class NoticeWriter : TextWriter
    {
        private readonly StringBuilder _line = new();

        public NoticeWriter(TextWriter inner) => Inner = inner;

        public TextWriter Inner { get; }

        public Action<string> Listener { get; set; }

        public override Encoding Encoding => Inner.Encoding;

        public override void Write(char value)
        {
            // Nothing is called out while the line is locked: the writer beneath has locks of its own.
            string line = null;
            lock (_line)
            {
                if (value == '\n')
                {
                    line = _line.ToString().TrimEnd('\r');
                    _line.Clear();
                }
                else
                    _line.Append(value);
            }
            // A snackbar's line is shown on the phone's screen instead; every other line goes through whole.
            if (line != null && line.StartsWith("[Snackbar]") && Listener is { } listener)
                listener(line);
            else if (line != null)
                Inner.WriteLine(line);
        }

        public override void Write(string value)
        {
            foreach (var c in value ?? "")
                Write(c);
        }

        public override void WriteLine(string value) => Write((value ?? "") + "\n");

        public override void Flush() => Inner.Flush();
    }
}
