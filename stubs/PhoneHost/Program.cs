// Stands in for the phone's screen and touch: a console over Phone, reading commands from standard input.
using System.Text.RegularExpressions;
using PhoneHost;

// Runs a console loop over a Phone. Each input line is split into words, with a quoted run
// counting as one word. The first word picks a command, which is acted on through the phone; the
// phone then settles and the screen is drawn again. A failing command prints its message instead
// of ending the loop. Quit, or the end of input, disposes the phone.
const string Help = """
Commands (text may be "quoted"; a number picks the control shown with it):
  show                      draw the screen again (also: refresh, or an empty line)
  tap <text|n>              touch a button, link, list item, pin, toolbar item or web button
  type <entry|n> <text>     type into the entry with that placeholder or label (or pick in a picker)
  answer <button>           answer the open alert
  tab <name>                switch tab
  swipe left|right          move the shown carousel to the next (left) or previous (right) item
  back                      go back (close a modal page or pop the page)
  fill <field> <value>      type into the web page's form field (id, name or label)
  submit [button]           submit the web page's form
  wait <text> [seconds]     wait until the screen shows the text
  location <lat,lng|none>   move the phone
  network on|off            turn the phone's network on or off
  permission granted|denied allow or refuse the app location (as in the phone's settings)
  sleep | resume            leave the app and come back
  quit
""";

// Screens go straight to the console, past the phone's watch for the app's snackbar lines.
var console = Console.Out;
var phone = new Phone(PhoneSettings.From(args));
await phone.Start();
await phone.Settle();
Show();

while (Console.ReadLine() is { } line)
{
    var words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
    var command = words.FirstOrDefault()?.ToLowerInvariant() ?? "show";
    var rest = string.Join(" ", words.Skip(1));
    try
    {
        switch (command)
        {
            case "show" or "refresh": break;
            case "tap": await phone.Tap(rest); break;
            case "type": await TypeInto(words.Skip(1).ToList()); break;
            case "answer": await phone.Answer(rest); break;
            case "tab": await phone.Tab(rest); break;
            case "swipe": await phone.Swipe(rest); break;
            case "back": await phone.Back(); break;
            case "fill": await phone.Fill(words[1], string.Join(" ", words.Skip(2))); break;
            case "submit": await phone.Submit(words.Count > 1 ? rest : null); break;
            case "wait":
                var seconds = words.Count > 2 && double.TryParse(words[^1], out var s) ? s : 10;
                var text = words.Count > 2 && double.TryParse(words[^1], out _) ? string.Join(" ", words.Skip(1).SkipLast(1)) : rest;
                if (!await phone.WaitFor(text, TimeSpan.FromSeconds(seconds)))
                    Console.WriteLine($"(\"{text}\" did not show)");
                break;
            case "location": phone.Device.MoveTo(PhoneSettings.ParseLocation(rest)); break;
            case "network": phone.Device.SetOnline(rest == "on"); break;
            case "permission": phone.Settings.LocationPermission = Enum.Parse<Microsoft.Maui.ApplicationModel.PermissionStatus>(rest, true); break;
            case "sleep": await phone.Sleep(); break;
            case "resume": await phone.Resume(); break;
            case "help": Console.WriteLine(Help); continue;
            case "quit" or "exit": phone.Dispose(); return;
            default: Console.WriteLine("Unknown command. " + Help); continue;
        }
        await phone.Settle();
    }
    catch (Exception ex) when (ex is InvalidOperationException or FormatException or ArgumentException)
    {
        Console.WriteLine("! " + ex.Message);
    }
    Show();
}
phone.Dispose();

// Draws the screen; its notices are left off the screens after it.
void Show()
{
    console.WriteLine(phone.Screen());
    phone.NoticesShown();
}

// "type First Name Jo": the longest run of leading words naming an entry is the target, the rest the text.
async Task TypeInto(List<string> words)
{
    var entries = phone.Controls().Where(c => c.Kind is "entry" or "picker").ToList();
    for (var n = words.Count - 1; n >= 1; n--)
    {
        var target = string.Join(" ", words.Take(n));
        if (int.TryParse(target.TrimStart('#'), out _) || entries.Any(e => string.Equals(e.Text?.Trim(), target, StringComparison.OrdinalIgnoreCase)))
        {
            await phone.Type(target, string.Join(" ", words.Skip(n)));
            return;
        }
    }
    if (words.Count < 2)
        throw new ArgumentException("type <entry> <text>");
    await phone.Type(words[0], string.Join(" ", words.Skip(1)));
}
