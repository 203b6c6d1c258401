/*
 * End-to-end tests that start a rider session on a fresh phone and drive the map pages through
 * taps and screen text, with the phone's location set to Denver or Madison. Checkouts made "by
 * another phone" go through CheckOutThroughApi, which signs in over HTTP and unlocks a dock on the
 * gateway. The test then watches the station's counts and dock buttons change, read by Docks from
 * the live visual tree. Each test owns its session and disposes it at the end.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.Maui.Devices.Sensors;
using VelraTra.Core.Models;
using VelraTra.Core.Services;
using VelraTra.UserInterface.Pages;
using VelraTra.UserInterface.Views;
using Xunit;

namespace VelraTra.Tests;

/// <summary>
/// The start, the map and its stations, and checking out a bike, run from the start on a fresh
/// phone against a fresh gateway stand-in.
/// </summary>
public class MapJobTests
{
    /// <summary>
    /// Coordinates the phone reports; they decide which program's stations appear first.
    /// </summary>
    private static readonly Location Madison = new(43.07, -89.40);
    private static readonly Location Denver = new(39.74, -104.99);

    /// <summary>
    /// A Denver start shows Denver stations. After signing in and restarting, the start lands on
    /// the Map tab again, with Map marked among the tabs.
    /// </summary>
    [Fact]
    public async Task Start_in_Denver_shows_Denver_and_a_signed_in_restart_reads_Profile()
    {
        // The configure callback runs before the app starts, so the first location lookup already
        // sees Denver.
        await using var rider = await RiderSession.Start(phone => phone.Location = Denver);
        await rider.Phone.Tap("Skip");
        await rider.See("pin Union Station");

        await rider.SignIn("denver@example.com", "mile5280");
        await rider.See("Profile");
        await rider.Restart();

        await rider.See("pin Coors Field");
        Assert.Contains("Tabs: *Map* | Info | Support | Profile", rider.Phone.Screen());
    }

    /// <summary>The stored program is shown first; a location in another program asks, and the answer switches.</summary>
    [Fact]
    public async Task Stored_program_comes_first_and_a_location_in_another_program_prompts_a_switch()
    {
        await using var rider = await RiderSession.Start(phone => phone.Location = Denver);
        await rider.Phone.Tap("Skip");
        await rider.See("pin Union Station");
        // Moving the phone only after Denver is stored makes the restart find a stored program
        // that differs from the one at the current location.
        rider.Phone.Settings.Location = Madison;

        await rider.Restart();

        // The prompt is checked while the stored program's pin is still on screen, so the stored
        // program is drawn before the switch is answered.
        await rider.See("Location check");
        Assert.Contains("pin Union Station", rider.Phone.Screen());
        await rider.Phone.Answer("QuaraVel Madison");
        await rider.See("pin State St & Capitol Square");
        Assert.DoesNotContain("Union Station", rider.Phone.Screen());
    }

    /// <summary>A stored program that the gateway no longer offers is picked again by location instead of leaving the start on its loading page.</summary>
    [Fact]
    public async Task Stored_program_that_is_gone_is_picked_again_by_location()
    {
        await using var rider = await RiderSession.Start(phone => phone.Location = Denver);
        await rider.Phone.Tap("Skip");
        await rider.See("pin Union Station");
        // Dropping the stored system from the gateway's list before restarting leaves the stored
        // choice with nothing to match.
        rider.Store.Systems.RemoveAll(s => s.SystemId == "quaravel_denver");

        await rider.Restart();

        await rider.See("pin State St & Capitol Square");
    }

    /// <summary>
    /// With no location set, the start shows the Madison station.
    /// </summary>
    [Fact]
    public async Task Pin_shows_bikes_by_type_and_open_docks_and_refresh_and_auto_update_bring_the_gateways_changes()
    {
        await using var rider = await RiderSession.Start();
        await rider.Phone.Tap("Skip");
        await rider.See("pin State St");
        await rider.Phone.Tap("State St & Capitol Square");

        await rider.See("5 Bikes – 3 Open docks");
        var docks = await Docks(rider);
        // Docks 1, 2, 3, 4 and 8 hold the five bikes; the keys come back in visual-tree order.
        Assert.Equal(new[] { "1", "2", "3", "4", "8" }, docks.Keys);
        Assert.Equal(BikeTypeAndBatteryLevel.Acoustic, docks["1"]);
        Assert.Equal(BikeTypeAndBatteryLevel.ElectricBikeOK, docks["2"]);

        // Kiosk 101 is at most 200, so CheckOutThroughApi targets the Madison tenant and removes
        // dock 3's bike without touching the phone.
        await CheckOutThroughApi(rider, "family@example.com", "family1", 101, 3);
        // Tapping Image must refetch: the counts move from 5/3 to 4/4 only after it.
        await rider.Phone.Tap("Image");
        await rider.See("4 Bikes – 4 Open docks");
        Assert.DoesNotContain("3", (await Docks(rider)).Keys);

        // The task's next tick, without its minute's wait.
        await CheckOutThroughApi(rider, "family@example.com", "family1", 101, 4);
        // The map view model is looked up from the app's services so the registered delegate whose
        // Target is that same instance can be picked out.
        var mapViewModel = rider.Phone.MauiApp.Services.GetService(typeof(VelraTra.ViewModels.MapViewModel));
        MobileAutoUpdate.AutoUpdateDelegate tick = null;
        // Polls up to 100 times, 100 ms apart (about ten seconds), because the view model
        // registers its tick on the private OnAutoUpdate field asynchronously after the page
        // appears.
        for (var i = 0; i < 100 && tick == null; i++, await Task.Delay(100))
            tick = ((MobileAutoUpdate.AutoUpdateDelegate)typeof(MobileAutoUpdate)
                .GetField(nameof(MobileAutoUpdate.OnAutoUpdate), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!
                .GetValue(MobileAutoUpdate.Instance))?.GetInvocationList()
                .Cast<MobileAutoUpdate.AutoUpdateDelegate>().FirstOrDefault(d => d.Target == mapViewModel);
        // The failure message carries the auto-update task's status, to tell a missing
        // registration from a task that never ran.
        Assert.True(tick != null, $"The map's tick is not registered; the task is {MobileAutoUpdate.Instance.AutoUpdateTask?.Status}.");
        // The tick is invoked through the phone's Run so it executes the way the app would call
        // it.
        await rider.Phone.Run(() => tick());
        await rider.See("3 Bikes – 5 Open docks");
        Assert.Equal(new[] { "1", "2", "8" }, (await Docks(rider)).Keys);
    }

    [Fact]
    public async Task Checkout_ends_on_the_success_view_with_the_dock_and_the_bike_leaves_the_station()
    {
        await using var rider = await RiderSession.Start();
        await rider.Phone.Tap("Skip");
        await rider.See("pin State St");
        await rider.SignIn("rider@example.com", "pass1234");
        await rider.See("Unlock");
        await rider.Phone.Tap("State St & Capitol Square");
        await rider.See("Tap to check out");

        // The dock button's text is "01" while Docks reports the DockNumber "1".
        await rider.Phone.Tap("01");
        await rider.See("Unlock bike");
        await rider.Phone.Tap("Unlock bike");

        await rider.See("Dock 1 unlocked");
        await rider.Phone.Tap("Done");
        await rider.Phone.Tap("State St & Capitol Square");
        await rider.See("4 Bikes – 4 Open docks");
        Assert.DoesNotContain("1", (await Docks(rider)).Keys);
    }

    /// <summary>
    /// A dock tapped by a rider who may not ride, or an unlock the gateway refuses, ends on the
    /// message the code gives it. takenBy checks a bike out through the gateway (as another rider,
    /// or the same one elsewhere) once the station is on screen.
    /// </summary>
    [Theory]
    [InlineData("late@example.com", "late1234", null, 0, "03", "Checkout failed: Your payment was declined")]
    [InlineData("family@example.com", "family1", "rider@example.com:pass1234", 3, "03", "Bike not available: This bike is no longer available")]
    [InlineData("family@example.com", "family1", null, 0, "08", "Dock not responding: The dock did not respond")]
    [InlineData("denver@example.com", "mile5280", "denver@example.com:mile5280", 1, "02", "Bike limit reached")]
    [InlineData("casual@example.com", "ride2024", null, 0, "01", "== Pass options ==")]
    public async Task Dock_tap_that_cannot_check_out_shows_why(string user, string password, string takenBy, int takenDock, string dock, string expected)
    {
        // The user's prefix alone picks the city, the station and the kiosk id used below.
        var inDenver = user.StartsWith("denver");
        await using var rider = await RiderSession.Start(phone => phone.Location = inDenver ? Denver : Madison);
        await rider.Phone.Tap("Skip");
        await rider.See(inDenver ? "pin Union Station" : "pin State St");
        await rider.SignIn(user, password);
        await rider.See("Profile");
        await rider.Phone.Tab("Map");
        await rider.Phone.Tap(inDenver ? "Union Station" : "State St & Capitol Square");
        await rider.See("Tap to check out");
        // takenBy packs user and password as "user:password". Its checkout happens after the
        // station is shown, so the phone still displays the bike as available.
        if (takenBy != null)
            await CheckOutThroughApi(rider, takenBy.Split(':')[0], takenBy.Split(':')[1], inDenver ? 201 : 101, takenDock);

        await rider.Phone.Tap(dock);
        // Some cases first open the unlock sheet and fail only after "Unlock bike" is tapped. The
        // loop taps it whenever it appears, for up to 20 seconds.
        var until = DateTime.UtcNow.AddSeconds(20);
        while (!rider.Phone.Screen().Contains(expected) && DateTime.UtcNow < until)
        {
            if (rider.Phone.Screen().Contains("Unlock bike"))
                await rider.Phone.Tap("Unlock bike");
            await Task.Delay(100);
        }

        await rider.See(expected);
        // The expected text must come from a handled outcome, with nothing recorded in the phone's
        // error list.
        Assert.Empty(rider.Phone.Errors);
    }

    /// <summary>The dock number and bike kind of each dock button the station details show.</summary>
    private static Task<Dictionary<string, BikeTypeAndBatteryLevel>> Docks(RiderSession rider) => rider.Phone.Run(() =>
    {
        // Local recursive walk returning an element and then all its descendants, depth first.
        IEnumerable<Element> Tree(Element e) => new[] { e }.Concat(((IVisualTreeElement)e).GetVisualChildren().OfType<Element>().SelectMany(Tree));
        // Single throws unless exactly one station details view is on screen.
        var details = Tree(rider.Phone.Window).OfType<StationDetailsView>().Single();
        // ToDictionary throws if two buttons report the same dock number.
        return Tree(details).OfType<DockButton>().ToDictionary(d => d.DockNumber, d => d.BikeTypeAndBatteryLevel);
    });

    /// <summary>Another phone's checkout: signs in on the identity server and unlocks the dock through the gateway.</summary>
    private static async Task CheckOutThroughApi(RiderSession rider, string user, string password, int kioskId, int dock)
    {
        // Redirects are off so the authorize response's Location header, which carries the code,
        // can be read at 181.
        using var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri(rider.BaseUrl) };
        const string client = "YOUR_HYBRID_CLIENT_ID", redirect = "com.quaravel.mobileapp://oauth2redirect";
        // Username and Password go straight into the authorize form, so no sign-in page has to be
        // driven.
        var signIn = await http.PostAsync("identity/connect/authorize", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["client_id"] = client, ["redirect_uri"] = redirect, ["response_type"] = "code", ["scope"] = "openid trip:modify", ["Username"] = user, ["Password"] = password,
        }));
        var code = System.Web.HttpUtility.ParseQueryString(signIn.Headers.Location!.Query)["code"];
        var tokens = await http.PostAsync("identity/connect/token", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["client_id"] = client, ["client_secret"] = "YOUR_HYBRID_CLIENT_SECRET", ["grant_type"] = "authorization_code", ["code"] = code, ["redirect_uri"] = redirect,
        }));
        // Every later request carries the access token as a bearer header.
        http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", (await tokens.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("access_token").GetString());
        // Kiosk ids above 200 select the Denver tenant and station name. For example, 201 gives
        // "den" and a station id ending "denver_201", while 101 gives "mad" and "madison_101".
        var tenant = kioskId > 200 ? "den" : "mad";
        var checkout = await (await http.PostAsJsonAsync($"{tenant}/2/mobile/checkout", new { DockNumber = dock, StationId = $"quaravel_{(kioskId > 200 ? "denver" : "madison")}_{kioskId}" })).Content.ReadFromJsonAsync<JsonElement>();
        // Reads the checkout once, by the CheckoutId the POST returned.
        var progress = await http.GetFromJsonAsync<JsonElement>($"{tenant}/mobile/checkout/{checkout.GetProperty("CheckoutId").GetString()}");
        // With a single read and no retry, the checkout must already report status 20 here.
        Assert.Equal(20, progress.GetProperty("Status").GetInt32());
    }
}
