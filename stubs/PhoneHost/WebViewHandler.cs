// Stands in for the phone's web view (WKWebView): loads pages over HTTP and shows their text and forms.
using System.Net;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Text.RegularExpressions;
using AngleSharp;
using AngleSharp.Dom;
using IElement = AngleSharp.Dom.IElement;
using AngleSharp.Html.Dom;

namespace PhoneHost;

/// <summary>
/// The native web view behind a MAUI WebView. It loads what the WebView's Source asks for, follows
/// redirects itself and raises Navigating (cancellable) for each address and Navigated when a page
/// has loaded, as a browser does. Each web view keeps its own cookies.
/// </summary>
internal sealed class WebViewHandler : PhoneViewHandler, IWebViewDelegate
{
    private readonly HttpClient _http;
    private CancellationTokenSource _loading;
    private IDocument _document;

    public WebViewHandler(IMauiContext context) : base(context)
    {
        // Cookies live only as long as this handler. WKWebView by default keeps them in a website
        // data store shared by the app's web views.
        _http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer(), UseCookies = true });
    }

    /// <summary>The address of the page shown; null before the first page loads.</summary>
    public string Url { get; private set; }

    private IWebView Web => (IWebView)VirtualView;

    public override void SetVirtualView(Microsoft.Maui.IElement view)
    {
        base.SetVirtualView(view);
        Web.Source?.Load(this);
    }

    public override void UpdateValue(string property)
    {
        if (property == nameof(IWebView.Source))
            Web.Source?.Load(this);
    }

    public override void Invoke(string command, object args)
    {
        switch (command)
        {
            case "Reload":
                if (Url != null) LoadUrl(Url); else Web.Source?.Load(this);
                break;
            case "Eval":
                Evaluate((string)args);
                break;
            case "EvaluateJavaScriptAsync":
                ((TaskCompletionSource<string>)args).TrySetResult(Evaluate(((EvaluateJavaScriptAsyncRequest)args).Script));
                break;
            default:
                base.Invoke(command, args);
                break;
        }
    }

    public override void DisconnectHandler()
    {
        _loading?.Cancel();
        base.DisconnectHandler();
    }

    public void LoadUrl(string url) => _ = Navigate(url, WebNavigationEvent.NewPage, null);

    public async void LoadHtml(string html, string baseUrl)
    {
        _loading?.Cancel();
        await Show(html, baseUrl ?? "about:blank");
        Web?.Navigated(WebNavigationEvent.NewPage, Url, WebNavigationResult.Success);
    }

    #region Navigation

    private async Task Navigate(string url, WebNavigationEvent navigationEvent, HttpRequestMessage request)
    {
        // A new navigation stops the one still loading, which then reports nothing.
        _loading?.Cancel();
        var loading = _loading = new CancellationTokenSource();
        var web = Web;
        while (true)
        {
            if (web.Navigating(navigationEvent, url) || loading.IsCancellationRequested)
                return;
            // Only http and https addresses load here; a file, about or custom-scheme address
            // fails. WKWebView can open file and about addresses.
            if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                web.Navigated(navigationEvent, url, WebNavigationResult.Failure);
                return;
            }

            request ??= new HttpRequestMessage(HttpMethod.Get, url);
            HttpResponseMessage response;
            string body;
            try
            {
                response = await _http.SendAsync(request, loading.Token);
                body = await response.Content.ReadAsStringAsync(loading.Token);
            }
            catch (OperationCanceledException) when (loading.IsCancellationRequested)
            {
                return;
            }
            catch (HttpRequestException ex)
            {
                if (loading.IsCancellationRequested)
                    return;
                // A failed request is shown as a made-up page carrying the error text before
                // Navigated reports failure. WKWebView shows no page of its own for such an error.
                await Show($"<title>Cannot open page</title><p>{WebUtility.HtmlEncode(ex.Message)}</p>", url);
                web.Navigated(navigationEvent, url, WebNavigationResult.Failure);
                return;
            }
            if (loading.IsCancellationRequested)
                return;

            var location = response.Headers.Location;
            if ((int)response.StatusCode is >= 300 and < 400 && location != null)
            {
                url = location.IsAbsoluteUri ? location.OriginalString : new Uri(new Uri(url), location).AbsoluteUri;
                request = null;
                continue;
            }

            await Show(body, url);
            web.Navigated(navigationEvent, url, WebNavigationResult.Success);
            return;
        }
    }

    private async Task Show(string html, string url)
    {
        // AngleSharp's default configuration neither runs the page's scripts nor loads its images,
        // styles or frames. So a page that builds its content with JavaScript shows only its
        // static HTML.
        var context = BrowsingContext.New(Configuration.Default);
        _document = await context.OpenAsync(r => r.Content(html).Address(url));
        Url = url;
    }

    #endregion

    #region The page as text and its form

    private IEnumerable<IElement> Fields => _document?.QuerySelectorAll("input, textarea, select")
        .Where(e => e.GetAttribute("type") is not ("hidden" or "submit" or "button" or "image" or "reset")) ?? Enumerable.Empty<IElement>();

    private IEnumerable<IElement> Buttons => _document?.QuerySelectorAll("button, input[type=submit], input[type=button], a[href]") ?? Enumerable.Empty<IElement>();

    private static string Text(IElement element) =>
        element is IHtmlInputElement input ? input.Value : Regex.Replace(element.TextContent, @"\s+", " ").Trim();

    private string LabelOf(IElement field) =>
        (field.Id != null ? _document.QuerySelector($"label[for='{field.Id}']") is { } label ? Text(label) : null : null)
        ?? field.GetAttribute("placeholder") ?? field.GetAttribute("name");

    /// <summary>The page: its address, title, text, form fields and buttons.</summary>
    public IEnumerable<string> Describe()
    {
        yield return "Web page: " + (Url == null ? "(loading)" : Url.Split('?')[0] + (Url.Contains('?') ? "?…" : ""));
        if (_document == null)
            yield break;
        if (!string.IsNullOrWhiteSpace(_document.Title))
            yield return "  # " + _document.Title.Trim();
        var skip = new[] { "SCRIPT", "STYLE", "NOSCRIPT", "TEMPLATE", "TITLE", "BUTTON", "A", "LABEL", "OPTION", "SELECT", "TEXTAREA" };
        var walker = _document.CreateTreeWalker(_document.Body ?? (INode)_document.DocumentElement, FilterSettings.Text);
        for (var node = walker.ToNext(); node != null; node = walker.ToNext())
        {
            if (node.GetAncestors().OfType<IElement>().Any(a => skip.Contains(a.TagName) || a.HasAttribute("hidden")))
                continue;
            var text = Regex.Replace(node.TextContent, @"\s+", " ").Trim();
            if (text.Length > 0)
                yield return "  " + text;
        }
        foreach (var field in Fields)
        {
            var type = field.GetAttribute("type") ?? field.TagName.ToLowerInvariant();
            var value = field is IHtmlInputElement i ? i.Value : field is IHtmlTextAreaElement t ? t.Value : field is IHtmlSelectElement s ? s.Value : "";
            if (type == "password")
                value = new string('*', value?.Length ?? 0);
            yield return $"  field {field.Id ?? field.GetAttribute("name")} ({type}) \"{LabelOf(field)}\" = \"{value}\"";
        }
        foreach (var button in Buttons)
            yield return "  [" + Text(button) + "]" + (button.TagName == "A" ? " (link)" : "");
    }

    private IElement Field(string name) =>
        Fields.FirstOrDefault(f => f.Id == name) ?? Fields.FirstOrDefault(f => f.GetAttribute("name") == name)
        ?? Fields.FirstOrDefault(f => string.Equals(LabelOf(f), name, StringComparison.OrdinalIgnoreCase));

    /// <summary>Types the value into the field with that id, name or label.</summary>
    public bool Fill(string name, string value)
    {
        switch (Field(name))
        {
            case IHtmlInputElement input when input.Type is "checkbox" or "radio": input.IsChecked = value is "true" or "on" or "checked" or "1"; return true;
            case IHtmlInputElement input: input.Value = value; return true;
            case IHtmlTextAreaElement area: area.Value = value; return true;
            case IHtmlSelectElement select: select.Value = select.Options.FirstOrDefault(o => o.Text.Trim() == value)?.Value ?? value; return true;
            default: return false;
        }
    }

    /// <summary>Presses the button or link with that text, id or name; without one, the first form's submit button.</summary>
    public bool Press(string text)
    {
        var button = text == null
            ? _document?.QuerySelector("form button:not([type=button]):not([type=reset]), form input[type=submit]")
            : Buttons.FirstOrDefault(b => string.Equals(Text(b), text, StringComparison.OrdinalIgnoreCase) || b.Id == text || b.GetAttribute("name") == text);
        if (button == null && text == null && _document?.QuerySelector("form") is IHtmlFormElement lone)
            return Submit(lone, null);
        return button switch
        {
            IHtmlAnchorElement link => Follow(link.Href),
            IHtmlButtonElement { Form: { } form } b when b.Type != "button" => Submit(form, (IHtmlElement)b),
            IHtmlInputElement { Form: { } form } i when i.Type == "submit" => Submit(form, i),
            _ => false
        };
    }

    private bool Follow(string url)
    {
        LoadUrl(url);
        return true;
    }

    private bool Submit(IHtmlFormElement form, IHtmlElement submitter)
    {
        var submission = form.GetSubmission(submitter);
        var url = submission.Target.Href;
        HttpRequestMessage request = null;
        if (submission.Method == AngleSharp.Io.HttpMethod.Post)
        {
            var body = new MemoryStream();
            submission.Body?.CopyTo(body);
            request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(body.ToArray()) };
            request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(submission.MimeType ?? "application/x-www-form-urlencoded");
        }
        _ = Navigate(url, WebNavigationEvent.NewPage, request);
        return true;
    }

    #endregion

    #region Script

    private static readonly Regex ElementRef = new(@"document\.getElementById\(\s*(['""])(?<id>[^'""]*)\1\s*\)");
    private static readonly Regex Assign = new(ElementRef + @"\.value\s*=\s*(?<value>""(?:[^""\\]|\\.)*""|'(?:[^'\\]|\\.)*')");
    private static readonly Regex Click = new(ElementRef + @"\.click\(\s*\)");
    /// <summary>A script's value: the literal that ends the branch it takes, as in "if (…) { …; true; } else { false; }".</summary>
    private static readonly Regex Value = new(@"(?<then>true|false);\s*\}\s*else\s*\{\s*(?<otherwise>true|false);\s*\}\s*$");

    /// <summary>
    /// Runs the little script a sign-in form takes: an optional if(...) over getElementById look-ups,
    /// then value assignments of string literals and click() calls. Gives what a browser would
    /// answer for such a script: the true or false that ends the branch taken, else nothing.
    /// </summary>
    private string Evaluate(string script)
    {
        // A script of any other shape does nothing here and gives null or the literal that ends
        // it. WKWebView would run the JavaScript and answer with its actual result.
        if (_document == null)
            return null;
        // MAUI hands the platform the script wrapped as try{eval('…')}catch(e){'null'}; with its quotes escaped.
        var wrapped = Regex.Match(script, @"^try\{(?:JSON\.stringify\()?eval\('(?<s>.*)'\)\)?\}catch\(e\)\{'null'\};$", RegexOptions.Singleline);
        if (wrapped.Success)
            script = Regex.Unescape(wrapped.Groups["s"].Value);
        var guard = Regex.Match(script, @"^\s*if\s*\((?<cond>[^{]*)\)\s*\{");
        var ending = Value.Match(script);
        if (guard.Success && ElementRef.Matches(guard.Groups["cond"].Value).Any(m => _document.GetElementById(m.Groups["id"].Value) == null))
            return ending.Success ? ending.Groups["otherwise"].Value : null;
        foreach (Match assign in Assign.Matches(script))
        {
            var literal = assign.Groups["value"].Value;
            var value = literal.StartsWith('\'') ? Regex.Unescape(literal[1..^1]) : JsonSerializer.Deserialize<string>(literal);
            if (_document.GetElementById(assign.Groups["id"].Value) is IHtmlInputElement input) input.Value = value;
            else if (_document.GetElementById(assign.Groups["id"].Value) is IHtmlTextAreaElement area) area.Value = value;
        }
        foreach (Match click in Click.Matches(script))
        {
            var element = _document.GetElementById(click.Groups["id"].Value);
            if (element != null)
                Press(element.Id);
        }
        return ending.Success ? ending.Groups["then"].Value : null;
    }

    #endregion
}
