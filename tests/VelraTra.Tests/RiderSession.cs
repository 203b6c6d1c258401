using Microsoft.AspNetCore.Builder;
using PhoneHost;

namespace VelraTra.Tests;

/// <summary>
/// A rider's phone running the app from the start (MauiProgram.CreateMauiApp through the phone
/// stand-in) against its own gateway stand-in with a fresh seed, on a free loopback port.
/// </summary>
public sealed class RiderSession : IAsyncDisposable
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

    private WebApplication _gateway;

    private int _calls;

    private DateTime _quietSince;

    public Phone Phone { get; private set; }

    public string BaseUrl { get; private set; }

    /// <summary>The gateway's state, to read what the app changed there.</summary>
    public Gateway.Store Store => (Gateway.Store)_gateway.Services.GetService(typeof(Gateway.Store));

    /// <summary>Starts the gateway and the app; <paramref name="configure"/> sets the phone (location, permission, push) first.</summary>
    public static async Task<RiderSession> Start(Action<PhoneSettings> configure = null, params string[] gatewayArgs)
    {
        var session = new RiderSession();
        session._gateway = Gateway.GatewayServer.Build(new[] { "--urls", "http://127.0.0.1:0" }.Concat(gatewayArgs).ToArray());
        session._gateway.Use(async (context, next) =>
        {
            Interlocked.Increment(ref session._calls);
            try { await next(); }
            finally
            {
                session._quietSince = DateTime.UtcNow;
                Interlocked.Decrement(ref session._calls);
            }
        });
        await session._gateway.StartAsync();
        session.BaseUrl = session._gateway.Urls.First().TrimEnd('/') + "/";
        Environment.SetEnvironmentVariable("VELRATRA_BaseGatewayUrl", session.BaseUrl);
        Environment.SetEnvironmentVariable("VELRATRA_IdentityUrl", session.BaseUrl + "identity/");

        var settings = new PhoneSettings { StorePath = Path.Combine(Path.GetTempPath(), "velratra-tests", Guid.NewGuid() + ".json"), Fresh = true };
        configure?.Invoke(settings);
        session.Phone = new Phone(settings);
        await session.Phone.Start();
        await session.Idle();
        return session;
    }

    /// <summary>
    /// Waits until the app has stopped calling the gateway for a second: each program fetch that
    /// ends sends the app to the Map tab, so a rider waits for loading to finish before moving on.
    /// </summary>
    public async Task Idle()
    {
        var until = DateTime.UtcNow + Wait;
        while (DateTime.UtcNow < until && (_calls > 0 || DateTime.UtcNow - _quietSince < TimeSpan.FromSeconds(1)))
            await Task.Delay(100);
    }

    /// <summary>Waits for the text on screen and fails with the screen when it does not come.</summary>
    public async Task See(string text)
    {
        if (!await Phone.WaitFor(text, Wait))
            Xunit.Assert.Fail($"\"{text}\" never showed. Screen:\n{Phone.Screen()}");
    }

    /// <summary>Waits until the text has left the screen and fails with the screen when it stays.</summary>
    public async Task Gone(string text)
    {
        var until = DateTime.UtcNow + Wait;
        while (Phone.Screen().Contains(text, StringComparison.OrdinalIgnoreCase))
        {
            if (DateTime.UtcNow > until)
                Xunit.Assert.Fail($"\"{text}\" stayed on screen:\n{Phone.Screen()}");
            await Task.Delay(100);
        }
    }

    /// <summary>Signs in on the Sign In tab through the identity server's page, as the rider types it.</summary>
    public async Task SignIn(string username, string password)
    {
        await Phone.Tab("Sign In");
        await See("Username");
        await Phone.Fill("Username", username);
        await Phone.Fill("Password", password);
        await Phone.Submit();
        await Idle();
    }

    /// <summary>The rider leaves the app, it is closed, and it is opened again on the same phone (its storage kept).</summary>
    public async Task Restart()
    {
        Phone.Dispose();
        Phone.Settings.Fresh = false;
        Phone = new Phone(Phone.Settings);
        await Phone.Start();
        await Idle();
    }

    public async ValueTask DisposeAsync()
    {
        Phone?.Dispose();
        Environment.SetEnvironmentVariable("VELRATRA_BaseGatewayUrl", null);
        Environment.SetEnvironmentVariable("VELRATRA_IdentityUrl", null);
        await _gateway.DisposeAsync();
    }
}
