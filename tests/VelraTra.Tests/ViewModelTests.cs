/*
 * Tests view models against the app's own repositories, request provider and UserManager, with
 * HTTP answered by the nested Gateway handler and the identity, system, alert, navigation and
 * resource services played by small nested classes. The constructor builds one RequestProvider
 * over the Gateway and shares it between the portal repository and the account repository inside
 * UserManager, so a route set with Gateway.Route answers whichever of them calls it. Each test
 * sets its routes, runs a view model command, then checks the requests the Gateway saw and what
 * Alerts, Navigation or Components recorded. Resources returns each key as its text, so expected
 * messages are resource keys.
 */
using System.ComponentModel;
using System.Globalization;
using System.Net;
using System.Text;
using System.Windows.Input;
using Componentizer;
using VelraTra.API;
using VelraTra.API.Helpers;
using VelraTra.API.Repositories;
using VelraTra.Core;
using VelraTra.Core.Models;
using VelraTra.Core.Models.Checkout;
using VelraTra.Core.Models.Membership;
using VelraTra.Core.Models.Registration;
using VelraTra.Core.Models.Service;
using VelraTra.Core.Models.System;
using VelraTra.Core.Models.User;
using VelraTra.Core.Services;
using VelraTra.Models.User;
using VelraTra.ViewModels;
using VelraTra.ViewModels.Helpers;
using VelraTra.ViewModels.Helpers.PurchaseOrRenewHelper;
using VelraTra.ViewModels.Purchase;
using VelraTra.ViewModels.Managers;
using Xunit;

namespace VelraTra.Tests;

/// <summary>
/// The view models with the app's repositories and managers; only the gateway (an HTTP handler),
/// the identity server, the system selection and the screen are played here.
/// </summary>
public class ViewModelTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so these recorders and routes start empty every
    /// time.
    /// </summary>
    private readonly Gateway _gateway = new();
    private readonly Alerts _alerts = new();
    private readonly Navigation _navigation = new();
    private readonly Components _components = new();
    private readonly Systems _systems = new();
    private readonly Resources _resources = new();
    private readonly Tokens _tokens = new();
    private readonly PortalRepository _portal;
    private readonly UserManager _userManager;

    public ViewModelTests()
    {
        // Config only supplies the gateway base URL; the same Config and Tokens go to every
        // repository.
        var config = new Config();
        var requests = new RequestProvider(new HttpClient(_gateway));
        _portal = new PortalRepository(requests, _tokens, config, new UriHelper(config));
        // Preferences drops every write, so nothing UserManager saves outlasts the test.
        _userManager = new UserManager(new AccountRepository(requests, _tokens, new UriHelper(config)), _systems, new Preferences(), _tokens);
    }

    [Fact]
    public async Task SignIn_primary_pass_prefers_unexpired_membership_then_active_then_earliest_expiry()
    {
        // Built before any user data loads; PrimaryPass is read after each
        // GetUserDataForLoggedInUser, so it follows what the shared UserManager holds.
        var signIn = new SignInViewModel(_portal, _systems, new SystemHelper(_portal), _tokens, _userManager, _alerts, _resources);
        // Round-trip ISO 8601 strings two days ahead, twenty days ahead and one day back, so the
        // expiry comparisons don't depend on the day the test runs.
        var soon = DateTime.UtcNow.AddDays(2).ToString("o");
        var later = DateTime.UtcNow.AddDays(20).ToString("o");
        var past = DateTime.UtcNow.AddDays(-1).ToString("o");

        // The member plan has expired, so the active month pass is picked over the inactive day
        // pass that expires sooner.
        _gateway.Route("GET /mad/mobile/user", $$"""{"UserName":"rider","Subscriptions":[{"PlanName":"Old member","IsMember":true,"IsActive":true,"ExpirationDate":"{{past}}"},{"PlanName":"Day pass","IsActive":false,"ExpirationDate":"{{soon}}"},{"PlanName":"Month pass","IsActive":true,"ExpirationDate":"{{later}}"}]}""");
        await _userManager.GetUserDataForLoggedInUser();
        Assert.Equal("Month pass", signIn.PrimaryPass.PlanName);

        // Setting the route again replaces the old answer; here an unexpired membership wins over
        // an active month pass expiring sooner, though the membership is not marked active.
        _gateway.Route("GET /mad/mobile/user", $$"""{"UserName":"rider","Subscriptions":[{"PlanName":"Month pass","IsActive":true,"ExpirationDate":"{{soon}}"},{"PlanName":"Annual member","IsMember":true,"ExpirationDate":"{{later}}"}]}""");
        await _userManager.GetUserDataForLoggedInUser();
        Assert.Equal("Annual member", signIn.PrimaryPass.PlanName);

        // With no user, PrimaryPass falls back to a plan named by the NoActivePassesMessage key.
        _userManager.SignOutUser();
        Assert.Equal("NoActivePassesMessage", signIn.PrimaryPass.PlanName);
    }

    /// <summary>
    /// The gateway's status string maps onto RegistrationStatus, a renewal posts to the renewal
    /// route, and a 500 gives UnknownError even though its body says Success.
    /// </summary>
    [Theory]
    [InlineData(false, HttpStatusCode.OK, "Success", "POST /mad/mobile/registration", RegistrationStatus.Success)]
    [InlineData(true, HttpStatusCode.OK, "Declined", "POST /mad/mobile/renewal", RegistrationStatus.Declined)]
    [InlineData(true, HttpStatusCode.InternalServerError, "Success", "POST /mad/mobile/renewal", RegistrationStatus.UnknownError)]
    public async Task Purchase_or_renewal_returns_the_gateway_status_and_unknown_error_on_failure(bool isRenewal, HttpStatusCode code, string status, string route, RegistrationStatus expected)
    {
        _gateway.Route(route, $$"""{"RegistrationStatus":"{{status}}"}""", code);
        var helper = new PurchaseOrRenewHelper(new RegistrationRepository(new RequestProvider(new HttpClient(_gateway)), _tokens, new UriHelper(new Config())), _systems);

        var result = await helper.PurchaseOrRenewMembership(new MobileRegistrationRequestV3Model(), isRenewal);

        Assert.Equal(expected, result);
        Assert.Contains(route, _gateway.Requests);
    }

    /// <summary>
    /// progress collects the numbers after the first argument, so the first case polls {5, 10, 20}
    /// and the second {5, -1}; the Timeout ends the run if polling never stops.
    /// </summary>
    [Theory(Timeout = 30000)]
    [InlineData(true, 5, 10, 20)]
    [InlineData(false, 5, -1)]
    public async Task Checkout_polls_until_complete_or_error_and_releases_the_map_lock(bool completes, params int[] progress)
    {
        var checkoutId = Guid.NewGuid();
        // The checkout start returns a CheckoutId and SubscriptionId 7; the status route answers
        // each poll with the next progress value and repeats the last one after that.
        _gateway.Route("POST /mad/2/mobile/checkout", $$"""{"Status":"Initiated","CheckoutId":"{{checkoutId}}","SubscriptionId":7}""");
        _gateway.Route($"GET /mad/mobile/checkout/{checkoutId}", progress.Select(p => $$"""{"Status":{{p}}}""").ToArray());
        // Subscription 7 allows multiple bikes, which the success page's CanUnlockMultipleBikes
        // parameter is expected to carry.
        _gateway.Route("GET /mad/mobile/user", """{"UserName":"rider","Subscriptions":[{"SubscriptionId":7,"IsActive":true,"AllowMultipleBikes":true}]}""");
        var map = new MapViewModel(_portal, _systems, _components, new SystemHelper(_portal), new RefreshHelper(_portal, _systems), null, _userManager, new Config(), _resources, _alerts, null, _navigation, _tokens);
        var mapLocks = new List<bool>();
        // Records each change of the lock in order, so the assertion below sees it set while
        // checking out and cleared after.
        map.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(MapViewModel.UserInteractionLockEnabled)) mapLocks.Add(map.UserInteractionLockEnabled); };
        var checkout = new CheckoutViewModel(_components, _portal, _systems, new RefreshHelper(_portal, _systems), _alerts, _resources, _userManager);
        checkout.ApplyQueryAttributes(new Dictionary<string, object> { { "CheckoutDetails", new CheckoutDetails { StationId = "s1", DockNumber = 3 } } });

        await checkout.CheckoutBike();

        // One status request per progress value: polling stops at the value that ends the
        // checkout, three polls in the first case and two in the second.
        Assert.Equal(progress.Length, _gateway.Requests.Count(r => r.Contains(checkoutId.ToString())));
        Assert.Equal(new[] { true, false }, mapLocks);
        if (completes)
        {
            Assert.Equal(typeof(CheckoutSuccessViewModel), _components.NavigatedTo);
            Assert.True(((UnlockAdditionalBikesModel)_components.Parameters["CanUnlockMultipleBikes"]).CanUnlockAdditionalBikes);
            Assert.Empty(_alerts.Shown);
        }
        else
        {
            Assert.Null(_components.NavigatedTo);
            Assert.True(_components.Popped);
            Assert.Equal("CheckoutError", Assert.Single(_alerts.Shown).Title);
        }
        Assert.False(checkout.CheckoutInProgress);
        // Keeps map reachable until here, so it is not collected before it has recorded the lock
        // changes.
        GC.KeepAlive(map);
    }

    [Fact]
    public async Task CreateProfile_lists_every_failed_check_and_moves_on_only_when_valid()
    {
        var registration = new RegistrationManager(null);
        var createProfile = new CreateProfileViewModel(_navigation, registration, new EmailChecks(), _alerts, _resources);
        // Every field breaks a rule, the email being one EmailChecks reports as taken, so the
        // alert lists one bullet per field in field order.
        createProfile.ProfileInfo = new ProfileInfo { FirstName = "Mary-Jo", LastName = "", Email = "taken@example.com", Password = "1234" };

        await createProfile.NextCommand.ExecuteAsync(null);

        // Each bullet starts with a newline and bullets are separated by a blank line, as this
        // expected text shows.
        Assert.Equal("\n• FirstNameValidation2\n\n• LastNameValidation1\n\n• EmailValidation2\n\n• PasswordValidation1", Assert.Single(_alerts.Shown).Message);
        Assert.Empty(_navigation.Routes);

        createProfile.ProfileInfo = new ProfileInfo { FirstName = "Mary", LastName = "Jones", Email = "mary@example.com", Password = "secret" };
        await createProfile.NextCommand.ExecuteAsync(null);

        // The valid profile adds no alert, moves to the phone number page and hands the same
        // ProfileInfo object to the RegistrationManager.
        Assert.Single(_alerts.Shown);
        Assert.Equal("/EnterPhoneNumberPage", Assert.Single(_navigation.Routes));
        Assert.Same(createProfile.ProfileInfo, registration.ProfileInfo);
    }

    /// <summary>A card is good to the end of its expiry month: this month's passes the checks, last month's does not.</summary>
    [Fact]
    public async Task PaymentInfo_takes_a_card_until_its_expiry_month_is_over()
    {
        var registration = new RegistrationManager(null) { ProfileInfo = new ProfileInfo(), Pass = new MembershipPlan() };
        var payment = new PaymentInfoViewModel(registration, null, _alerts, null, _userManager, _resources)
        {
            CreditCardNumber = "4242424242424242",
            CreditCardExpirationDate = DateTime.Today.ToString("MM/yy", CultureInfo.InvariantCulture),
            CvcNumber = "123",
            ZipCode = "53703"
        };

        Assert.True(await payment.ValidateCardDetailsAsync());

        payment.CreditCardExpirationDate = DateTime.Today.AddMonths(-1).ToString("MM/yy", CultureInfo.InvariantCulture);
        Assert.False(await payment.ValidateCardDetailsAsync());
        Assert.Contains("ExpirationDateValidation3", Assert.Single(_alerts.Shown).Message);
    }

    [Fact]
    public async Task RepairRequest_needs_a_bike_number_and_an_option_before_it_is_sent()
    {
        // The issue types arrive out of Order; the test picks Flat tire by its description, and
        // its id 2 must appear in the posted body.
        _gateway.Route("GET /mad/renteradvisory/issuetypes", """{"BikeIssueTypes":[{"BikeIssueTypeId":2,"IssueDescription":"Flat tire","Order":2},{"BikeIssueTypeId":1,"IssueDescription":"Brakes","Order":1}]}""");
        _gateway.Route("POST /mad/renteradvisory/repairrequest", """{"Success":true}""");
        var repair = new RepairRequestPageViewModel(_portal, _navigation, _alerts, _systems, _userManager, _resources);
        await repair.GetRepairOptions();

        // With neither field filled in, both failures are reported in one alert and no request is
        // posted.
        Assert.False(await repair.SubmitRepairRequest());
        Assert.Equal("\n• RepairRequestFormBikeNumberRequiredValidationMessage\n\n• RepairRequestFormSelectOptionsValidationMessage", Assert.Single(_alerts.Shown).Message);
        Assert.DoesNotContain("POST /mad/renteradvisory/repairrequest", _gateway.Requests);

        repair.BikeNumber = "1234";
        repair.RepairOptions.First(o => o.Type == "Flat tire").IsChecked = true;
        Assert.True(await repair.SubmitRepairRequest());
        Assert.Contains("\"BikeIssueTypeId\":2", _gateway.Bodies["POST /mad/renteradvisory/repairrequest"]);
        // After a successful send the app navigates once, to this Map tab route.
        Assert.Equal("////MapTab", Assert.Single(_navigation.Routes));
    }

    /// <summary>
    /// Answers each "METHOD /path" with its queued bodies in turn, the last one repeating.
    /// </summary>
    private class Gateway : HttpMessageHandler
    {
        /// <summary>
        /// Each route holds its queued bodies and one status code used for all of them.
        /// </summary>
        private readonly Dictionary<string, (Queue<string> Bodies, HttpStatusCode Code)> _routes = new();
        public List<string> Requests { get; } = new();
        public Dictionary<string, string> Bodies { get; } = new();

        /// <summary>
        /// Setting a route again replaces its queue and code.
        /// </summary>
        public void Route(string route, string body, HttpStatusCode code = HttpStatusCode.OK) => _routes[route] = (new Queue<string>(new[] { body }), code);

        public void Route(string route, string[] bodies) => _routes[route] = (new Queue<string>(bodies), HttpStatusCode.OK);

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // AbsolutePath drops the host and query, so routes match on method and path only; a
            // request with no route gets 404 with no content.
            var route = $"{request.Method} {request.RequestUri.AbsolutePath}";
            Requests.Add(route);
            // Keeps the last body sent on each route so a test can inspect what a command posted;
            // a request without content stores null.
            Bodies[route] = request.Content == null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
            if (!_routes.TryGetValue(route, out var answer))
            {
                return new HttpResponseMessage(HttpStatusCode.NotFound);
            }
            // Dequeues while more than one body is left, then keeps peeking, so for {5, 10, 20}
            // calls see 5, 10, 20, 20 and so on.
            var body = answer.Bodies.Count > 1 ? answer.Bodies.Dequeue() : answer.Bodies.Peek();
            return new HttpResponseMessage(answer.Code) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
        }
    }

    private class Config : IAppConfigurationService
    {
        /// <summary>
        /// Only the base gateway key has a value; every other key reads null.
        /// </summary>
        public string GetAppConfigValue(string key, bool forceRefresh = false) => key == UriHelper.BaseGatewayUrlKey ? "http://127.0.0.1:5080/" : null;
    }

    /// <summary>
    /// Gives fixed tokens and a fixed subject claim; the URL and authorize-response members throw
    /// NotSupportedException.
    /// </summary>
    private class Tokens : IAccessTokenProvider
    {
        public Task<string> GetAccessToken() => Task.FromResult("user-token");
        public Task<string> GetAnonymousAccessToken() => Task.FromResult("anon-token");
        public Task<ServiceResult<bool>> LoadConfiguration() => Task.FromResult(new ServiceResult<bool> { Result = true });
        public Task<UserClaims> GetUserClaimsFromUserInfo(string tenant) => Task.FromResult(new UserClaims { Subject = "42" });
        public Task ClearAccessTokens() => Task.CompletedTask;
        public string CreateAuthorizationUrl(string systemId, string tenant) => throw new NotSupportedException();
        public string CreateVerifyUrl(string systemId, string tenant, UserModel user) => throw new NotSupportedException();
        public Task HandleAuthorizeResponse(string response) => throw new NotSupportedException();
    }

    /// <summary>
    /// Fixes the selected system with tenant mad, which is why gateway paths begin /mad/; every
    /// refresh and select call completes at once and changes nothing.
    /// </summary>
    private class Systems : ISelectedSystemManager
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public SystemSummary SystemSummary { get; } = new() { SystemId = "quaravel_madison", Tenant = "mad", Name = "Madison" };
        public SystemModel SelectedSystem { get; } = new() { SystemId = "quaravel_madison", Tenant = "mad", StripeEnabled = true };
        public string SystemId => "quaravel_madison";
        public string Tenant => "mad";
        public double UserLatitude { get; set; }
        public double UserLongitude { get; set; }
        public bool IsFetchingData => false;
        public bool IsSwitchingLocations { get; set; }
        public ICommand ManualSystemSelection => null;
        public DateTime LastSystemRefreshDt => DateTime.UtcNow;
        public Task RefreshSelectedSystem(bool forceRefresh = false) => Task.CompletedTask;
        public Task SelectSystem(string systemId, bool forceRefresh = false, bool resetFullRefreshTimer = false) => Task.CompletedTask;
        public Task SelectSystem(double latitude, double longitude, bool forceRefresh = false, bool resetFullRefreshTimer = false) => Task.CompletedTask;
        public Task UpdateSystemStatus(bool forceRefresh = false) => Task.CompletedTask;
        public Task SetProgramInformationWithUserPreferences() => Task.CompletedTask;
        public Task<bool> TrySetLocationSystemId(CancellationToken ct = default) => Task.FromResult(true);
    }

    private class Preferences : IAppPreferencesService
    {
        public void SetAppPreferencesValue(string key, string value) { }
    }

    private class Resources : IAppResourceService
    {
        /// <summary>
        /// Returns the key itself, so tests compare messages against resource keys.
        /// </summary>
        public string GetAppResourceValue(string key) => key;
    }

    private class EmailChecks : IEmailValidationHelper
    {
        /// <summary>
        /// An address is valid if it contains @ and taken if it starts with "taken".
        /// </summary>
        public bool IsEmailValid(string email) => email.Contains('@');
        public Task<bool> IsEmailAvailable(string email) => Task.FromResult(!email.StartsWith("taken"));
    }

    /// <summary>
    /// Records title and message of every alert; the two-button form always answers true.
    /// </summary>
    private class Alerts : IAlertService
    {
        public List<(string Title, string Message)> Shown { get; } = new();
        public Task<bool> ShowAlertAsync(string title, string message, string accept, string cancel) { Shown.Add((title, message)); return Task.FromResult(true); }
        public Task ShowAlertAsync(string title, string message, string cancel) { Shown.Add((title, message)); return Task.CompletedTask; }
        public void ShowAlert(string title, string message, string cancel) => Shown.Add((title, message));
    }

    private class Navigation : INavigationProvider
    {
        public List<string> Routes { get; } = new();
        public bool IsNavigating { get; set; }
        /// <summary>
        /// Records each route and completes at once; parameters are not kept.
        /// </summary>
        public Task GoToAsync(string route, bool animate = true, Dictionary<string, object> parameters = null) { Routes.Add(route); return Task.CompletedTask; }
    }

    /// <summary>
    /// Keeps only the last navigation's view model type and parameters, and whether any pop
    /// happened.
    /// </summary>
    private class Components : IComponentNavigation
    {
        public Type NavigatedTo { get; private set; }
        public IDictionary<string, object> Parameters { get; private set; }
        public bool Popped { get; private set; }
        public void RegisterView<TViewModel, TView>() { }
        public void RegisterNavigationComponent(IComponentNavigator componentNavigator) { }
        public Task NavigateToAsync<TViewModel>(string componentName, IDictionary<string, object> navigationParameters = null, bool animated = true)
        {
            NavigatedTo = typeof(TViewModel);
            Parameters = navigationParameters;
            return Task.CompletedTask;
        }
        public Task NavigatePopAsync(string componentName, bool animated = true) { Popped = true; return Task.CompletedTask; }
        public Task NavigatePopToRootAsync(string componentName, bool animated = true) => Task.CompletedTask;
    }
}
