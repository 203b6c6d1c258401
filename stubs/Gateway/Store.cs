// Stand-in for the rider gateway's and the identity server's data: the in-memory model, loaded from seed.json.
using System.Security.Cryptography;
using System.Text.Json;

namespace Gateway;

#region Seeded entities

public class OidcClient
{
    public string ClientId { get; set; }
    public string Secret { get; set; }
    public List<string> Grants { get; set; } = new();
    public List<string> RedirectUris { get; set; } = new();
    public string Scopes { get; set; }
}

public class BikeSystem
{
    public int ProgramId { get; set; }
    public string SystemId { get; set; }
    public string Tenant { get; set; }
    public string Name { get; set; }
    public string City { get; set; }
    public string State { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }
    public string Email { get; set; }
    public string PhoneNumber { get; set; }
    public bool StripeEnabled { get; set; }
    public bool DisplayApplePayButtonInApp { get; set; }
    public int MaxBikeLimit { get; set; } = 1;
    public bool AppPhoneNumberValidation { get; set; }
    public List<string> BikeModels { get; set; } = new();
    public Dictionary<string, string> Eula { get; set; } = new();
    public List<IssueType> BikeIssueTypes { get; set; } = new();
    public List<IssueType> StationIssueTypes { get; set; } = new();
    public List<Station> Stations { get; set; } = new();
    public List<Bike> Bikes { get; set; } = new();
    public List<Plan> Plans { get; set; } = new();
}

public class IssueType
{
    public int Id { get; set; }
    public int? Order { get; set; }
    public string Description { get; set; }
    public string DescriptionES { get; set; }
}

public class Station
{
    public int KioskId { get; set; }
    public string Name { get; set; }
    public string Address { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }
    public int DockCount { get; set; } = 8;
    public bool IsInstalled { get; set; } = true;
    public bool IsInService { get; set; } = true;
    public bool IsV3Station { get; set; }
    /// <summary>Docks whose lock does not answer an unlock command.</summary>
    public List<int> UnresponsiveDocks { get; set; } = new();
    public BikeSystem System;
    public string StationId => $"{System.SystemId}_{KioskId}";
}

public class Bike
{
    public int BikeId { get; set; }
    public string Number { get; set; }
    public string Model { get; set; }
    public int? BatteryMillivolts { get; set; }
    public int? KioskId { get; set; }
    public int? Dock { get; set; }
    public Guid? ReservedBy;
    public bool IsElectric => Model == "Electric";
}

public class Plan
{
    public string PlanId { get; set; }
    public string Name { get; set; }
    public decimal Price { get; set; }
    public string Description { get; set; }
    public int DurationInDays { get; set; }
    public bool IsMember { get; set; }
    public bool AllowMultipleBikes { get; set; }
    public bool AllowAutoRenew { get; set; }
    public bool AutoRenewDefault { get; set; }
    public bool ForceAutoRenew { get; set; }
    public bool MembershipCardAllowed { get; set; }
    public decimal? MembershipCardCost { get; set; }
    public bool? MembershipCardDefault { get; set; }
    public int? DisplayOrder { get; set; }
}

public class PromoCode
{
    public string Code { get; set; }
    public string SystemId { get; set; }
    /// <summary>Plans the code applies to; empty means every plan of the system.</summary>
    public List<string> PlanIds { get; set; } = new();
    public decimal? DiscountedPrice { get; set; }
    public decimal? PercentOff { get; set; }
    public string EmailDomain { get; set; }
    public int? UsesLeft { get; set; }
    public int? ExpiresInDays { get; set; }
    public DateTime? Expires;

    public decimal PriceFor(Plan plan) => DiscountedPrice ?? Math.Round(plan.Price * (100 - (PercentOff ?? 0)) / 100, 2);
}

public class Card
{
    public int Type { get; set; }
    public string LastFour { get; set; }
    public int ExpirationMonth { get; set; }
    public int ExpirationYear { get; set; }
}

public class User
{
    public int UserId { get; set; }
    public string UserName { get; set; }
    public string Email { get; set; }
    public string Password { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Phone { get; set; }
    public string ZipCode { get; set; }
    public string State { get; set; }
    public string Language { get; set; } = "en";
    public string CheckoutPin { get; set; }
    public bool OptInAutoRenew { get; set; }
    public bool OptInEmail { get; set; }
    public bool OptInPush { get; set; }
    public bool OptInSms { get; set; }
    public bool OptInGpsTracking { get; set; }
    public bool IsDelinquent { get; set; }
    public bool IsBlocked { get; set; }
    public Card Card { get; set; }
    public List<SeedSubscription> Subscriptions { get; set; } = new();
    public List<SeedTrip> Trips { get; set; } = new();
    public List<SeedActivity> Activity { get; set; } = new();
}

public class SeedSubscription
{
    public int SubscriptionId { get; set; }
    public string SystemId { get; set; }
    public string PlanId { get; set; }
    public double StartDaysAgo { get; set; }
    public int? ParentSubscriptionId { get; set; }
    public string RiderName { get; set; }
}

public class SeedTrip
{
    public string SystemId { get; set; }
    public int FromKioskId { get; set; }
    public int ToKioskId { get; set; }
    public double DaysAgo { get; set; }
    public int Minutes { get; set; }
    public string BikeNumber { get; set; }
    public int SubscriptionId { get; set; }
}

public class SeedActivity
{
    public double DaysAgo { get; set; }
    public string SystemId { get; set; }
    public string ItemType { get; set; }
    public string ItemName { get; set; }
    public double ItemAmount { get; set; }
}

public class Seed
{
    public List<OidcClient> Clients { get; set; } = new();
    public List<BikeSystem> Systems { get; set; } = new();
    public List<PromoCode> PromoCodes { get; set; } = new();
    public List<User> Users { get; set; } = new();
}

#endregion

#region Runtime entities

public class Subscription
{
    public int SubscriptionId;
    public int UserId;
    public string SystemId;
    public string PlanId;
    public DateTime StartDate;
    public DateTime ExpirationDate;
    public int? ParentSubscriptionId;
    public string RiderName;
    public bool IsActive => StartDate <= DateTime.UtcNow && DateTime.UtcNow < ExpirationDate;
}

public class Trip
{
    public int TripId;
    public int UserId;
    public int SubscriptionId;
    public Bike Bike;
    public Station Start;
    public int StartDock;
    public DateTime StartTime;
    public Station End;
    public DateTime? EndTime;
    public int Minutes;
    public decimal Miles;
    public decimal Cost;
    public Ledger Row;
    public bool IsOpen => EndTime == null;
}

public class Checkout
{
    public Guid CheckoutId;
    public int UserId;
    public Station Station;
    public int Dock;
    public Bike Bike;
    public int SubscriptionId;
    public int TripId;
    /// <summary>DashCheckoutStatus numbers: Error -1, Initiated 5, BikeAvailable 10, Complete 20.</summary>
    public int Status;
    public int Polls;
}

public class Ledger
{
    public int ReceiptId;
    public int UserId;
    public DateTime AssessedDate;
    public string ProgramName;
    public string ItemType;
    public string ItemName;
    public double ItemAmount;
    public string CheckoutLocation;
    public DateTime? CheckinDate;
    public string CheckinLocation;
    public decimal? Miles;
    public decimal? Duration;
}

public class PushRegistration
{
    public string InstallationId;
    public string RegistrationToken;
    public string DevicePlatform;
    public List<string> Tags;
    public string Tenant;
}

public class Token
{
    public string Value;
    public bool IsUser;
    public string ClientId;
    public int UserId;
    public string Scope;
    public DateTime Expires;
}

public class AuthCode
{
    public string Code;
    public string ClientId;
    public int UserId;
    public string RedirectUri;
    public string Scope;
    public string Challenge;
    public string Method;
    public string Nonce;
    public DateTime Expires;
}

#endregion

/// <summary>
/// Everything the stand-in knows, behind one gate: each request runs alone against it.
/// </summary>
public class Store
{
    public readonly SemaphoreSlim Gate = new(1, 1);
    /// <summary>HTTP status of a refused business request (backend convention: 400 with the typed body).</summary>
    public int ErrorStatus = 400;
    /// <summary>Progress polls a checkout takes to reach Complete; the earlier ones answer BikeAvailable.</summary>
    public int PollsToComplete = 1;
    public readonly RSA SigningKey = RSA.Create(2048);
    public readonly string KeyId = Guid.NewGuid().ToString("N")[..16];

    public List<OidcClient> Clients;
    public List<BikeSystem> Systems;
    public List<PromoCode> Promos;
    public List<User> Users;
    public readonly List<Subscription> Subscriptions = new();
    public readonly List<Trip> Trips = new();
    public readonly List<Checkout> Checkouts = new();
    public readonly List<Ledger> Ledger = new();
    public readonly List<PushRegistration> Pushes = new();
    public readonly List<object> RepairRequests = new();
    public readonly Dictionary<string, string> SmsCodes = new();
    public readonly Dictionary<string, Token> Tokens = new();
    public readonly Dictionary<string, Token> RefreshTokens = new();
    public readonly Dictionary<string, AuthCode> Codes = new();

    private int _nextId = 10000;
    public int NextId() => ++_nextId;

    public Store(string seedPath)
    {
        var seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedPath), new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip });
        var now = DateTime.UtcNow;
        Clients = seed.Clients;
        Systems = seed.Systems;
        Promos = seed.PromoCodes;
        Users = seed.Users;
        foreach (var system in Systems)
        {
            system.Stations.ForEach(s => s.System = system);
        }
        foreach (var promo in Promos)
        {
            promo.Expires = promo.ExpiresInDays == null ? null : now.AddDays(promo.ExpiresInDays.Value);
        }
        foreach (var user in Users)
        {
            foreach (var s in user.Subscriptions)
            {
                var plan = Plan(s.SystemId, s.PlanId);
                var start = Whole(now.AddDays(-s.StartDaysAgo));
                Subscriptions.Add(new Subscription { SubscriptionId = s.SubscriptionId, UserId = user.UserId, SystemId = s.SystemId, PlanId = s.PlanId, StartDate = start, ExpirationDate = start.AddDays(plan.DurationInDays), ParentSubscriptionId = s.ParentSubscriptionId, RiderName = s.RiderName });
            }
            foreach (var a in user.Activity)
            {
                AddLedger(user.UserId, System(a.SystemId).Name, a.ItemType, a.ItemName, a.ItemAmount, now.AddDays(-a.DaysAgo));
            }
            foreach (var t in user.Trips)
            {
                var system = System(t.SystemId);
                var from = system.Stations.First(x => x.KioskId == t.FromKioskId);
                var start = now.AddDays(-t.DaysAgo);
                var trip = new Trip { TripId = NextId(), UserId = user.UserId, SubscriptionId = t.SubscriptionId, Bike = system.Bikes.First(b => b.Number == t.BikeNumber), Start = from, StartDock = 1, StartTime = Whole(start) };
                trip.Row = AddLedger(user.UserId, system.Name, "Trip", "Trip", 0, trip.StartTime);
                trip.Row.CheckoutLocation = from.Name;
                Trips.Add(trip);
                // A past ride leaves the bikes where the seed docks them.
                var (kiosk, dock) = (trip.Bike.KioskId, trip.Bike.Dock);
                EndTrip(trip, system.Stations.First(x => x.KioskId == t.ToKioskId), trip.StartTime.AddMinutes(t.Minutes));
                (trip.Bike.KioskId, trip.Bike.Dock) = (kiosk, dock);
            }
            user.Activity = null;
            user.Trips = null;
            user.Subscriptions = null;
        }
    }

    #region Lookups

    public static DateTime Whole(DateTime d) => new(d.Ticks - d.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Utc);

    public BikeSystem SystemByTenant(string tenant) => Systems.FirstOrDefault(s => string.Equals(s.Tenant, tenant, StringComparison.OrdinalIgnoreCase));

    public BikeSystem System(string systemId) => Systems.FirstOrDefault(s => string.Equals(s.SystemId, systemId, StringComparison.OrdinalIgnoreCase));

    public Plan Plan(string systemId, string planId) => System(systemId)?.Plans.FirstOrDefault(p => string.Equals(p.PlanId, planId, StringComparison.OrdinalIgnoreCase));

    public Station Station(string stationId) => Systems.SelectMany(s => s.Stations).FirstOrDefault(s => string.Equals(s.StationId, stationId, StringComparison.OrdinalIgnoreCase));

    public User UserByName(string name) => Users.FirstOrDefault(u => string.Equals(u.UserName, name, StringComparison.OrdinalIgnoreCase) || string.Equals(u.Email, name, StringComparison.OrdinalIgnoreCase));

    public List<Bike> DockedBikes(Station st) => st.System.Bikes.Where(b => b.KioskId == st.KioskId && b.Dock != null).ToList();

    public IEnumerable<Trip> OpenTrips(int userId) => Trips.Where(t => t.UserId == userId && t.IsOpen);

    #endregion

    #region Changes

    /// <summary>Adds a row to the user's activity, each row on its own whole second so the cursor paging stays exact.</summary>
    public Ledger AddLedger(int userId, string programName, string itemType, string itemName, double amount, DateTime at)
    {
        var date = Whole(at);
        while (Ledger.Any(l => l.UserId == userId && l.AssessedDate == date))
        {
            date = date.AddSeconds(-1);
        }
        var row = new Ledger { ReceiptId = NextId(), UserId = userId, AssessedDate = date, ProgramName = programName, ItemType = itemType, ItemName = itemName, ItemAmount = amount };
        Ledger.Add(row);
        return row;
    }

    /// <summary>Docks the trip's bike at the station and prices the ride.</summary>
    public void EndTrip(Trip trip, Station end, DateTime at)
    {
        var free = Enumerable.Range(1, end.DockCount).Except(DockedBikes(end).Select(b => b.Dock.Value)).FirstOrDefault();
        trip.Bike.KioskId = end.KioskId;
        trip.Bike.Dock = free;
        trip.End = end;
        trip.EndTime = at;
        trip.Minutes = Math.Max(1, (int)Math.Ceiling((at - trip.StartTime).TotalMinutes));
        trip.Miles = Math.Round((decimal)(Distance(trip.Start, end) * 1.2) + 0.1m, 2);
        // An e-bike ride costs by the minute; a classic ride is free for 30 minutes, then $3 per started 30 minutes.
        trip.Cost = trip.Bike.IsElectric ? 0.15m * trip.Minutes : trip.Minutes <= 30 ? 0 : 3m * (int)Math.Ceiling((trip.Minutes - 30) / 30.0);
        trip.Row.ItemName = trip.Bike.IsElectric ? "Ebike Trip" : "Trip";
        trip.Row.ItemAmount = (double)trip.Cost;
        trip.Row.CheckinDate = at;
        trip.Row.CheckinLocation = end.Name;
        trip.Row.Miles = trip.Miles;
        trip.Row.Duration = trip.Minutes;
    }

    private static double Distance(Station a, Station b)
    {
        var dLat = (b.Latitude - a.Latitude) * 69.0;
        var dLon = (b.Longitude - a.Longitude) * 69.0 * Math.Cos(a.Latitude * Math.PI / 180);
        return Math.Sqrt(dLat * dLat + dLon * dLon);
    }

    public Token Issue(bool isUser, string clientId, int userId, string scope)
    {
        var token = new Token { Value = Random(32), IsUser = isUser, ClientId = clientId, UserId = userId, Scope = scope, Expires = DateTime.UtcNow.AddHours(1) };
        Tokens[token.Value] = token;
        return token;
    }

    public static string Random(int bytes) => Convert.ToBase64String(RandomNumberGenerator.GetBytes(bytes)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

    #endregion
}
