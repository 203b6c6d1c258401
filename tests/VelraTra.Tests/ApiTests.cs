/*
 * Exercises PortalRepository's bike checkout and the cache helper without a network. The checkout
 * tests give the repository an HttpMessageHandler that records the outgoing request and replies
 * with a fixed status and JSON body. They also give it a configuration and a token provider that
 * answer only what checkout needs. The cache test drives MemoryCache expiry from a settable clock,
 * so time moves only when the test advances it.
 */
using System.Net;
using System.Text;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Internal;
using VelraTra.API;
using VelraTra.API.Helpers;
using VelraTra.API.Repositories;
using VelraTra.Core.Models;
using VelraTra.Core.Models.Checkout;
using VelraTra.Core.Models.Service;
using VelraTra.Core.Models.User;
using VelraTra.Core.Services;
using VelraTra.Models.User;
using Xunit;

namespace VelraTra.Tests;

public class ApiTests
{
    [Theory]
    [InlineData("CheckoutDeclined", MobileCheckoutError.Declined)]
    [InlineData("BikeNotAvailable", MobileCheckoutError.BikeNoLongerAvailable)]
    [InlineData("RequestExpired", MobileCheckoutError.DockNoLongerResponding)]
    public async Task Checkout_refusal_maps_to_its_error(string errorCode, MobileCheckoutError expected)
    {
        // A 400 reply whose ErrorList carries one code; each theory row expects that code to map
        // to its own MobileCheckoutError with a Failed status, not an exception.
        var handler = new GatewayHandler(HttpStatusCode.BadRequest, $"{{\"id\":0,\"Status\":\"Error\",\"ErrorList\":[{{\"ErrorCode\":\"{errorCode}\"}}]}}");

        var response = await CreateRepository(handler).StartBikeCheckout(Details(), "MAD");

        Assert.Equal(expected, response.CheckoutError);
        Assert.Equal(CheckoutBikeStatus.Failed.ToString(), response.Status);
        // The tenant is passed as "MAD" but the expected URL under the configured base holds
        // "mad", so the path is expected in lower case.
        Assert.Equal("http://127.0.0.1:5080/mad/2/mobile/checkout", handler.Request.RequestUri.ToString());
        // The signed-in token is expected here, not the anonymous one that Tokens also hands out.
        Assert.Equal("Bearer user-token", handler.Request.Headers.Authorization.ToString());
    }

    [Fact]
    public async Task Checkout_with_unknown_errors_throws()
    {
        var handler = new GatewayHandler(HttpStatusCode.BadRequest, "{\"ErrorList\":[{\"ErrorCode\":\"SomethingElse\"}]}");

        // An error code outside the mapped ones must surface as an exception;
        // ThrowsAsync<Exception> matches only that exact type, not a subclass.
        await Assert.ThrowsAsync<Exception>(() => CreateRepository(handler).StartBikeCheckout(Details(), "mad"));
    }

    [Fact]
    public async Task Cache_keeps_value_until_expiry_and_refetches_on_forceRefresh()
    {
        var clock = new FakeClock();
        var cache = new MemoryCache(new MemoryCacheOptions { Clock = clock });
        var fetches = 0;
        // Each call increments fetches, so the returned value shows how many times the cache had
        // to populate.
        Task<string> Populate() => Task.FromResult("v" + ++fetches);

        // Trace: the first call stores v1 with a one-minute expiry, and at 59 s v1 is still
        // served. A true last argument then refetches v2, which is served again. At 119 s a full
        // minute has passed since both the first fetch and the refetch, so v3 is fetched.
        Assert.Equal("v1", await cache.GetCacheOrPopulateForAsync("k", Populate, TimeSpan.FromMinutes(1), null, false, false));
        clock.UtcNow += TimeSpan.FromSeconds(59);
        Assert.Equal("v1", await cache.GetCacheOrPopulateForAsync("k", Populate, TimeSpan.FromMinutes(1), null, false, false));
        Assert.Equal("v2", await cache.GetCacheOrPopulateForAsync("k", Populate, TimeSpan.FromMinutes(1), null, false, true));
        Assert.Equal("v2", await cache.GetCacheOrPopulateForAsync("k", Populate, TimeSpan.FromMinutes(1), null, false, false));
        clock.UtcNow += TimeSpan.FromMinutes(1);
        Assert.Equal("v3", await cache.GetCacheOrPopulateForAsync("k", Populate, TimeSpan.FromMinutes(1), null, false, false));
    }

    private static CheckoutDetails Details() => new() { DockNumber = 3, StationId = "quaravel_madison_1", BikeModel = VelraTra.Core.BikeModel.Electric };

    private static PortalRepository CreateRepository(HttpMessageHandler handler)
    {
        var config = new Config();
        return new PortalRepository(new RequestProvider(new HttpClient(handler)), new Tokens(), config, new UriHelper(config));
    }

    private class GatewayHandler(HttpStatusCode status, string body) : HttpMessageHandler
    {
        public HttpRequestMessage Request { get; private set; }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Request = request;
            return Task.FromResult(new HttpResponseMessage(status) { Content = new StringContent(body, Encoding.UTF8, "application/json") });
        }
    }

    private class Config : IAppConfigurationService
    {
        /// <summary>
        /// Only BaseGatewayUrl resolves; every other key comes back null.
        /// </summary>
        public string GetAppConfigValue(string key, bool forceRefresh = false) => key == "BaseGatewayUrl" ? "http://127.0.0.1:5080/" : null;
    }

    private class Tokens : IAccessTokenProvider
    {
        public Task<string> GetAccessToken() => Task.FromResult("user-token");
        public Task<string> GetAnonymousAccessToken() => Task.FromResult("anon-token");
        /// <summary>
        /// The members checkout does not use throw, so any call to them fails the test.
        /// </summary>
        public string CreateAuthorizationUrl(string systemId, string tenant) => throw new NotSupportedException();
        public string CreateVerifyUrl(string systemId, string tenant, UserModel user) => throw new NotSupportedException();
        public Task HandleAuthorizeResponse(string response) => throw new NotSupportedException();
        public Task ClearAccessTokens() => throw new NotSupportedException();
        public Task<ServiceResult<bool>> LoadConfiguration() => throw new NotSupportedException();
        public Task<UserClaims> GetUserClaimsFromUserInfo(string tenant) => throw new NotSupportedException();
    }

    private class FakeClock : ISystemClock
    {
        /// <summary>
        /// Starts at the real current time; the test moves it only by adding to UtcNow.
        /// </summary>
        public DateTimeOffset UtcNow { get; set; } = DateTimeOffset.UtcNow;
    }
}
