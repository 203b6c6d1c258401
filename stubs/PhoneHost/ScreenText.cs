// Stands in for the phone's screen: draws the shown page as lines of text and finds what a finger can touch.
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls.Maps;

namespace PhoneHost;

/// <summary>Something on screen the user can touch or type into.</summary>
public sealed class Control
{
    internal Control(int number, string kind, string text, Func<Task> tap, Action<string> type)
    {
        Number = number;
        Kind = kind;
        Text = text;
        TapAction = tap;
        TypeAction = type;
    }

    public int Number { get; }

    /// <summary>button, link, entry, switch, item, pin, toolbar, picker, web-button…</summary>
    public string Kind { get; }

    public string Text { get; }

    internal Func<Task> TapAction { get; }

    internal Action<string> TypeAction { get; }
}

/// <summary>One drawing of the page: its lines and the controls on it, numbered in order.</summary>
internal sealed class ScreenText
{
    private static readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> RealizedItems = new();
    private static readonly MethodInfo SendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)!;

    private readonly Func<WebView, WebViewHandler> _webHandler;
    private bool _disabled;

    public List<string> Lines { get; } = new();

    public List<Control> Controls { get; } = new();

    public ScreenText(Func<WebView, WebViewHandler> webHandler) => _webHandler = webHandler;

    /// <summary>The page the user sees: the top modal page, else the shell's current page.</summary>
    public static Page CurrentPage(Window window)
    {
        var root = window?.Page;
        var modal = (root as Shell)?.Navigation.ModalStack.LastOrDefault() ?? window?.Navigation.ModalStack.LastOrDefault();
        var page = modal ?? (root is Shell shell ? shell.CurrentPage : root);
        while (page is IPageContainer<Page> container && container.CurrentPage != null && container.CurrentPage != page)
            page = container.CurrentPage;
        return page;
    }

    public void Draw(Window window)
    {
        var page = CurrentPage(window);
        if (window?.Page is Shell shell && page != null && !shell.Navigation.ModalStack.Contains(page))
        {
            var sections = shell.CurrentItem?.Items.Where(s => s.IsVisible).ToList() ?? new();
            if (sections.Count > 1 && Shell.GetTabBarIsVisible(page))
                Lines.Add("Tabs: " + string.Join(" | ", sections.Select(s => s == shell.CurrentItem.CurrentItem ? "*" + s.Title + "*" : s.Title)));
            if (shell.CurrentItem?.CurrentItem?.Navigation.NavigationStack.Count > 1 && Shell.GetNavBarIsVisible(page))
                Lines.Add("< Back");
        }
        if (page == null)
        {
            Lines.Add("(nothing on screen)");
            return;
        }
        Lines.Add($"== {(string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title)} ==");
        foreach (var item in page.ToolbarItems)
            Add("toolbar", item.Text, "", () => { ((IMenuItemController)item).Activate(); return Task.CompletedTask; });
        Walk(page, "  ");
    }

    private void Add(string kind, string text, string indent, Func<Task> tap = null, Action<string> type = null, string shown = null)
    {
        var control = new Control(Controls.Count + 1, kind, text, tap, type);
        // A disabled control is still listed and numbered, but touching it or typing into it
        // throws. On the phone, touching a disabled control is silently ignored.
        if (_disabled)
            control = new Control(control.Number, kind, text, tap == null ? null : () => throw new InvalidOperationException($"\"{text}\" is disabled."), type == null ? null : _ => throw new InvalidOperationException($"\"{text}\" is disabled."));
        Controls.Add(control);
        Lines.Add($"{indent}{control.Number}) {shown ?? "[" + text + "]"}");
    }

    private static string LabelText(Label label) =>
        label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;

    private static IEnumerable<TapGestureRecognizer> Taps(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>();

    private static Task Tap(TapGestureRecognizer tap, View sender)
    {
        SendTapped.Invoke(tap, new object[] { sender, null });
        return Task.CompletedTask;
    }

    /// <summary>All the text inside a view, for a container that is touched as one.</summary>
    private static IEnumerable<string> Texts(Element element)
    {
        if (element is VisualElement { IsVisible: false })
            yield break;
        switch (element)
        {
            case Label label: yield return LabelText(label); break;
            case Button button: yield return button.Text; break;
            case Entry entry: yield return entry.Text ?? entry.Placeholder; break;
        }
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
            foreach (var text in Texts(child))
                yield return text;
    }

    /// <summary>The views of that kind that are visible in the element, itself included.</summary>
    public static IEnumerable<T> Visible<T>(Element element) where T : Element =>
        element is VisualElement { IsVisible: false } ? Enumerable.Empty<T>()
        : (element is T view ? new[] { view } : Enumerable.Empty<T>()).Concat(((IVisualTreeElement)element).GetVisualChildren().OfType<Element>().SelectMany(Visible<T>));

    /// <summary>The pictures inside a view touched as one, by their file names.</summary>
    private static IEnumerable<string> Pictures(Element element) =>
        Visible<Image>(element).Select(image => (image.Source as FileImageSource)?.File).Where(file => file != null);

    private void Walk(Element element, string indent)
    {
        if (element is VisualElement { IsVisible: false })
            return;
        var disabled = element is VisualElement { IsEnabled: false } ? " (disabled)" : "";
        _disabled = disabled.Length > 0;

        // A view with a tap gesture is drawn and touched as one link holding all its text, and
        // nothing inside it is drawn on its own. So a button inside such a view cannot be touched
        // here, as it could be on the phone.
        if (element is View view && element is not Label && Taps(view).FirstOrDefault() is { } containerTap)
        {
            var text = string.Join(" ", Texts(view).Where(t => !string.IsNullOrWhiteSpace(t)));
            var name = text.Length > 0 ? text : view.GetType().Name;
            Add("link", name, indent, () => Tap(containerTap, view), shown: $"[{name}]" + string.Concat(Pictures(view).Select(p => $" (image {p})")));
            return;
        }

        switch (element)
        {
            case Label label:
                var spanTaps = label.FormattedText?.Spans.Where(s => s.GestureRecognizers.OfType<TapGestureRecognizer>().Any()).ToList();
                if (Taps(label).FirstOrDefault() is { } labelTap)
                    Add("link", LabelText(label), indent, () => Tap(labelTap, label));
                else if (spanTaps?.Count > 0)
                {
                    Lines.Add(indent + LabelText(label));
                    foreach (var span in spanTaps)
                        Add("link", span.Text, indent + "  ", () => Tap(span.GestureRecognizers.OfType<TapGestureRecognizer>().First(), label));
                }
                else if (!string.IsNullOrWhiteSpace(LabelText(label)) && !NamesToggle(label))
                    Lines.Add(indent + LabelText(label));
                return;
            case Button button:
                Add("button", button.Text, indent, () => Press(button), shown: $"[{button.Text}]{disabled}");
                return;
            case ImageButton imageButton:
                var name = (imageButton.Source as FileImageSource)?.File ?? "image";
                Add("button", name, indent, () => Press(imageButton), shown: $"[image {name}]{disabled}");
                return;
            case InputView input when input is Entry or Editor or SearchBar:
                // An entry without a placeholder is named by the text just above it.
                var placeholder = !string.IsNullOrEmpty(input.Placeholder) ? input.Placeholder
                    : Lines.LastOrDefault() is { } above && !System.Text.RegularExpressions.Regex.IsMatch(above, @"^(\s*(- )?\d+\) |==)") ? above.Trim() : "";
                var shownText = input is Entry { IsPassword: true } ? new string('*', input.Text?.Length ?? 0) : input.Text;
                Add("entry", placeholder, indent, type: text => TypeInto(input, text), shown: $"{input.GetType().Name} \"{placeholder}\": {shownText}{disabled}");
                return;
            case Switch toggle:
                Add("switch", SiblingText(toggle) ?? "switch", indent, () => { toggle.IsToggled = !toggle.IsToggled; return Task.CompletedTask; }, shown: $"switch {(toggle.IsToggled ? "on" : "off")} {SiblingText(toggle)}");
                return;
            case CheckBox check:
                Add("checkbox", SiblingText(check) ?? "checkbox", indent, () => { check.IsChecked = !check.IsChecked; return Task.CompletedTask; }, shown: $"checkbox [{(check.IsChecked ? "x" : " ")}] {SiblingText(check)}");
                return;
            case Picker picker:
                var options = picker.Items.ToList();
                // Text that matches no option gives a FindIndex of -1, which clears the selection.
                // A phone's picker offers only its options, so it cannot do that.
                Add("picker", picker.Title ?? "picker", indent, type: text => picker.SelectedIndex = options.FindIndex(o => string.Equals(o, text, StringComparison.OrdinalIgnoreCase)),
                    shown: $"picker \"{picker.Title}\": {(picker.SelectedIndex >= 0 && picker.SelectedIndex < options.Count ? options[picker.SelectedIndex] : "")} (one of: {string.Join(" | ", options)})");
                return;
            case ActivityIndicator { IsRunning: true }:
                Lines.Add(indent + "(busy…)");
                return;
            case WebView web:
                var handler = _webHandler(web);
                foreach (var line in handler?.Describe() ?? new[] { "Web page: (not loaded)" })
                    if (line.StartsWith("  [") && handler != null)
                    {
                        var text = line[3..line.LastIndexOf(']')];
                        Add("web-button", text, indent + "  ", () => { handler.Press(text); return Task.CompletedTask; }, shown: line.Trim());
                    }
                    else
                        Lines.Add(indent + line);
                return;
            case Microsoft.Maui.Controls.Maps.Map map:
                // A tap on the map reports the centre of the visible region, or a default Location
                // when there is none. A real map reports the point that was touched.
                Add("map", "map", indent, () => { map.SendMapClick(map.VisibleRegion?.Center ?? new Microsoft.Maui.Devices.Sensors.Location()); return Task.CompletedTask; }, shown: $"Map ({map.Pins.Count} pins)");
                foreach (var pin in map.Pins.ToList())
                    Add("pin", pin.Label, indent + "  ", () => { pin.SendMarkerClick(); return Task.CompletedTask; }, shown: $"pin {pin.Label} — {pin.Address}");
                return;
            case ItemsView items:
                DrawItems(items, indent);
                return;
        }

        var children = ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>();
        // A grid is read row by row, left to right, whatever order its children were added in.
        if (element is Grid)
            children = children.OrderBy(c => Grid.GetRow(c)).ThenBy(c => Grid.GetColumn(c));
        foreach (var child in children.ToList())
            Walk(child, indent);
    }

    /// <summary>The text of the labels beside a switch or check box, which name it.</summary>
    private static string SiblingText(View view)
    {
        var texts = (view.Parent as IVisualTreeElement)?.GetVisualChildren().OfType<Label>().Where(l => l.IsVisible).Select(LabelText).Where(t => !string.IsNullOrWhiteSpace(t)).ToList();
        return texts?.Count > 0 ? string.Join(" ", texts) : null;
    }

    /// <summary>True for a label shown as the name of a switch or check box beside it.</summary>
    private static bool NamesToggle(Label label) =>
        (label.Parent as IVisualTreeElement)?.GetVisualChildren().Any(c => c is Switch { IsVisible: true } or CheckBox { IsVisible: true }) == true;

    private static Task Press(IButton button)
    {
        button.Pressed();
        button.Released();
        button.Clicked();
        return Task.CompletedTask;
    }

    /// <summary>Types the text one character at a time after clearing the field, as a keyboard does; a full field takes no more.</summary>
    private static void TypeInto(InputView input, string text)
    {
        input.Text = "";
        foreach (var c in text)
            if ((input.Text?.Length ?? 0) < input.MaxLength)
                input.Text += c;
    }

    #region Lists

    private void DrawItems(ItemsView items, string indent)
    {
        var source = items.ItemsSource?.Cast<object>().ToList() ?? new();
        if (items is CarouselView carousel)
            source = carousel.CurrentItem != null ? new() { carousel.CurrentItem } : source.Take(1).ToList();
        if (items is StructuredItemsView { Header: { } header })
            DrawLoose(header, indent);
        if (source.Count == 0 && items.EmptyView != null)
            DrawLoose(items.EmptyView, indent);

        var views = Realize(items, source);
        foreach (var item in source)
        {
            var itemView = views[item];
            var before = Controls.Count;
            var lines = Lines.Count;
            Walk(itemView, indent + "  ");
            if (Controls.Count == before && items is SelectableItemsView { SelectionMode: not SelectionMode.None } selectable)
            {
                // A row without its own buttons is touched as a whole and selects its item.
                var text = string.Join(" ", Lines.Skip(lines).Select(l => l.Trim()));
                Lines.RemoveRange(lines, Lines.Count - lines);
                _disabled = !items.IsEnabled;
                var selected = selectable.SelectedItem == item || selectable.SelectedItems?.Contains(item) == true;
                Add("item", text, indent + "- ", () => { Select(selectable, item); return Task.CompletedTask; }, shown: $"[{text}]{(selected ? " (selected)" : "")}");
            }
            else if (Lines.Count > lines)
                Lines[lines] = indent + "- " + Lines[lines].TrimStart();
        }
        if (items is StructuredItemsView { Footer: { } footer })
            DrawLoose(footer, indent);
    }

    private void DrawLoose(object content, string indent)
    {
        if (content is Element element) Walk(element, indent);
        else Lines.Add(indent + content);
    }

    private static void Select(SelectableItemsView view, object item)
    {
        if (view.SelectionMode == SelectionMode.Multiple)
        {
            if (!view.SelectedItems.Remove(item))
                view.SelectedItems.Add(item);
        }
        else
            view.SelectedItem = item;
    }

    /// <summary>
    /// Makes each item's view from the item template, as the platform's list does, keeping it while
    /// its item stays in the list.
    /// </summary>
    private static Dictionary<object, View> Realize(ItemsView items, List<object> source)
    {
        // Every item in the source gets its view at once, and views are never reused for other
        // items. A platform list makes views only for the rows in sight and recycles them while
        // scrolling.
        var realized = RealizedItems.GetOrCreateValue(items);
        foreach (var gone in realized.Keys.Where(k => !source.Contains(k)).ToList())
        {
            items.RemoveLogicalChild(realized[gone]);
            realized.Remove(gone);
        }
        foreach (var item in source.Where(i => i != null && !realized.ContainsKey(i)))
        {
            var template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : items.ItemTemplate;
            var content = template?.CreateContent() ?? new Label { Text = item.ToString() };
            var itemView = content as View ?? (content as ViewCell)?.View ?? new Label { Text = item.ToString() };
            itemView.BindingContext = item;
            items.AddLogicalChild(itemView);
            realized[item] = itemView;
        }
        return realized;
    }

    #endregion
}
