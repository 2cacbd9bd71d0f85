// The game server stand-in: the game's HTTP API (/v1/...) answered from memory on this machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public class ServerStandIn
{
    static readonly string[] PlayerFields = { "country_code", "company_name", "money", "money_earned", "fans", "prestige", "crystals", "is_cheater" };

    readonly object gate = new object();
    readonly Dictionary<string, string> nicksByToken = new Dictionary<string, string>();
    readonly Dictionary<string, JsonObject> players = new Dictionary<string, JsonObject>();
    readonly Dictionary<string, JsonObject> adminOverrides = new Dictionary<string, JsonObject>();
    readonly Dictionary<string, JsonObject> companies = new Dictionary<string, JsonObject>();
    readonly JsonArray errorReports = new JsonArray();
    double clockOffsetSeconds;

    public static WebApplication Create(string url)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls(url);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var app = builder.Build();
        new ServerStandIn().Map(app);
        return app;
    }

    void Map(WebApplication app)
    {
        app.MapPost("/v1/register", (JsonObject body) => Locked(() =>
        {
            var nick = (string)body["nick"];
            var existing = body["existing"]?.GetValue<bool>() == true;
            if (string.IsNullOrWhiteSpace(nick)) return Error(400, "Nick is missing");
            if (existing && !players.ContainsKey(nick)) return Error(404, "Nick does not exist");
            if (!existing && players.ContainsKey(nick)) return Error(409, "Nick already exists");
            if (!existing)
                players[nick] = new JsonObject { ["nick"] = nick, ["country_code"] = "", ["company_name"] = "", ["money"] = 0, ["money_earned"] = 0, ["fans"] = 0, ["prestige"] = 0, ["crystals"] = 0, ["is_cheater"] = false };
            var token = Guid.NewGuid().ToString("N");
            nicksByToken[token] = nick;
            return Results.Json(new JsonObject { ["auth_token"] = token });
        }));

        app.MapGet("/v1/time", () => Results.Json(new JsonObject
        {
            ["datetime"] = DateTimeOffset.UtcNow.AddSeconds(clockOffsetSeconds).ToString("yyyy-MM-dd'T'HH:mm:sszzz", CultureInfo.InvariantCulture)
        }));
        app.MapPut("/v1/time", (JsonObject body) => Locked(() =>
        {
            clockOffsetSeconds = Num(body["offset_seconds"]);
            return Empty();
        }));

        app.MapGet("/v1/players/{nick}", (string nick, HttpContext ctx) => Locked(() =>
        {
            if (NickOf(ctx) == null) return Error(401, "Unauthorized");
            return players.ContainsKey(nick) ? Results.Json(PlayerWithRank(nick)) : Error(404, "Player does not exist");
        }));
        app.MapPut("/v1/players/{nick}", (string nick, JsonObject body, HttpContext ctx) => Locked(() =>
        {
            var caller = NickOf(ctx);
            if (caller == null) return Error(401, "Unauthorized");
            if (caller != nick) return Error(403, "Forbidden");
            foreach (var field in PlayerFields.Where(body.ContainsKey))
                players[nick][field] = body[field]?.DeepClone();
            return Empty();
        }));
        app.MapGet("/v1/players/{nick}/admin_overrides", (string nick, HttpContext ctx) => Locked(() =>
        {
            if (NickOf(ctx) != nick) return Error(401, "Unauthorized");
            if (!adminOverrides.Remove(nick, out var refund)) return Results.Ok();
            return Results.Json(refund);
        }));
        app.MapPut("/v1/players/{nick}/admin_overrides", (string nick, JsonObject body) => Locked(() =>
        {
            adminOverrides[nick] = body;
            return Empty();
        }));

        app.MapPost("/v1/debug/error_reports", (JsonObject body) => Locked(() =>
        {
            errorReports.Add(body);
            return Empty();
        }));
        app.MapGet("/v1/debug/error_reports", () => Locked(() => Results.Json(errorReports)));

        app.MapPost("/v1/companies", (JsonObject body, HttpContext ctx) => Locked(() =>
        {
            var caller = NickOf(ctx);
            var name = (string)body["company_name"];
            if (caller == null) return Error(401, "Unauthorized");
            if (string.IsNullOrWhiteSpace(name)) return Error(400, "Company name is missing");
            if (companies.ContainsKey(name)) return Error(409, "Company already exists");
            companies[name] = new JsonObject { ["company_name"] = name, ["description"] = "", ["members"] = new JsonArray(caller), ["upgrades"] = new JsonObject(), ["company_points"] = 0, ["mini_game"] = new JsonObject() };
            players[caller]["company_name"] = name;
            return Empty();
        }));
        app.MapPut("/v1/companies/{company}", (string company, JsonObject body, HttpContext ctx) => WithCompany(ctx, company, true, c =>
        {
            c["description"] = (string)body["description"];
            return Empty();
        }));
        app.MapDelete("/v1/companies/{company}", (string company, string nick, HttpContext ctx) => WithCompany(ctx, company, true, c =>
        {
            if (NickOf(ctx) != nick) return Error(403, "Forbidden");
            foreach (var member in c["members"].AsArray())
                players[(string)member]["company_name"] = "";
            companies.Remove(company);
            return Empty();
        }));
        app.MapGet("/v1/companies/{company}/members", (string company, HttpContext ctx) => WithCompany(ctx, company, false, c =>
            Results.Json(new JsonObject
            {
                ["company_name"] = company,
                ["members"] = new JsonArray(c["members"].AsArray().Select(m => (JsonNode)PlayerWithRank((string)m)).ToArray())
            })));
        app.MapGet("/v1/companies/{company}/upgrades", (string company, HttpContext ctx) => WithCompany(ctx, company, false, c =>
            Results.Json(new JsonObject
            {
                ["upgrades"] = new JsonArray(c["upgrades"].AsObject().Select(u => (JsonNode)new JsonObject { ["name"] = u.Key, ["level"] = u.Value.DeepClone() }).ToArray()),
                ["company_points"] = c["company_points"].DeepClone()
            })));
        app.MapPost("/v1/companies/{company}/upgrades", (string company, JsonObject body, HttpContext ctx) => WithCompany(ctx, company, true, c =>
        {
            foreach (var upgrade in body["upgrades"]?.AsArray() ?? new JsonArray())
                c["upgrades"][(string)upgrade["name"]] = upgrade["level"]?.DeepClone();
            return SubtractPoints(c, body);
        }));
        app.MapPut("/v1/companies/{company}/upgrades/{name}", (string company, string name, JsonObject body, HttpContext ctx) => WithCompany(ctx, company, true, c =>
        {
            c["upgrades"][name] = body["upgrade_level"]?.DeepClone();
            return SubtractPoints(c, body);
        }));
        app.MapPost("/v1/companies/{company}/mini_game", (string company, JsonObject body, HttpContext ctx) => WithCompany(ctx, company, true, c =>
        {
            var nick = NickOf(ctx);
            c["mini_game"][nick] = Math.Max(Num(c["mini_game"][nick]), Num(body["score"]));
            return Empty();
        }));
    }

    IResult Locked(Func<IResult> handler)
    {
        lock (gate) return handler();
    }

    IResult WithCompany(HttpContext ctx, string company, bool authorized, Func<JsonObject, IResult> handler) => Locked(() =>
    {
        if (authorized && NickOf(ctx) == null) return Error(401, "Unauthorized");
        return companies.TryGetValue(company, out var c) ? handler(c) : Error(404, "Company does not exist");
    });

    string NickOf(HttpContext ctx)
    {
        var header = (string)ctx.Request.Headers.Authorization;
        return header != null && header.StartsWith("Bearer ") && nicksByToken.TryGetValue(header.Substring(7), out var nick) ? nick : null;
    }

    JsonObject PlayerWithRank(string nick)
    {
        var player = players[nick].DeepClone().AsObject();
        player["rank"] = (1 + players.Values.Count(p => Num(p["money_earned"]) > Num(player["money_earned"]))).ToString(CultureInfo.InvariantCulture);
        return player;
    }

    static IResult SubtractPoints(JsonObject company, JsonObject body)
    {
        company["company_points"] = Num(company["company_points"]) - Num(body["company_points_to_subtract"]);
        return Empty();
    }

    static double Num(JsonNode node) => node == null ? 0 : double.Parse(node.ToJsonString(), CultureInfo.InvariantCulture);

    static IResult Empty() => Results.Json(new JsonObject());

    static IResult Error(int status, string message) => Results.Json(new JsonObject { ["errors"] = message }, statusCode: status);
}
