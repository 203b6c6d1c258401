// Stand-in for the rider gateway API: the JSON shapes it answers with (PascalCase, enum names as strings).
namespace Gateway;

public static class Views
{
    public static readonly string[] BikeModels = { "QuaraVel10", "QuaraVel20", "Smart", "Electric" };

    public static object Summary(BikeSystem s, string baseUrl) => new
    {
        s.ProgramId, s.SystemId, s.Tenant, s.Name, s.Latitude, s.Longitude, s.City, s.State,
        Logo = $"{baseUrl}/static/logo-{s.SystemId}.svg",
    };

    public static object System(Store store, BikeSystem s, string baseUrl) => new
    {
        s.ProgramId, s.SystemId, s.Name, s.Latitude, s.Longitude, s.City, s.State, s.Email, s.PhoneNumber,
        Logo = $"{baseUrl}/static/logo-{s.SystemId}.svg",
        MapLogo = $"{baseUrl}/static/logo-{s.SystemId}.svg",
        s.Tenant,
        MobileCheckout = true,
        Url = $"{baseUrl}/static/{s.SystemId}/home",
        AboutUrl = $"{baseUrl}/static/{s.SystemId}/about",
        FaqUrl = $"{baseUrl}/static/{s.SystemId}/faq",
        ReportBikeProblemUrl = $"{baseUrl}/static/{s.SystemId}/repair",
        PurchaseUrl = $"{baseUrl}/static/{s.SystemId}/passes",
        s.StripeEnabled, s.DisplayApplePayButtonInApp, s.MaxBikeLimit, s.AppPhoneNumberValidation,
        IsTBTEnabled = false,
        BikeModels = s.BikeModels,
        StationTypes = new[] { new { Id = 1, Name = "Dock station", HasDocks = true, CanPublicCheckoutReturn = true, CanAcceptPayments = false, CanIssueRfid = false, HasVersion = true, HasLocation = true, HasGeofence = false, IsActive = true, IsExclusive = false, UsesDeviceService = false } },
        Stations = s.Stations.Select(st => Station(store, st)),
        BikeStatuses = Array.Empty<object>(),
    };

    public static object Station(Store store, Station st)
    {
        var status = Status(store, st);
        return new
        {
            st.StationId, st.KioskId, st.System.ProgramId, st.System.SystemId, st.Name, st.Address, st.Latitude, st.Longitude, st.IsV3Station, st.DockCount,
            status.BikesAvailable, status.DocksAvailable, Status = status,
        };
    }

    public record BikeView(int DockNumber, string BikeType, int? BatteryMillivolts, string BikeModelId, string BikeNumber);
    public record TypeCounts(int ElectricBikes, int ClassicBikes);
    public record StatusView(string StationId, bool IsInstalled, bool IsInService, bool IsRenting, bool IsReturning, int BikesAvailable, int DocksAvailable, List<BikeView> AvailableBikes, TypeCounts AvailableBikeTypeCounts);

    /// <summary>Docked bikes count only while the station is in service; a bike being unlocked is no longer offered.</summary>
    public static StatusView Status(Store store, Station st)
    {
        var docked = store.DockedBikes(st);
        var bikes = st.IsInService && st.IsInstalled
            ? docked.Where(b => b.ReservedBy == null).OrderBy(b => b.Dock).Select(b => new BikeView(b.Dock.Value, b.IsElectric ? "EBike" : "Classic", b.BatteryMillivolts, b.Model, b.Number)).ToList()
            : new List<BikeView>();
        var usable = st.IsInService && st.IsInstalled;
        return new StatusView(st.StationId, st.IsInstalled, st.IsInService, usable, usable, bikes.Count, usable ? st.DockCount - docked.Count : 0, bikes,
            new TypeCounts(bikes.Count(b => b.BikeType == "EBike"), bikes.Count(b => b.BikeType != "EBike")));
    }

    public static object Plan(Plan p) => new
    {
        p.PlanId, p.Name, p.Price, p.Description, p.DurationInDays, p.AllowAutoRenew, p.AutoRenewDefault, p.ForceAutoRenew,
        p.MembershipCardAllowed, p.MembershipCardCost, p.MembershipCardDefault, p.AllowMultipleBikes, p.IsMember, p.DisplayOrder,
    };

    public static object Subscription(Store store, Subscription sub)
    {
        var plan = store.Plan(sub.SystemId, sub.PlanId);
        return new
        {
            sub.SubscriptionId, sub.SystemId, sub.PlanId, PlanName = plan?.Name, sub.StartDate, sub.ExpirationDate, sub.ParentSubscriptionId, sub.RiderName,
            sub.IsActive, IsMember = plan?.IsMember ?? false, AllowMultipleBikes = plan?.AllowMultipleBikes ?? false, AllowAutoRenew = plan?.AllowAutoRenew ?? false,
            MembershipCardAllowed = plan?.MembershipCardAllowed ?? false, MembershipCardCost = plan?.MembershipCardCost ?? 0,
        };
    }

    /// <summary>An open trip as UserModel.ActiveTrips holds it; SubscriptionId is a string there.</summary>
    public static object ActiveTrip(Trip t, int index) => new
    {
        t.TripId, BikeModelId = t.Bike.Model, Index = index, t.Start.System.SystemId, SystemName = t.Start.System.Name,
        Start = new { Date = t.StartTime, t.Start.Name, Lat = (decimal)t.Start.Latitude, Lng = (decimal)t.Start.Longitude, Type = "Station" },
        Miles = 0m, Cost = 0m, Minutes = (int)(DateTime.UtcNow - t.StartTime).TotalMinutes, IsPaused = false, BikeVisibleId = t.Bike.Number,
        SubscriptionId = t.SubscriptionId.ToString(),
    };

    public static object MobileTrip(Trip t, int index) => new
    {
        t.TripId, t.UserId, Index = index, SystemName = t.Start.System.Name,
        Start = new { Date = t.StartTime, t.Start.Name, Lat = (decimal)t.Start.Latitude, Lon = (decimal)t.Start.Longitude, Type = 0, Distance = 0.0 },
        End = t.End == null ? null : new { Date = t.EndTime.Value, t.End.Name, Lat = (decimal)t.End.Latitude, Lon = (decimal)t.End.Longitude, Type = 0, Distance = 0.0 },
        t.Miles, t.Cost, t.Minutes,
    };

    public static object User(Store store, User u)
    {
        var subs = store.Subscriptions.Where(s => s.UserId == u.UserId).OrderBy(s => s.SubscriptionId).ToList();
        return new
        {
            u.UserId, u.UserName, PreferredUsername = u.UserName, u.Email, u.Phone, u.FirstName, u.LastName, u.ZipCode, u.State, u.Language,
            u.OptInAutoRenew, u.OptInEmail, u.OptInPush, u.OptInSms, u.OptInGpsTracking,
            HasStripe = u.Card != null, CardType = u.Card?.Type ?? -1, CardLastFour = u.Card?.LastFour,
            CardExpirationMonth = u.Card?.ExpirationMonth ?? 0, CardExpirationYear = u.Card?.ExpirationYear ?? 0,
            u.IsDelinquent, u.IsBlocked, UserHasActiveCards = false, HasOpenFailedTransactions = u.IsDelinquent,
            Subscriptions = subs.Select(s => Subscription(store, s)),
            ActiveTrips = store.OpenTrips(u.UserId).OrderBy(t => t.StartTime).Select((t, i) => ActiveTrip(t, i + 1)),
        };
    }

    /// <summary>EditUserResponse: the stored profile after the change, with Result true.</summary>
    public static object Edited(Store store, User u)
    {
        var sub = store.Subscriptions.Where(s => s.UserId == u.UserId && s.ParentSubscriptionId == null).OrderByDescending(s => s.IsActive).ThenBy(s => s.ExpirationDate).FirstOrDefault();
        var plan = sub == null ? null : store.Plan(sub.SystemId, sub.PlanId);
        return new
        {
            Result = true, u.UserName, u.Email, u.Phone, u.FirstName, u.LastName, u.ZipCode, u.IsDelinquent, IsAutoRenew = u.OptInAutoRenew,
            SubscriptionStatus = sub == null ? null : sub.IsActive ? "Active" : "Expired", SubscriptionName = plan?.Name,
            u.OptInEmail, u.OptInPush, u.OptInSms, u.OptInGpsTracking, u.Language,
            CardType = u.Card?.Type ?? -1, CardLastFour = u.Card?.LastFour, CardExpirationMonth = u.Card?.ExpirationMonth ?? 0, CardExpirationYear = u.Card?.ExpirationYear ?? 0,
            HasStripe = u.Card != null, sub?.PlanId, sub?.SystemId, SystemName = store.System(sub?.SystemId)?.Name, UserHasActiveCards = false,
        };
    }

    public static object Activity(Ledger l) => new
    {
        l.ReceiptId, l.AssessedDate, l.ProgramName, l.ItemType, l.ItemName, l.ItemAmount, l.CheckoutLocation, l.CheckinDate, l.CheckinLocation, l.Miles, l.Duration,
    };
}
