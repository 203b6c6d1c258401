// Stand-in for the rider gateway API: the account (user, edit, preferences, card, delete) and purchase (registration, renewal, additional passes) routes.
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using static Gateway.Api;

namespace Gateway;

public class CardInfo
{
    public string CardNumber { get; set; }
    public string ExpirationMonth { get; set; }
    public string ExpirationYear { get; set; }
    public string Cvc { get; set; }
    public string ZipCode { get; set; }
    public string CardFullName { get; set; }
}

public class RegistrationUser
{
    public string Password { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Email { get; set; }
    public string Phone { get; set; }
    public string ZipCode { get; set; }
    public bool? AcceptedEula { get; set; }
    public string CheckoutPin { get; set; }
    public string AddressState { get; set; }
}

public class AddedRider
{
    public string AdditionalRiderName { get; set; }
    public DateTime? EulaTimestamp { get; set; }
}

public class RegistrationRequest
{
    public string PlanId { get; set; }
    public string PromotionCode { get; set; }
    public bool? IsAutoRenewing { get; set; }
    public RegistrationUser User { get; set; }
    public List<AddedRider> AdditionalRiders { get; set; }
    public string StripeTokenId { get; set; }
    public CardInfo MobileCardInfo { get; set; }
}

public class AdditionalRequest
{
    public string PlanId { get; set; }
    public string PromotionCode { get; set; }
    public string StripeTokenId { get; set; }
    public List<AddedRider> AdditionalRiders { get; set; }
}

/// <summary>
/// The card processor of the stand-in: Luhn and expiry checks, brand from the number, and the usual decline test numbers.
/// </summary>
public static class Cards
{
    private static readonly string[] _declined = { "4000000000000002", "4000000000009995", "4000000000009987", "4000000000000069" };

    public static (Card card, string error) FromInfo(CardInfo info, DateTime? expiration = null)
    {
        var number = Regex.Replace(info.CardNumber ?? "", "[^0-9]", "");
        if (number.Length < 13 || number.Length > 19 || !Luhn(number))
        {
            return (null, "CardNumberInvalid");
        }
        var type = number[0] == '4' ? 0
            : Between(number[..2], 51, 55) || Between(number[..4], 2221, 2720) ? 1
            : number[..2] is "34" or "37" ? 2
            : number.StartsWith("6011") || number.StartsWith("65") || Between(number[..3], 644, 649) ? 3
            : -1;
        if (type < 0)
        {
            return (null, "CardTypeNotSupported");
        }
        int month, year;
        if (int.TryParse(info.ExpirationMonth, out month) && int.TryParse(info.ExpirationYear, out year))
        {
            year += year < 100 ? 2000 : 0;
            if (month < 1 || month > 12 || new DateTime(year, month, 1).AddMonths(1) <= DateTime.UtcNow)
            {
                return (null, "CardExpired");
            }
        }
        else if (expiration is { Year: > 1 } date)
        {
            (month, year) = (date.Month, date.Year);
        }
        else
        {
            return (null, "CardExpired");
        }
        return _declined.Contains(number) ? (null, "CardDeclined") : (new Card { Type = type, LastFour = number[^4..], ExpirationMonth = month, ExpirationYear = year }, null);
    }

    /// <summary>A wallet token (Apple Pay through Stripe): test tokens name their brand; "declined" ones are refused.</summary>
    public static (Card card, string error) FromToken(string token)
    {
        if (token.Contains("declined", StringComparison.OrdinalIgnoreCase))
        {
            return (null, "CardDeclined");
        }
        var (type, last) = token.Contains("master", StringComparison.OrdinalIgnoreCase) ? (1, "4444")
            : token.Contains("amex", StringComparison.OrdinalIgnoreCase) ? (2, "8431")
            : token.Contains("discover", StringComparison.OrdinalIgnoreCase) ? (3, "1117")
            : (0, "4242");
        return (new Card { Type = type, LastFour = last, ExpirationMonth = 12, ExpirationYear = DateTime.UtcNow.Year + 3 }, null);
    }

    /// <summary>Pays with the card sent, else the wallet token, else the card on file.</summary>
    public static (Card card, string error) Pay(CardInfo info, string token, Card onFile) =>
        !string.IsNullOrWhiteSpace(info?.CardNumber) ? FromInfo(info)
        : !string.IsNullOrWhiteSpace(token) ? FromToken(token)
        : onFile != null ? (onFile, null)
        : (null, "PaymentMissing");

    private static bool Between(string digits, int low, int high) => int.TryParse(digits, out var n) && n >= low && n <= high;

    private static bool Luhn(string number)
    {
        var sum = 0;
        for (var i = 0; i < number.Length; i++)
        {
            var d = number[number.Length - 1 - i] - '0';
            sum += i % 2 == 1 ? (d * 2 > 9 ? d * 2 - 9 : d * 2) : d;
        }
        return sum % 10 == 0;
    }
}

public static class AccountEndpoints
{
    private static readonly Regex _email = new(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

    public static void Map(WebApplication app, Store s)
    {
        var anon = app.AnyToken(s);
        var user = app.UserToken(s);

        #region Account

        user.MapGet("/{tenant}/mobile/user", (HttpContext ctx) => Results.Json(Views.User(s, ctx.Rider())));

        user.MapPatch("/{tenant}/mobile/user", (HttpContext ctx, JsonObject body) => Edit(s, ctx.Rider(), body));
        user.MapPatch("/mobile/user", (HttpContext ctx, JsonObject body) => Edit(s, ctx.Rider(), body));

        user.MapPatch("/{tenant}/mobile/user/preferences", (HttpContext ctx, JsonObject body) =>
        {
            var u = ctx.Rider();
            var names = new[] { "OptInSms", "OptInPush", "OptInEmail", "OptInGpsTracking" };
            if (names.Any(n => body.Str(n) != null && body.Flag(n) == null))
            {
                return s.Refuse(new { Result = false, ErrorList = Errors("OptInEmailInvalid") });
            }
            u.OptInSms = body.Flag("OptInSms") ?? u.OptInSms;
            u.OptInPush = body.Flag("OptInPush") ?? u.OptInPush;
            u.OptInEmail = body.Flag("OptInEmail") ?? u.OptInEmail;
            u.OptInGpsTracking = body.Flag("OptInGpsTracking") ?? u.OptInGpsTracking;
            return Results.Json(new { Result = true, u.OptInSms, u.OptInPush, u.OptInEmail, u.OptInGpsTracking });
        });

        anon.MapPost("/{tenant}/mobile/user/verifyemail", (string tenant, string username) =>
        {
            var u = s.UserByName(Plus(username) ?? "");
            if (u == null)
            {
                return RiderEndpoints.NotFound("UserNotFound");
            }
            Console.WriteLine($"Account verification mail sent to {u.Email}.");
            return Results.NoContent();
        });

        user.MapDelete("/{tenant}/mobile/user", (HttpContext ctx) =>
        {
            var u = ctx.Rider();
            var refusal = u.IsDelinquent ? "UserIsDelinquent" : u.IsBlocked ? "UserIsBlocked" : s.OpenTrips(u.UserId).Any() ? "UserIsDelinquent" : null;
            if (refusal != null)
            {
                return s.Refuse(new { u.UserId, ErrorList = Errors(refusal) });
            }
            s.Users.Remove(u);
            s.Subscriptions.RemoveAll(x => x.UserId == u.UserId);
            s.Pushes.RemoveAll(p => p.Tags.Any(t => string.Equals(t, "username:" + u.UserName, StringComparison.OrdinalIgnoreCase)));
            foreach (var key in s.Tokens.Where(t => t.Value.IsUser && t.Value.UserId == u.UserId).Select(t => t.Key).ToList())
            {
                s.Tokens.Remove(key);
            }
            foreach (var key in s.RefreshTokens.Where(t => t.Value.UserId == u.UserId).Select(t => t.Key).ToList())
            {
                s.RefreshTokens.Remove(key);
            }
            Console.WriteLine($"User {u.UserId} ({u.UserName}) deleted.");
            return Results.Json(new { u.UserId });
        });

        #endregion

        #region Purchases

        anon.MapPost("/{tenant}/mobile/registration", (string tenant, RegistrationRequest body) =>
        {
            IResult Fail(string status, params string[] codes) => s.Refuse(new { RegistrationStatus = status, ErrorList = Errors(codes) });
            var system = s.SystemByTenant(tenant);
            var plan = system?.Plans.FirstOrDefault(p => string.Equals(p.PlanId, body?.PlanId, StringComparison.OrdinalIgnoreCase));
            var r = body?.User;
            if (system == null || !system.StripeEnabled)
            {
                return Fail("ProcessingError", "InAppPurchasesNotSupported");
            }
            if (plan == null)
            {
                return Fail("ProcessingError", "ProgramNotFoundForSubscriptionType");
            }
            var invalid = r == null || !_email.IsMatch(r.Email ?? "") ? "RegistrationUserEmailInvalid"
                : s.UserByName(r.Email) != null ? "RegistrationUserEmailAlreadyInUse"
                : (r.Password ?? "").Length < 5 ? "RegistrationUserPasswordInvalid"
                : string.IsNullOrWhiteSpace(r.FirstName) ? "RegistrationUserFirstNameInvalid"
                : string.IsNullOrWhiteSpace(r.LastName) ? "RegistrationUserLastNameInvalid"
                : r.AcceptedEula != true ? "RegistrationNotAcceptedEula"
                : null;
            if (invalid != null)
            {
                return Fail("ProcessingError", invalid);
            }
            var (promo, promoError) = string.IsNullOrWhiteSpace(body.PromotionCode) ? (null, null) : RiderEndpoints.CheckPromo(s, system, plan, body.PromotionCode, r.Email);
            if (promoError != null)
            {
                return Fail("ProcessingError", "RegistrationPromoCodeInvalid", promoError.Value.Registration);
            }
            var (card, payError) = Cards.Pay(body.MobileCardInfo, body.StripeTokenId, null);
            if (payError != null)
            {
                return Fail("PaymentError", "PaymentError", payError);
            }

            var u = new User
            {
                UserId = s.Users.Select(x => x.UserId).DefaultIfEmpty(1000).Max() + 1, UserName = r.Email.Trim(), Email = r.Email.Trim(), Password = r.Password,
                FirstName = r.FirstName.Trim(), LastName = r.LastName.Trim(), Phone = r.Phone, ZipCode = r.ZipCode ?? body.MobileCardInfo?.ZipCode, State = r.AddressState,
                CheckoutPin = r.CheckoutPin, Card = card, OptInEmail = true, OptInPush = true, OptInSms = true,
                OptInAutoRenew = plan.ForceAutoRenew || (plan.AllowAutoRenew && body.IsAutoRenewing == true),
            };
            s.Users.Add(u);
            var cost = Buy(s, u, system, plan, promo, $"{u.FirstName} {u.LastName}", body.AdditionalRiders?.Select(x => x.AdditionalRiderName));
            Console.WriteLine($"Registered user {u.UserId} ({u.UserName}) with {plan.Name} in {system.Name} for {cost:C}.");
            return Results.Json(new { RegistrationStatus = "Success", Cost = cost, u.UserId });
        });

        user.MapPost("/{tenant}/mobile/renewal", (HttpContext ctx, string tenant, RegistrationRequest body) =>
        {
            IResult Fail(string status, params string[] codes) => s.Refuse(new { RegistrationStatus = status, ErrorList = Errors(codes) });
            var u = ctx.Rider();
            var (system, plan, promo, refusal) = Offer(s, u, tenant, body?.PlanId, body?.PromotionCode);
            if (refusal != null)
            {
                return Fail("ProcessingError", refusal);
            }
            var (card, payError) = Cards.Pay(body.MobileCardInfo, body.StripeTokenId, u.Card);
            if (payError != null)
            {
                return Fail("PaymentError", "PaymentError", payError);
            }
            u.Card = card;
            u.OptInAutoRenew = plan.ForceAutoRenew || (plan.AllowAutoRenew && body.IsAutoRenewing == true);
            var cost = Buy(s, u, system, plan, promo, $"{u.FirstName} {u.LastName}", body.AdditionalRiders?.Select(x => x.AdditionalRiderName));
            Console.WriteLine($"User {u.UserId} renewed {plan.Name} in {system.Name} for {cost:C}.");
            return Results.Json(new { RegistrationStatus = "Success", Cost = cost, u.UserId });
        });

        user.MapPost("/{tenant}/mobile/additionalmemberships", (HttpContext ctx, string tenant, AdditionalRequest body) =>
        {
            var u = ctx.Rider();
            IResult Fail(params string[] codes) => s.Refuse(new { SubscriptionPurchased = 0, u.UserId, TotalCost = 0, Errors = Errors(codes) });
            var (system, plan, promo, refusal) = Offer(s, u, tenant, body?.PlanId, body?.PromotionCode);
            if (refusal != null)
            {
                return Fail(refusal.Prepend("ProcessingError").ToArray());
            }
            var (card, payError) = Cards.Pay(null, body.StripeTokenId, u.Card);
            if (payError != null)
            {
                return Fail("PaymentError", payError);
            }
            u.Card = card;
            // The first rider is the account holder.
            var riders = (body.AdditionalRiders ?? new()).Select(x => x.AdditionalRiderName).ToList();
            var first = riders.FirstOrDefault() ?? $"{u.FirstName} {u.LastName}";
            var count = s.Subscriptions.Count;
            var cost = Buy(s, u, system, plan, promo, first, riders.Skip(1), renew: false);
            return Results.Json(new { SubscriptionPurchased = s.Subscriptions.Count - count, u.UserId, TotalCost = (double)cost, ReceiptId = s.Ledger.Last().ReceiptId.ToString() });
        });

        #endregion
    }

    /// <summary>
    /// The program and plan a signed-in rider's purchase is for, with the promo code it applies, or
    /// the codes that refuse it: no in-app purchases, an unknown plan, a blocked or delinquent
    /// rider, a promo code that does not apply.
    /// </summary>
    private static (BikeSystem system, Plan plan, PromoCode promo, string[] refusal) Offer(Store s, User u, string tenant, string planId, string promoCode)
    {
        var system = s.SystemByTenant(tenant);
        var plan = system?.Plans.FirstOrDefault(p => string.Equals(p.PlanId, planId, StringComparison.OrdinalIgnoreCase));
        if (system == null || !system.StripeEnabled)
        {
            return (system, plan, null, new[] { "InAppPurchasesNotSupported" });
        }
        if (plan == null)
        {
            return (system, null, null, new[] { "ProgramNotFoundForSubscriptionType" });
        }
        if (u.IsBlocked || u.IsDelinquent)
        {
            return (system, plan, null, new[] { u.IsBlocked ? "UserIsBlocked" : "UserIsDelinquent" });
        }
        var (promo, promoError) = string.IsNullOrWhiteSpace(promoCode) ? (null, null) : RiderEndpoints.CheckPromo(s, system, plan, promoCode, u.Email);
        if (promoError != null)
        {
            return (system, plan, null, new[] { "RegistrationPromoCodeInvalid", promoError.Value.Registration });
        }
        return (system, plan, promo, null);
    }

    /// <summary>
    /// Adds the passes and charges them: one for the holder and one (a child pass) per added rider; a promo lowers one pass.
    /// A renewal of an unexpired pass of the same plan extends it instead.
    /// </summary>
    private static decimal Buy(Store s, User u, BikeSystem system, Plan plan, PromoCode promo, string holder, IEnumerable<string> riders, bool renew = true)
    {
        var now = Store.Whole(DateTime.UtcNow);
        var others = riders?.Where(x => !string.IsNullOrWhiteSpace(x)).ToList() ?? new();
        var current = renew ? s.Subscriptions.FirstOrDefault(x => x.UserId == u.UserId && x.ParentSubscriptionId == null && x.PlanId == plan.PlanId && x.SystemId == system.SystemId && x.ExpirationDate > now) : null;
        Subscription parent;
        if (current != null)
        {
            current.ExpirationDate = current.ExpirationDate.AddDays(plan.DurationInDays);
            parent = current;
        }
        else
        {
            parent = new Subscription { SubscriptionId = s.NextId(), UserId = u.UserId, SystemId = system.SystemId, PlanId = plan.PlanId, StartDate = now, ExpirationDate = now.AddDays(plan.DurationInDays), RiderName = holder };
            s.Subscriptions.Add(parent);
        }
        foreach (var name in others)
        {
            s.Subscriptions.Add(new Subscription { SubscriptionId = s.NextId(), UserId = u.UserId, SystemId = system.SystemId, PlanId = plan.PlanId, StartDate = now, ExpirationDate = now.AddDays(plan.DurationInDays), ParentSubscriptionId = parent.SubscriptionId, RiderName = name });
        }
        var cost = plan.Price * (1 + others.Count) - (promo == null ? 0 : plan.Price - promo.PriceFor(plan));
        if (promo?.UsesLeft != null)
        {
            promo.UsesLeft--;
        }
        s.AddLedger(u.UserId, system.Name, "Charge", "Membership Fee", (double)cost, DateTime.UtcNow);
        return cost;
    }

    /// <summary>
    /// PATCH of the profile. Three callers share it: the profile edit (all fields; null strings leave a value as it is),
    /// the auto-renew switch (it names TenantName and sends OptInAutoRenew) and the card edit (it sends CardInfo).
    /// </summary>
    private static IResult Edit(Store s, User u, JsonObject body)
    {
        body ??= new JsonObject();
        IResult Fail(string reason, string code, string editError = null, bool badDate = false) =>
            s.Refuse(new { Result = false, ReasonDescription = reason, InvalidExpirationDate = badDate, EditUserError = editError, ErrorList = Errors(code) });

        if ((body.Field("CardInfo") ?? body.Field("MobileCardInfo")) is JsonObject cardNode)
        {
            var info = new CardInfo { CardNumber = cardNode.Str("CardNumber"), ExpirationMonth = cardNode.Str("ExpirationMonth"), ExpirationYear = cardNode.Str("ExpirationYear"), Cvc = cardNode.Str("Cvc"), ZipCode = cardNode.Str("ZipCode") };
            DateTime? expiration = DateTime.TryParse(body.Str("ExpirationDate"), out var d) ? d : null;
            var (card, error) = Cards.FromInfo(info, expiration);
            if (error != null)
            {
                return Fail(error switch { "CardExpired" => "The card's expiration date is not valid.", "CardDeclined" => "The card was declined.", _ => "The card number is not valid." }, "PaymentError", badDate: error == "CardExpired");
            }
            u.Card = card;
            return Results.Json(Views.Edited(s, u));
        }

        var email = body.Str("Email")?.Trim();
        if (email != null && !string.Equals(email, u.Email, StringComparison.OrdinalIgnoreCase))
        {
            if (!_email.IsMatch(email))
            {
                return Fail("The email address is not valid.", "UserEmailInvalid");
            }
            if (s.UserByName(email) is { } other && other != u)
            {
                return Fail("The email address is in use.", "UserEmailInvalid", "EmailExists");
            }
        }
        var password = body.Str("Password");
        if (password != null && password.Length < 5)
        {
            return Fail("The password is too short.", "UserPasswordInvalid");
        }
        if (body.Str("StripeTokenId") is { Length: > 0 } token)
        {
            var (card, error) = Cards.FromToken(token);
            if (error != null)
            {
                return Fail("The card was declined.", "PaymentError");
            }
            u.Card = card;
        }

        if (email != null)
        {
            if (string.Equals(u.UserName, u.Email, StringComparison.OrdinalIgnoreCase))
            {
                u.UserName = email;
            }
            u.Email = email;
        }
        u.Password = password ?? u.Password;
        u.FirstName = body.Str("FirstName") ?? u.FirstName;
        u.LastName = body.Str("LastName") ?? u.LastName;
        u.Phone = body.Str("Phone") ?? u.Phone;
        u.State = body.Str("State") ?? u.State;
        if (body.Str("TenantName") != null)
        {
            u.OptInAutoRenew = body.Flag("OptInAutoRenew") ?? u.OptInAutoRenew;
        }
        else
        {
            u.ZipCode = body.Str("ZipCode") ?? u.ZipCode;
            u.Language = body.Str("Language") ?? u.Language;
            u.CheckoutPin = body.Str("CheckoutPin") ?? u.CheckoutPin;
            u.OptInAutoRenew = body.Flag("IsAutoRenew") ?? body.Flag("OptInAutoRenew") ?? u.OptInAutoRenew;
            u.OptInEmail = body.Flag("OptInEmail") ?? u.OptInEmail;
            u.OptInPush = body.Flag("OptInPush") ?? u.OptInPush;
            u.OptInSms = body.Flag("OptInSms") ?? u.OptInSms;
        }
        return Results.Json(Views.Edited(s, u));
    }
}
