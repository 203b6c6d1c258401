using System.Net;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.Maui.Storage;
using VelraTra.Core.Services;
using VelraTra.Services;
using Xunit;

namespace VelraTra.Tests;

/// <summary>
/// Tests that use <see cref="GatewayFixture"/> join this collection: they share one stand-in (its
/// state carries over from test to test) and run one at a time, since the app's settings and the
/// device storage they use are process-wide.
/// </summary>
[CollectionDefinition(Name)]
public class GatewayCollection : ICollectionFixture<GatewayFixture>
{
    public const string Name = "Gateway";
}

/// <summary>
/// The gateway and identity stand-in (stubs/Gateway), started in the test process on a free
/// loopback port with a fresh seed. The app's own settings point at it through their
/// VELRATRA_BaseGatewayUrl and VELRATRA_IdentityUrl overrides, and the phone's secure storage and
/// preferences are kept in memory.
/// </summary>
public class GatewayFixture : IAsyncLifetime
{
    private WebApplication _app;

    /// <summary>The gateway's base URL, e.g. "http://127.0.0.1:40123/".</summary>
    public string BaseUrl { get; private set; }

    /// <summary>The identity server's base URL: BaseUrl + "identity/".</summary>
    public string IdentityUrl => BaseUrl + "identity/";

    /// <summary>The app's own settings service, reading the overrides set for this stand-in.</summary>
    public IAppConfigurationService Configuration { get; } = new AppConfigurationService();

    public async Task InitializeAsync()
    {
        _app = Gateway.GatewayServer.Build(new[] { "--urls", "http://127.0.0.1:0" });
        await _app.StartAsync();
        BaseUrl = _app.Urls.First().TrimEnd('/') + "/";
        Environment.SetEnvironmentVariable("VELRATRA_BaseGatewayUrl", BaseUrl);
        Environment.SetEnvironmentVariable("VELRATRA_IdentityUrl", IdentityUrl);
        DeviceStorage.Install();
    }

    public async Task DisposeAsync()
    {
        Environment.SetEnvironmentVariable("VELRATRA_BaseGatewayUrl", null);
        Environment.SetEnvironmentVariable("VELRATRA_IdentityUrl", null);
        await _app.DisposeAsync();
    }

    /// <summary>
    /// Signs in on the identity server's page as a browser would: opens the authorization URL the
    /// app built, posts its form with the user name and password, and returns the redirect to the
    /// app (the URL holding the code), or null when the page refuses the password.
    /// </summary>
    public async Task<string> SignIn(string authorizationUrl, string username, string password)
    {
        using var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        var page = await browser.GetStringAsync(authorizationUrl);
        var action = WebUtility.HtmlDecode(Regex.Match(page, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
        var fields = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]*)\" value=\"([^\"]*)\">")
            .Select(m => KeyValuePair.Create(WebUtility.HtmlDecode(m.Groups[1].Value), WebUtility.HtmlDecode(m.Groups[2].Value)))
            .Append(KeyValuePair.Create("Username", username))
            .Append(KeyValuePair.Create("Password", password))
            .Append(KeyValuePair.Create("button", "login"));

        using var response = await browser.PostAsync(new Uri(new Uri(authorizationUrl), action), new FormUrlEncodedContent(fields));
        return response.StatusCode is HttpStatusCode.Redirect or HttpStatusCode.Found ? response.Headers.Location?.OriginalString : null;
    }

    /// <summary>
    /// The phone's SecureStorage and Preferences, in memory, set as the Essentials defaults the way
    /// each platform sets its own (their internal SetDefault).
    /// </summary>
    private sealed class DeviceStorage : ISecureStorage, IPreferences
    {
        private readonly Dictionary<string, object> _values = new();

        public static void Install()
        {
            var storage = new DeviceStorage();
            foreach (var type in new[] { typeof(SecureStorage), typeof(Preferences) })
                type.GetMethod("SetDefault", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)!.Invoke(null, new object[] { storage });
        }

        public Task<string> GetAsync(string key) => Task.FromResult(_values.GetValueOrDefault("secure:" + key) as string);

        public Task SetAsync(string key, string value)
        {
            _values["secure:" + key] = value;
            return Task.CompletedTask;
        }

        bool ISecureStorage.Remove(string key) => _values.Remove("secure:" + key);

        public void RemoveAll() => _values.Keys.Where(k => k.StartsWith("secure:")).ToList().ForEach(k => _values.Remove(k));

        public bool ContainsKey(string key, string sharedName = null) => _values.ContainsKey(sharedName + ":" + key);

        void IPreferences.Remove(string key, string sharedName) => _values.Remove(sharedName + ":" + key);

        public void Clear(string sharedName = null) => _values.Keys.Where(k => k.StartsWith(sharedName + ":")).ToList().ForEach(k => _values.Remove(k));

        public void Set<T>(string key, T value, string sharedName = null) => _values[sharedName + ":" + key] = value;

        public T Get<T>(string key, T defaultValue, string sharedName = null) =>
            _values.TryGetValue(sharedName + ":" + key, out var value) ? (T)value : defaultValue;
    }
}
