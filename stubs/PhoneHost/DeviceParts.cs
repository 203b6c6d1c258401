// Stands in for the phone's device services behind MAUI Essentials (storage, network, location, app info, other apps).
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace PhoneHost;

/// <summary>
/// The phone's device parts. Installed as the Essentials defaults through their internal
/// SetDefault/SetCurrent methods, which is how each platform's own implementation is set.
/// </summary>
public sealed class DeviceParts : IPreferences, ISecureStorage, IConnectivity, IGeolocation, IAppInfo, IDeviceInfo,
    ILauncher, IBrowser, IEmail, IPhoneDialer, IFileSystem
{
    private readonly PhoneSettings _settings;
    private readonly Action<string> _notify;
    private readonly object _lock = new();
    private readonly Dictionary<string, Dictionary<string, string>> _store;
    private readonly Assembly _appAssembly;

    public DeviceParts(PhoneSettings settings, Assembly appAssembly, Action<string> notify)
    {
        _settings = settings;
        _appAssembly = appAssembly;
        _notify = notify;
        if (settings.Fresh && File.Exists(settings.StorePath))
            File.Delete(settings.StorePath);
        _store = File.Exists(settings.StorePath)
            ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(settings.StorePath))
            : new();
    }

    /// <summary>Sets these parts as the Essentials defaults and the main thread as the UI thread.</summary>
    public void Install(UiThread ui)
    {
        void Set(Type type, string method, object value) =>
            type.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, new[] { value });

        Set(typeof(Preferences), "SetDefault", this);
        Set(typeof(SecureStorage), "SetDefault", this);
        Set(typeof(Connectivity), "SetCurrent", this);
        Set(typeof(Geolocation), "SetDefault", this);
        Set(typeof(AppInfo), "SetCurrent", this);
        Set(typeof(DeviceInfo), "SetCurrent", this);
        Set(typeof(Launcher), "SetDefault", this);
        Set(typeof(Browser), "SetDefault", this);
        Set(typeof(Email), "SetDefault", this);
        Set(typeof(PhoneDialer), "SetDefault", this);
        Set(typeof(FileSystem), "SetCurrent", this);
        typeof(MainThread).GetMethod("SetCustomImplementation", BindingFlags.Static | BindingFlags.NonPublic)!
            .Invoke(null, new object[] { (Func<bool>)(() => ui.IsCurrent), (Action<Action>)(action => ui.Dispatch(action)) });
    }

    #region Storage (Preferences and SecureStorage in one JSON file)

    private string Read(string section, string key)
    {
        lock (_lock)
            return _store.TryGetValue(section, out var values) && values.TryGetValue(key, out var value) ? value : null;
    }

    private void Write(string section, Action<Dictionary<string, string>> change)
    {
        lock (_lock)
        {
            if (!_store.TryGetValue(section, out var values))
                _store[section] = values = new();
            change(values);
            Directory.CreateDirectory(StoreFolder);
            File.WriteAllText(_settings.StorePath, JsonSerializer.Serialize(_store, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    /// <summary>The folder of the store file, which also holds the app's data and cache folders.</summary>
    private string StoreFolder => Path.GetDirectoryName(Path.GetFullPath(_settings.StorePath))!;

    private static string Section(string sharedName) => "preferences" + (string.IsNullOrEmpty(sharedName) ? "" : ":" + sharedName);

    public bool ContainsKey(string key, string sharedName = null) => Read(Section(sharedName), key) != null;

    public void Remove(string key, string sharedName = null) => Write(Section(sharedName), v => v.Remove(key));

    public void Clear(string sharedName = null) => Write(Section(sharedName), v => v.Clear());

    public void Set<T>(string key, T value, string sharedName = null)
    {
        string text = value switch
        {
            null => null,
            DateTime d => d.ToBinary().ToString(CultureInfo.InvariantCulture),
            DateTimeOffset d => d.ToString("O", CultureInfo.InvariantCulture),
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => value.ToString()
        };
        Write(Section(sharedName), v => { if (text == null) v.Remove(key); else v[key] = text; });
    }

    public T Get<T>(string key, T defaultValue, string sharedName = null)
    {
        var text = Read(Section(sharedName), key);
        if (text == null)
            return defaultValue;
        object value = typeof(T) == typeof(DateTime) ? DateTime.FromBinary(long.Parse(text, CultureInfo.InvariantCulture))
            : typeof(T) == typeof(DateTimeOffset) ? DateTimeOffset.Parse(text, CultureInfo.InvariantCulture)
            : Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
        return (T)value;
    }

    public Task<string> GetAsync(string key) => Task.FromResult(Read("secure", key));

    public Task SetAsync(string key, string value)
    {
        // A null value is stored as given here, and reads back as null, where MAUI's
        // SecureStorage.SetAsync throws ArgumentNullException for a null value.
        Write("secure", v => v[key] = value);
        return Task.CompletedTask;
    }

    bool ISecureStorage.Remove(string key)
    {
        var had = Read("secure", key) != null;
        Write("secure", v => v.Remove(key));
        return had;
    }

    public void RemoveAll() => Write("secure", v => v.Clear());

    #endregion

    #region Connectivity

    /// <summary>
    /// Follows only the Online setting, giving Internet over WiFi or nothing at all, unlike MAUI,
    /// which reflects the device's real network and its cellular or other profiles.
    /// </summary>
    public NetworkAccess NetworkAccess => _settings.Online ? NetworkAccess.Internet : NetworkAccess.None;

    public IEnumerable<ConnectionProfile> ConnectionProfiles => _settings.Online ? new[] { ConnectionProfile.WiFi } : Array.Empty<ConnectionProfile>();

    public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

    /// <summary>Turns the network on or off, telling the app as the phone would.</summary>
    public void SetOnline(bool online)
    {
        _settings.Online = online;
        ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs(NetworkAccess, ConnectionProfiles));
    }

    #endregion

    #region Geolocation

    private Location CurrentLocation()
    {
        if (_settings.LocationPermission != PermissionStatus.Granted)
            throw new PermissionException("Location permission was not granted: " + _settings.LocationPermission);
        return _settings.Location == null ? null : new Location(_settings.Location) { Timestamp = DateTimeOffset.UtcNow };
    }

    public Task<Location> GetLastKnownLocationAsync() => Task.FromResult(CurrentLocation());

    /// <summary>
    /// The request's accuracy and timeout and the cancel token are ignored and the answer comes at
    /// once, whereas MAUI waits for a fix and honours both.
    /// </summary>
    public Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken) => Task.FromResult(CurrentLocation());

    public bool IsListeningForeground { get; private set; }

    public bool IsEnabled => true;

    public event EventHandler<GeolocationLocationChangedEventArgs> LocationChanged;

    /// <summary>
    /// Handlers are dropped, so this event never fires, unlike MAUI, which raises it when
    /// foreground listening fails.
    /// </summary>
    public event EventHandler<GeolocationListeningFailedEventArgs> ListeningFailed { add { } remove { } }

    public Task<bool> StartListeningForegroundAsync(GeolocationListeningRequest request)
    {
        CurrentLocation();
        IsListeningForeground = true;
        return Task.FromResult(true);
    }

    public void StopListeningForeground() => IsListeningForeground = false;

    /// <summary>Moves the phone, telling a listening app as the phone would.</summary>
    public void MoveTo(Location location)
    {
        _settings.Location = location;
        if (IsListeningForeground && location != null)
            LocationChanged?.Invoke(this, new GeolocationLocationChangedEventArgs(location));
    }

    #endregion

    #region AppInfo and DeviceInfo

    public string PackageName => _appAssembly.GetName().Name;

    public string Name => _appAssembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title ?? PackageName;

    public string VersionString => Version.ToString(3);

    public Version Version => _appAssembly.GetName().Version ?? new Version(1, 0, 0);

    /// <summary>
    /// Taken from the assembly's revision, else "1", whereas MAUI on iOS reads the bundle's
    /// CFBundleVersion.
    /// </summary>
    public string BuildString => Version.Revision > 0 ? Version.Revision.ToString(CultureInfo.InvariantCulture) : "1";

    public void ShowSettingsUI() => _notify("[Settings] the phone's settings for " + Name + " open");

    /// <summary>
    /// Always Light, whereas MAUI reports the system's current theme.
    /// </summary>
    public AppTheme RequestedTheme => AppTheme.Light;

    public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;

    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;

    public string Model => "iPhone";

    public string Manufacturer => "Apple";

    string IDeviceInfo.Name => "Phone stand-in";

    string IDeviceInfo.VersionString => "17.0";

    Version IDeviceInfo.Version => new Version(17, 0);

    public DevicePlatform Platform => DevicePlatform.iOS;

    public DeviceIdiom Idiom => DeviceIdiom.Phone;

    public DeviceType DeviceType => DeviceType.Virtual;

    #endregion

    #region Other apps (printed: the phone has no other apps to open)

    /// <summary>
    /// Every URI counts as openable, while MAUI asks the platform whether an installed app handles
    /// it.
    /// </summary>
    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

    public Task<bool> OpenAsync(Uri uri)
    {
        _notify("[Launcher] " + uri);
        return Task.FromResult(true);
    }

    public Task<bool> OpenAsync(OpenFileRequest request)
    {
        _notify("[Launcher] file " + request.File?.FullPath);
        return Task.FromResult(true);
    }

    public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);

    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
    {
        _notify("[Browser] " + uri);
        return Task.FromResult(true);
    }

    public bool IsComposeSupported => true;

    public Task ComposeAsync(EmailMessage message)
    {
        _notify($"[Email] to {string.Join(", ", message?.To ?? new())}: {message?.Subject} {message?.Body}".TrimEnd());
        return Task.CompletedTask;
    }

    public bool IsSupported => true;

    /// <summary>
    /// Any number, even null or empty, is only printed; MAUI's PhoneDialer.Open throws
    /// ArgumentNullException for those and opens the real dialer otherwise.
    /// </summary>
    public void Open(string number) => _notify("[PhoneDialer] " + number);

    #endregion

    #region FileSystem (the app's package is the folder it runs from)

    public string CacheDirectory => Directory.CreateDirectory(Path.Combine(StoreFolder, "cache")).FullName;

    public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(StoreFolder, "data")).FullName;

    public Task<Stream> OpenAppPackageFileAsync(string filename) => Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));

    public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));

    #endregion
}
