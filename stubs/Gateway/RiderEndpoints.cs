// Stand-in for the rider gateway API: systems, stations, checkout, promo codes, push, SMS, repair and activity routes.
using System.Net;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.RegularExpressions;
using static Gateway.Api;

namespace Gateway;

public class CheckoutRequest
{
    public int DockNumber { get; set; }
    public string StationId { get; set; }
    public List<JsonElement> ModelFilters { get; set; }
}

public class PasswordResetRequest
{
    public string Email { get; set; }
    public string Username { get; set; }
    public string SystemId { get; set; }
}

public class SmsRequest
{
    public string PhoneNumber { get; set; }
    public string SystemId { get; set; }
}

public class PushRequest
{
    public string DevicePlatform { get; set; }
    public string InstallationId { get; set; }
    public string RegistrationToken { get; set; }
    public List<string> Tags { get; set; }
}

public class RepairBody
{
    public int? RequestedByRenterId { get; set; }
    public string SystemId { get; set; }
    public string Notes { get; set; }
    public List<BikeLine> RepairRequestBikeLineItems { get; set; }
    public List<StationLine> RepairRequestStationLineItems { get; set; }
}

public class BikeLine
{
    public int BikeIssueTypeId { get; set; }
    public int? KioskId { get; set; }
    public string BikeNumber { get; set; }
}

public class StationLine
{
    public int StationIssueTypeId { get; set; }
    public int? KioskId { get; set; }
}

public static class RiderEndpoints
{
    public static void Map(WebApplication app, Store s)
    {
        var anon = app.AnyToken(s);
        var user = app.UserToken(s);

        #region Systems and stations

        anon.MapGet("/programs/{group}/systems/summary", (HttpContext ctx) =>
            Results.Json(s.Systems.Select(x => Views.Summary(x, ctx.BaseUrl()))));

        anon.MapGet("/{tenant}/mobile/system/{systemId}", (HttpContext ctx, string tenant, string systemId) =>
            Known(s, tenant, systemId) is { } system ? Results.Json(Views.System(s, system, ctx.BaseUrl())) : NotFound("SystemNotFound"));

        anon.MapGet("/{tenant}/mobile/system/{systemId}/status", (string tenant, string systemId) =>
            Known(s, tenant, systemId) is { } system
                ? Results.Json(new { StationStatuses = system.Stations.Select(st => Views.Status(s, st)) })
                : NotFound("SystemNotFound"));

        anon.MapGet("/{tenant}/mobile/system/{systemId}/membershipPlans", (string tenant, string systemId) =>
            Known(s, tenant, systemId) is { } system
                ? Results.Json(system.Plans.OrderBy(p => p.DisplayOrder ?? int.MaxValue).Select(Views.Plan))
                : NotFound("SystemNotFound"));

        anon.MapGet("/{tenant}/mobile/{systemId}/eula", (string tenant, string systemId, string lang) =>
        {
            var system = Known(s, tenant, systemId);
            if (system == null)
            {
                return NotFound("SystemNotFound");
            }
            var eula = system.Eula.FirstOrDefault(e => string.Equals(e.Key, lang, StringComparison.OrdinalIgnoreCase));
            eula = eula.Key != null ? eula : system.Eula.FirstOrDefault(e => string.Equals(e.Key, "en-us", StringComparison.OrdinalIgnoreCase));
            return eula.Key != null ? Results.Json(new { EulaText = eula.Value, LanguageCode = eula.Key }) : NotFound("EulaNotFound");
        });

        anon.MapGet("/{tenant}/3/mobile/stationRefresh", (string tenant, string systemId, int? programId, int? kioskId) =>
        {
            var system = Known(s, tenant, systemId) ?? (s.SystemByTenant(tenant) != null ? s.Systems.FirstOrDefault(x => x.ProgramId == programId) : null);
            var station = system?.Stations.FirstOrDefault(st => st.KioskId == kioskId);
            return station == null ? NotFound("StationNotFound") : Results.Json(Views.Station(s, station));
        });

        app.MapGet("/static/logo-{systemId}.svg", (string systemId) =>
        {
            var system = s.System(systemId);
            var letter = WebUtility.HtmlEncode(system?.City?[..1] ?? "?");
            return system == null ? Results.NotFound() : Results.Text($"<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"64\" height=\"64\"><circle cx=\"32\" cy=\"32\" r=\"30\" fill=\"#0a7d3b\"/><text x=\"32\" y=\"42\" font-size=\"28\" text-anchor=\"middle\" fill=\"#fff\">{letter}</text></svg>", "image/svg+xml");
        });

        app.MapGet("/static/{systemId}/{page}", (string systemId, string page) =>
        {
            var system = s.System(systemId);
            return system == null ? Results.NotFound() : Results.Content($"<!DOCTYPE html><html><body><h1>{WebUtility.HtmlEncode(system.Name)}</h1><p>{WebUtility.HtmlEncode(page)}</p><p>{WebUtility.HtmlEncode(system.Email)} · {WebUtility.HtmlEncode(system.PhoneNumber)}</p></body></html>", "text/html");
        });

        #endregion

        #region Checkout

        user.MapPost("/{tenant}/2/mobile/checkout", (HttpContext ctx, string tenant, CheckoutRequest body) => StartCheckout(s, ctx.Rider(), tenant, body));

        user.MapGet("/{tenant}/mobile/checkout/{checkoutId}", (HttpContext ctx, string checkoutId) =>
        {
            var co = Guid.TryParse(checkoutId, out var id) ? s.Checkouts.FirstOrDefault(c => c.CheckoutId == id && c.UserId == ctx.Rider().UserId) : null;
            if (co == null)
            {
                return NotFound("CheckoutNotFound");
            }
            if (co.Status is 5 or 10)
            {
                co.Polls++;
                co.Status = co.Polls >= s.PollsToComplete ? 20 : 10;
                if (co.Status == 20)
                {
                    UnlockBike(s, co);
                }
            }
            return Results.Json(new { Status = co.Status, co.CheckoutId, TripId = co.Status == 20 ? co.TripId : (int?)null, co.Station.StationId, DockNumber = co.Dock });
        });

        // Ends a ride for a person or a test: the app itself has no check-in call.
        app.MapPost("/_admin/trips/{tripId:int}/end", (int tripId, CheckoutRequest body) =>
        {
            var trip = s.Trips.FirstOrDefault(t => t.TripId == tripId && t.IsOpen);
            var station = s.Station(body?.StationId) ?? trip?.Start;
            if (trip == null)
            {
                return NotFound("TripNotFound");
            }
            if (s.DockedBikes(station).Count >= station.DockCount)
            {
                return Results.Json(new { ErrorList = Errors("StationFull") }, statusCode: 409);
            }
            s.EndTrip(trip, station, DateTime.UtcNow);
            return Results.Json(Views.MobileTrip(trip, 1));
        });

        #endregion

        #region Purchase helpers, account validation, SMS, push

        anon.MapGet("/{tenant}/mobile/promocode", (string tenant, string promoCode, string planId, string email) =>
        {
            var system = s.SystemByTenant(tenant);
            var plan = system?.Plans.FirstOrDefault(p => string.Equals(p.PlanId, planId, StringComparison.OrdinalIgnoreCase));
            var (promo, error) = CheckPromo(s, system, plan, promoCode, Plus(email));
            return error == null
                ? Results.Json(new { DiscountedPassCost = promo.PriceFor(plan) })
                : s.Refuse(new { DiscountedPassCost = plan?.Price ?? 0, ErrorList = Errors(error.Value.Code) });
        });

        anon.MapGet("/{tenant}/validation", (string tenant, string username) =>
        {
            var name = Plus(username);
            return Results.Json(new { IsUsernameAvailable = !string.IsNullOrEmpty(name) && s.UserByName(name) == null });
        });

        anon.MapPut("/{tenant}/mobile/user/password/reset", (string tenant, PasswordResetRequest body) =>
        {
            var found = s.UserByName(body?.Username ?? "") ?? s.UserByName(body?.Email ?? "");
            if (found == null)
            {
                Console.WriteLine($"Password reset asked for unknown account '{body?.Email ?? body?.Username}' ({body?.SystemId}).");
                return Results.Json(new { ErrorList = Errors("UserNotFound") }, statusCode: StatusCodes.Status404NotFound);
            }
            Console.WriteLine($"Password reset mail for {found.Email} (user {found.UserId}, system {body.SystemId}): the rider would get a link to choose a new password.");
            return Results.NoContent();
        });

        anon.MapPost("/{tenant}/mobile/smscode", (string tenant, SmsRequest body) =>
        {
            var digits = Regex.Replace(body?.PhoneNumber ?? "", "[^0-9]", "");
            if (digits.Length < 10 || digits.Length > 15)
            {
                return s.Refuse(new { body?.PhoneNumber, Message = "The phone number is not valid.", ErrorList = Errors("UserPhoneNumberInvalid") });
            }
            var code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
            s.SmsCodes[digits] = code;
            Console.WriteLine($"SMS to {body.PhoneNumber}: your verification code is {code}");
            return Results.Json(new { body.PhoneNumber, Code = code });
        });

        anon.MapPost("/{tenant}/mobile/registerPushUser", (string tenant, PushRequest body) =>
        {
            if (string.IsNullOrWhiteSpace(body?.RegistrationToken))
            {
                return s.Refuse(new { IsSuccess = false, Message = "A registration token is required.", ErrorList = Errors("RegistrationTokenRequired") });
            }
            s.Pushes.RemoveAll(p => p.RegistrationToken == body.RegistrationToken || (!string.IsNullOrEmpty(body.InstallationId) && p.InstallationId == body.InstallationId));
            s.Pushes.Add(new PushRegistration { InstallationId = body.InstallationId, RegistrationToken = body.RegistrationToken, DevicePlatform = body.DevicePlatform, Tags = body.Tags ?? new(), Tenant = tenant });
            return Results.Json(new { IsSuccess = true, body.RegistrationToken });
        });

        // The app deletes with Shiny's registration token, the one it registered as InstallationId.
        anon.MapDelete("/{tenant}/mobile/deletePushUser", (string tenant, string registrationToken) =>
            s.Pushes.RemoveAll(p => p.RegistrationToken == registrationToken || p.InstallationId == registrationToken) > 0
                ? Results.Json(new { IsSuccess = true })
                : s.Refuse(new { IsSuccess = false, Message = "No push registration has this token.", ErrorList = Errors("RegistrationNotFound") }));

        #endregion

        #region Repair

        anon.MapGet("/{tenant}/renteradvisory/issuetypes", (string tenant) =>
        {
            var system = s.SystemByTenant(tenant);
            return system == null ? NotFound("SystemNotFound") : Results.Json(new
            {
                BikeIssueTypes = system.BikeIssueTypes.Select(i => new { BikeIssueTypeId = i.Id, i.Order, IssueDescription = i.Description, IssueDescriptionES = i.DescriptionES }),
                StationIssueTypes = system.StationIssueTypes.Select(i => new { StationIssueTypeId = i.Id, i.Order, IssueDescription = i.Description, IssueDescriptionES = i.DescriptionES }),
            });
        });

        anon.MapPost("/{tenant}/renteradvisory/repairrequest", (string tenant, RepairBody body) =>
        {
            var system = s.System(body?.SystemId) ?? s.SystemByTenant(tenant);
            var bikes = body?.RepairRequestBikeLineItems ?? new();
            var stations = body?.RepairRequestStationLineItems ?? new();
            string error = system == null ? "SystemNotFound"
                : bikes.Count + stations.Count == 0 ? "NoIssueSelected"
                : bikes.Any(b => system.BikeIssueTypes.All(i => i.Id != b.BikeIssueTypeId)) || stations.Any(x => system.StationIssueTypes.All(i => i.Id != x.StationIssueTypeId)) ? "UnknownIssueType"
                : bikes.Any(b => system.Bikes.All(x => !string.Equals(x.Number, b.BikeNumber?.Trim(), StringComparison.OrdinalIgnoreCase))) ? "UnknownBikeNumber"
                : null;
            if (error != null)
            {
                return s.Refuse(new { RepairRequest = body, Success = false, Message = error == "UnknownBikeNumber" ? "No bike has that number." : "The repair request is not complete.", Errors = new object[] { new ErrorItem(error) } });
            }
            s.RepairRequests.Add(body);
            Console.WriteLine($"Repair request #{s.RepairRequests.Count} for {system.SystemId}: bikes {string.Join(", ", bikes.Select(b => $"{b.BikeNumber} (issue {b.BikeIssueTypeId})"))}; notes: {body.Notes}");
            return Results.Json(new { RepairRequest = body, Success = true, Message = "Thank you, the repair request was received." });
        });

        #endregion

        #region Rider history

        user.MapGet("/{tenant}/mobile/user/activities", (HttpContext ctx, int? count, string cursor) =>
        {
            var rows = s.Ledger.Where(l => l.UserId == ctx.Rider().UserId).OrderByDescending(l => l.AssessedDate).ToList();
            var from = ParseCursor(cursor);
            var take = count is > 0 ? count.Value : 100;
            // Page one's cursor is the device's "now", cut to the second: it includes everything.
            var page = from == null || from >= Store.Whole(DateTime.UtcNow).AddSeconds(-2) ? rows : rows.Where(l => l.AssessedDate < from).ToList();
            var items = page.Take(take).ToList();
            return Results.Json(new
            {
                UserActivities = items.Select(Views.Activity),
                Pagination = new { TotalRecords = rows.Count, PageNumer = (rows.Count - page.Count) / take + 1, Cursor = page.Count > take ? items.Last().AssessedDate : (DateTime?)null },
            });
        });

        user.MapGet("/{tenant}/2/mobile/user/latesttrips", (HttpContext ctx, int? count) =>
            Results.Json(s.Trips.Where(t => t.UserId == ctx.Rider().UserId).OrderByDescending(t => t.StartTime).Take(count is > 0 ? count.Value : 100).Select((t, i) => Views.MobileTrip(t, i + 1))));

        #endregion
    }

    public static IResult NotFound(string code) => Results.Json(new { ErrorList = Errors(code) }, statusCode: 404);

    /// <summary>A system named in the path, under any known tenant (tenants compare case-insensitively).</summary>
    private static BikeSystem Known(Store s, string tenant, string systemId) => s.SystemByTenant(tenant) == null ? null : s.System(systemId);

    /// <summary>
    /// The promo-code rule: InvalidCodeError for an unknown or expired code, InvalidUseError when it does not apply
    /// (another plan, the e-mail's domain, no uses left). Code is the wire code, Registration the ErrorCodes.cs one.
    /// </summary>
    public static (PromoCode promo, (string Code, string Registration)? error) CheckPromo(Store s, BikeSystem system, Plan plan, string code, string email)
    {
        var promo = system == null ? null : s.Promos.FirstOrDefault(p => string.Equals(p.Code, code?.Trim(), StringComparison.OrdinalIgnoreCase) && string.Equals(p.SystemId, system.SystemId, StringComparison.OrdinalIgnoreCase));
        if (promo == null || plan == null)
        {
            return (null, ("InvalidCodeError", "RegistrationPromoCodeInvalid"));
        }
        if (promo.Expires < DateTime.UtcNow)
        {
            return (null, ("InvalidCodeError", "PromoCodeExpired"));
        }
        if (promo.PlanIds.Count > 0 && !promo.PlanIds.Contains(plan.PlanId, StringComparer.OrdinalIgnoreCase))
        {
            return (null, ("InvalidUseError", "RegistrationPromoCodeInvalid"));
        }
        if (promo.EmailDomain != null && email?.EndsWith("@" + promo.EmailDomain, StringComparison.OrdinalIgnoreCase) != true)
        {
            return (null, ("InvalidUseError", "PromoCodeInvalidEmailDomain"));
        }
        if (promo.UsesLeft is <= 0)
        {
            return (null, ("InvalidUseError", "PromoCodeUseLimitReached"));
        }
        return (promo, null);
    }

    /// <summary>
    /// Checks the rider, the pass and the dock, then holds the bike for the checkout; the progress poll unlocks it.
    /// A refused checkout still gets a CheckoutId, whose progress is Error.
    /// </summary>
    private static IResult StartCheckout(Store s, User user, string tenant, CheckoutRequest body)
    {
        var st = s.Station(body?.StationId);
        if (st == null || s.SystemByTenant(tenant) == null)
        {
            return NotFound("StationNotFound");
        }
        var co = new Checkout { CheckoutId = Guid.NewGuid(), UserId = user.UserId, Station = st, Dock = body.DockNumber, Status = -1 };
        s.Checkouts.Add(co);
        IResult Refused(params string[] codes) => s.Refuse(new { id = 0, TripId = 0, co.CheckoutId, Status = "Error", st.KioskId, ErrorList = Errors(codes) });

        if (!st.IsInService || !st.IsInstalled)
        {
            return Refused("BikeNotAvailable", "StationNotInService");
        }
        if (user.IsBlocked)
        {
            return Refused("CheckoutDeclined", "UserIsBlocked");
        }
        if (user.IsDelinquent)
        {
            return Refused("CheckoutDeclined", "UserIsDelinquent");
        }
        var pending = s.Checkouts.Where(c => c.UserId == user.UserId && c.Status is 5 or 10).ToList();
        var riding = s.OpenTrips(user.UserId).Count() + pending.Count;
        if (riding >= st.System.MaxBikeLimit)
        {
            return Refused("CheckoutDeclined", "BikeLimitReached");
        }
        // One bike per pass at a time, as the app counts it: a pass held by an open trip is in use.
        var used = s.OpenTrips(user.UserId).Select(t => t.SubscriptionId).Concat(pending.Select(c => c.SubscriptionId)).ToHashSet();
        var passes = s.Subscriptions.Where(x => x.UserId == user.UserId && x.IsActive && !used.Contains(x.SubscriptionId) && string.Equals(x.SystemId, st.System.SystemId, StringComparison.OrdinalIgnoreCase))
            .OrderBy(x => x.ParentSubscriptionId != null).ThenBy(x => x.ExpirationDate).ToList();
        if (passes.Count == 0)
        {
            return Refused("CheckoutDeclined", "NoValidPass");
        }
        var bike = s.DockedBikes(st).FirstOrDefault(b => b.Dock == body.DockNumber);
        if (bike == null || bike.ReservedBy != null)
        {
            return Refused("BikeNotAvailable");
        }
        if (st.UnresponsiveDocks.Contains(body.DockNumber))
        {
            return Refused("RequestExpired");
        }
        var filters = (body.ModelFilters ?? new()).Select(f => f.ValueKind == JsonValueKind.Number ? Views.BikeModels.ElementAtOrDefault(f.GetInt32()) : f.GetString()).ToList();
        if (filters.Count > 0 && !filters.Contains(bike.Model, StringComparer.OrdinalIgnoreCase))
        {
            // The dock holds another kind of bike than the rider chose.
            return Results.Json(new { id = 0, TripId = 0, co.CheckoutId, Status = "Error", st.KioskId, CheckoutError = "RiderReportedDockMismatch" });
        }

        co.Bike = bike;
        co.SubscriptionId = passes[0].SubscriptionId;
        co.TripId = s.NextId();
        co.Status = 5;
        bike.ReservedBy = co.CheckoutId;
        return Results.Json(new
        {
            id = co.TripId, co.TripId, co.CheckoutId, Status = "initiated",
            CheckoutsRemaining = Math.Max(0, Math.Min(st.System.MaxBikeLimit - riding - 1, passes.Count - 1)),
            st.KioskId, co.SubscriptionId, ModelFilters = new[] { bike.Model },
        });
    }

    /// <summary>The dock let the bike go: it leaves the dock and the ride starts, showing in the activity.</summary>
    private static void UnlockBike(Store s, Checkout co)
    {
        co.Bike.KioskId = null;
        co.Bike.Dock = null;
        co.Bike.ReservedBy = null;
        var trip = new Trip { TripId = co.TripId, UserId = co.UserId, SubscriptionId = co.SubscriptionId, Bike = co.Bike, Start = co.Station, StartDock = co.Dock, StartTime = DateTime.UtcNow };
        trip.Row = s.AddLedger(co.UserId, co.Station.System.Name, "Trip", co.Bike.IsElectric ? "Ebike Trip" : "Trip", 0, trip.StartTime);
        trip.Row.CheckoutLocation = co.Station.Name;
        s.Trips.Add(trip);
        Console.WriteLine($"Trip {trip.TripId}: bike {co.Bike.Number} left {co.Station.Name} dock {co.Dock}.");
    }
}
