// Stands in for the phone's own settings: where it keeps its storage, where it is, what it allows.
using System.Globalization;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;

namespace PhoneHost;

/// <summary>
/// The phone's settings, from command-line options (--name value) or environment variables
/// (PHONE_NAME, upper case, dashes as underscores); options win.
/// </summary>
public sealed class PhoneSettings
{
    /// <summary>The JSON file holding Preferences and SecureStorage.</summary>
    public string StorePath { get; set; } = Path.Combine(Path.GetTempPath(), "phonehost", "device.json");

    /// <summary>Empties the store before the app starts, as a fresh install.</summary>
    public bool Fresh { get; set; }

    /// <summary>Where the phone is; null when it has no fix.</summary>
    public Location Location { get; set; } = new Location(43.07, -89.40);

    public PermissionStatus LocationPermission { get; set; } = PermissionStatus.Granted;

    public bool Online { get; set; } = true;

    /// <summary>The phone's language and region, as the app formats dates and prices.</summary>
    public string Culture { get; set; } = "en-US";

    /// <summary>What the phone answers to a push access request (a Shiny AccessState name).</summary>
    public string PushAccess { get; set; } = "Available";

    public static PhoneSettings From(string[] args)
    {
        var settings = new PhoneSettings();
        string Read(string name)
        {
            var i = Array.FindIndex(args, a => a == "--" + name);
            if (i >= 0)
                return i + 1 < args.Length && !args[i + 1].StartsWith("--") ? args[i + 1] : "true";
            return Environment.GetEnvironmentVariable("PHONE_" + name.Replace('-', '_').ToUpperInvariant());
        }

        if (Read("store") is { } store) settings.StorePath = store;
        if (Read("fresh") is { } fresh) settings.Fresh = bool.Parse(fresh);
        if (Read("location") is { } location) settings.Location = ParseLocation(location);
        if (Read("location-permission") is { } permission) settings.LocationPermission = Enum.Parse<PermissionStatus>(permission, true);
        if (Read("offline") is { } offline) settings.Online = !bool.Parse(offline);
        if (Read("push") is { } push) settings.PushAccess = push;
        if (Read("culture") is { } culture) settings.Culture = culture;
        return settings;
    }

    /// <summary>"43.07,-89.40", or "none" for no fix.</summary>
    public static Location ParseLocation(string text)
    {
        if (string.Equals(text, "none", StringComparison.OrdinalIgnoreCase))
            return null;
        var parts = text.Split(',');
        return new Location(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
    }
}
