/*
 * Runs the app's AccessTokenProvider, RequestProvider and PortalRepository against the gateway
 * that GatewayFixture starts. Tokens come from real sign-ins on its login page, and checkouts
 * change the gateway's own records. Because the tests share that gateway, a dock emptied by one
 * checkout stays empty for later tests.
 */
using VelraTra.API.Helpers;
using VelraTra.API.Repositories;
using VelraTra.Core;
using VelraTra.Core.Models;
using VelraTra.Core.Models.Checkout;
using VelraTra.Helpers;
using Xunit;

namespace VelraTra.Tests;

/// <summary>
/// The app's token provider, request provider and portal repository against the gateway and
/// identity stand-in on loopback.
/// </summary>
[Collection(GatewayCollection.Name)]
public class GatewayTests(GatewayFixture gateway)
{
    [Fact]
    public async Task Anonymous_token_reads_the_programs()
    {
        var tokens = new AccessTokenProvider(gateway.Configuration);

        // The anonymous token is fetched first, and GetSystemSummaries is then expected to work
        // with no sign-in at all.
        Assert.False(string.IsNullOrEmpty(await tokens.GetAnonymousAccessToken()));
        var systems = await Portal(tokens).GetSystemSummaries();

        Assert.Contains(systems, s => s.SystemId == "quaravel_madison" && s.Tenant == "mad");
    }

    [Fact]
    public async Task Signed_in_token_comes_from_the_login_page_and_names_the_user()
    {
        var tokens = await SignIn("rider@example.com", "pass1234");

        Assert.False(string.IsNullOrEmpty(await tokens.GetAccessToken()));
        Assert.True((await tokens.LoadConfiguration()).Result);
        var claims = await tokens.GetUserClaimsFromUserInfo("mad");

        Assert.Equal("1001", claims.Subject);
    }

    [Fact]
    public async Task Checkout_takes_the_bike_from_its_dock_once_progress_is_Completed()
    {
        var portal = Portal(await SignIn("rider@example.com", "pass1234"));

        // The tenant goes in as "MAD" here but as "mad" for the station refresh, so both casings
        // are expected to reach the same program.
        var response = await portal.StartBikeCheckout(Details(101, 1, BikeModel.QuaraVel20), "MAD");

        Assert.Null(response.ErrorList);
        Assert.Equal(CheckoutStatus.Pending, response.CheckoutStatus);
        Assert.Equal(5001, response.SubscriptionId);
        // Progress is read straight after the start with no waiting, and is expected to be
        // Completed already.
        var progress = await portal.GetCheckoutProgressStatus(response.CheckoutId, "MAD");
        Assert.Equal(CheckoutProgressStatus.Completed, progress.Status);
        var station = await portal.RefreshStationDetails("quaravel_madison", 1, 101, "mad");
        // Refreshing kiosk 101 afterwards must no longer list dock 1 among the available bikes;
        // this is the checkout's effect on the gateway.
        Assert.DoesNotContain(station.Status.AvailableBikes, b => b.DockNumber == 1);
    }

    /// <summary>late@ is delinquent; dock 5 of kiosk 101 is empty; its dock 8 does not answer.</summary>
    [Theory]
    [InlineData("late@example.com", "late1234", 3, MobileCheckoutError.Declined)]
    [InlineData("family@example.com", "family1", 5, MobileCheckoutError.BikeNoLongerAvailable)]
    [InlineData("family@example.com", "family1", 8, MobileCheckoutError.DockNoLongerResponding)]
    public async Task Refused_checkout_fails_with_its_error_and_its_progress_is_Error(string username, string password, int dock, MobileCheckoutError expected)
    {
        var portal = Portal(await SignIn(username, password));

        var response = await portal.StartBikeCheckout(Details(101, dock, BikeModel.QuaraVel20), "mad");

        Assert.Equal(expected, response.CheckoutError);
        Assert.Equal(CheckoutBikeStatus.Failed.ToString(), response.Status);
        // The failed response still carries a CheckoutId, and the progress looked up by it must
        // report Error.
        Assert.Equal(CheckoutProgressStatus.Error, (await portal.GetCheckoutProgressStatus(response.CheckoutId, "mad")).Status);
    }

    /// <summary>
    /// Order matters: the provider builds the authorization URL, the fixture posts the login form
    /// from it, and only then can HandleAuthorizeResponse take the redirect that holds the code.
    /// </summary>
    private async Task<AccessTokenProvider> SignIn(string username, string password)
    {
        var tokens = new AccessTokenProvider(gateway.Configuration);
        var redirect = await gateway.SignIn(tokens.CreateAuthorizationUrl("quaravel_madison", "mad"), username, password);
        await tokens.HandleAuthorizeResponse(redirect);
        return tokens;
    }

    /// <summary>
    /// RequestProvider is built with no arguments here, and the repository takes the gateway URL
    /// from the fixture's configuration.
    /// </summary>
    private PortalRepository Portal(AccessTokenProvider tokens) =>
        new(new RequestProvider(), tokens, gateway.Configuration, new UriHelper(gateway.Configuration));

    /// <summary>
    /// Kiosk 101 gives StationId "quaravel_madison_101".
    /// </summary>
    private static CheckoutDetails Details(int kioskId, int dock, BikeModel model) =>
        new() { StationId = $"quaravel_madison_{kioskId}", DockNumber = dock, BikeModel = model };
}
