// Stand-in for the rider gateway API and the identity server: builds the one web application that serves both.
using System.Globalization;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace Gateway;

public static class GatewayServer
{
    /// <summary>
    /// Builds the stand-in with a fresh copy of the seed. The address comes from "Urls" (appsettings.json) or --urls.
    /// </summary>
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        var store = new Store(builder.Configuration["Gateway:Seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json"))
        {
            ErrorStatus = builder.Configuration.GetValue("Gateway:ErrorStatusCode", 400),
            PollsToComplete = builder.Configuration.GetValue("Gateway:PollsToComplete", 1),
        };
        builder.Services.AddSingleton(store);
        builder.Services.ConfigureHttpJsonOptions(o =>
        {
            o.SerializerOptions.PropertyNamingPolicy = null;
            o.SerializerOptions.PropertyNameCaseInsensitive = true;
            o.SerializerOptions.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull;
            o.SerializerOptions.NumberHandling = JsonNumberHandling.AllowReadingFromString;
        });

        var app = builder.Build();
        app.Use(async (ctx, next) =>
        {
            // A URI built with an empty tenant carries "//"; the routes never hold one.
            var path = ctx.Request.Path.Value ?? "/";
            if (path.Contains("//"))
            {
                ctx.Request.Path = Regex.Replace(path, "/{2,}", "/");
            }
            await store.Gate.WaitAsync();
            try
            {
                await next();
            }
            finally
            {
                store.Gate.Release();
            }
            Console.WriteLine($"{ctx.Request.Method} {ctx.Request.Path}{ctx.Request.QueryString} -> {ctx.Response.StatusCode}");
        });
        app.UseRouting();

        IdentityEndpoints.Map(app, store);
        RiderEndpoints.Map(app, store);
        AccountEndpoints.Map(app, store);
        app.MapFallback((HttpContext ctx) =>
        {
            Console.WriteLine($"Unmatched route: {ctx.Request.Method} {ctx.Request.Path}{ctx.Request.QueryString}");
            return Results.Json(new { ErrorList = Api.Errors("RouteNotFound") }, statusCode: 404);
        });
        return app;
    }
}

/// <summary>
/// What the gateway routes share: bearer checks, error bodies and lenient reading of raw values.
/// </summary>
public static class Api
{
    public record ErrorItem(string ErrorCode);

    public static ErrorItem[] Errors(params string[] codes) => codes.Select(c => new ErrorItem(c)).ToArray();

    /// <summary>A refused business request: the typed body with its ErrorList, under the configured status.</summary>
    public static IResult Refuse(this Store s, object body) => Results.Json(body, statusCode: s.ErrorStatus);

    public static Token Bearer(this HttpContext ctx, Store s)
    {
        var header = ctx.Request.Headers.Authorization.ToString();
        if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }
        return s.Tokens.TryGetValue(header[7..].Trim(), out var token) && token.Expires > DateTime.UtcNow ? token : null;
    }

    /// <summary>Routes the app calls with the anonymous (client credentials) token; a user token does as well.</summary>
    public static RouteGroupBuilder AnyToken(this WebApplication app, Store s) =>
        app.MapGroup("").AddEndpointFilter(async (fc, next) =>
            fc.HttpContext.Bearer(s) == null ? Results.Text("The bearer token is missing, unknown or expired.", statusCode: 401) : await next(fc));

    /// <summary>Routes that act for the signed-in rider; the rider is then in HttpContext.Items["rider"].</summary>
    public static RouteGroupBuilder UserToken(this WebApplication app, Store s) =>
        app.MapGroup("").AddEndpointFilter(async (fc, next) =>
        {
            var token = fc.HttpContext.Bearer(s);
            var user = token?.IsUser == true ? s.Users.FirstOrDefault(u => u.UserId == token.UserId) : null;
            if (user == null)
            {
                return Results.Text("A signed-in user's bearer token is required.", statusCode: 401);
            }
            fc.HttpContext.Items["rider"] = user;
            return await next(fc);
        });

    public static User Rider(this HttpContext ctx) => ctx.Items["rider"] as User;

    public static string BaseUrl(this HttpContext ctx) => $"{ctx.Request.Scheme}://{ctx.Request.Host}{ctx.Request.PathBase}";

    /// <summary>Raw query values: a "+" of an email arrives as a space.</summary>
    public static string Plus(string value) => value?.Trim().Replace(' ', '+');

    /// <summary>The activity cursor: the app sends the UTC time in the culture-invariant round-trip form ("o"), escaped.</summary>
    public static DateTime? ParseCursor(string raw)
    {
        if (string.IsNullOrWhiteSpace(raw))
        {
            return null;
        }
        foreach (var culture in new[] { CultureInfo.InvariantCulture, new CultureInfo("en-US"), new CultureInfo("en-GB"), new CultureInfo("de-DE"), new CultureInfo("fr-FR"), CultureInfo.CurrentCulture })
        {
            if (DateTime.TryParse(raw, culture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var date))
            {
                return date;
            }
        }
        return null;
    }

    public static JsonNode Field(this JsonObject o, string name) =>
        o?.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value;

    public static string Str(this JsonObject o, string name) => o.Field(name) is JsonValue v ? v.ToString() : null;

    /// <summary>A flag sent as true/false or as the strings "True"/"False".</summary>
    public static bool? Flag(this JsonObject o, string name) => bool.TryParse(o.Str(name), out var b) ? b : null;
}
