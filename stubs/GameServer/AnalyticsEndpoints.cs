// Stand-in for the backend's analytics API and for the Piwik web-analytics server the game reads.
// The backend part: the Piwik ref book (its host name from data.json piwik.domain, and the key this
// stand-in issued), the sales a shop's web store reports, the sales amount (24 h, 30 and 90 days,
// lifetime) and top sales computed from them, and the shop's tracking ids. The Piwik part, under
// that host name: the tracking endpoint (piwik.php) that records the web store's page views as
// visits, and the reporting API (Actions.getPageUrls, UserCountry.getCountry,
// MarketingCampaignsReporting.getSource, Referrers.getSocials, VisitsSummary.getUniqueVisitors)
// computed from those visits. Replies are shaped as GetRefBookPiwikResponse,
// GetAnaliticSalesAmountResponse, GetAnalyticTopSalesResponse and the Piwik *Response classes read them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    /// <summary>One line of an order the web store reported.</summary>
    public class Sale
    {
        public string OrderId;
        public string ProductId;
        public string ItemName;
        public int Quantity;
        /// <summary>The catalog price, and the price the shop sold at (its margin applied).</summary>
        public float NetPrice;
        public float SellPrice;
        public DateTime CreatedAt;
    }

    /// <summary>What the Piwik stand-in holds: the key it issued and the visits it tracked.</summary>
    public class PiwikState
    {
        public readonly string Key = Guid.NewGuid().ToString("N");
        public readonly List<PiwikVisit> Visits = new List<PiwikVisit>();
    }

    /// <summary>A visitor's page views with less than 30 minutes between them; the first one tells where it came from.</summary>
    public class PiwikVisit
    {
        public int SiteId;
        public string VisitorId;
        /// <summary>Two-letter country code, lower case; "xx" when unknown.</summary>
        public string Country;
        public string Referrer;
        /// <summary>The landing page's campaign source (mtm_source, pk_source, utm_source), or null.</summary>
        public string CampaignSource;
        /// <summary>The landing page's campaign name (mtm_campaign, pk_campaign, utm_campaign), or null.</summary>
        public string Campaign;
        public List<(string Url, DateTime Time)> Actions = new List<(string, DateTime)>();
        public DateTime First => Actions[0].Time;
        public DateTime Last => Actions[Actions.Count - 1].Time;
    }

    public static class AnalyticsEndpoints
    {
        static readonly TimeSpan VisitGap = TimeSpan.FromMinutes(30);

        public static void Map(WebApplication app, GameState state)
        {
            string domain = (string)state.Data["piwik"]["domain"];

            app.MapGet("/api/v1/refbooks/piwik", () => Reply.Ok(new JsonObject
            {
                ["settings"] = new JsonObject { ["PIWIK_DOMAIN"] = domain, ["PIWIK_KEY"] = state.Piwik.Key, ["CASH_TIME"] = 0 }
            }));

            // The web store reports a sold product. Body: order_id, product_id, item_quantity and,
            // for a sale it reports late, created_at (Unix seconds). The shop's first sale grants it
            // a free domain (in a zone is_for_free_after_first_sale).
            app.MapPost("/api/v1/shops/{shopId:int}/sales", async (HttpContext context, int shopId) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var shop = state.Shops.FirstOrDefault(s => s.Id == shopId);
                    if (shop == null)
                    {
                        return Reply.Error(ShopEndpoints.ShopNotFound, "The store was not found");
                    }
                    string productId = Reply.Text(body, "product_id");
                    var found = state.Data["categories"].AsArray()
                        .SelectMany(c => (c["subcategories"] as JsonArray ?? new JsonArray()).Select(s => (category: c, sub: s)))
                        .SelectMany(x => (x.sub["products"] as JsonArray ?? new JsonArray()).Select(p => (x.category, x.sub, product: p)))
                        .FirstOrDefault(x => (string)x.product["ID"] == productId);
                    if (found.product == null || !int.TryParse(Reply.Text(body, "item_quantity") ?? "1", out int quantity) || quantity < 1)
                    {
                        return Reply.Error(Codes.MissingField, "A known product_id and a quantity are required");
                    }
                    string margin = shop.Categories.TryGetValue((string)found.category["id"], out var chosen)
                        && chosen.TryGetValue((string)found.sub["id"], out string held) ? held : (string)found.sub["marginality_coof"];
                    float price = (float)found.product["price"];
                    var sale = new Sale
                    {
                        OrderId = Reply.Text(body, "order_id"),
                        ProductId = productId,
                        ItemName = (string)found.product["name"],
                        Quantity = quantity,
                        NetPrice = price,
                        SellPrice = (float)Math.Round(price * float.Parse(margin, CultureInfo.InvariantCulture), 2),
                        CreatedAt = long.TryParse(Reply.Text(body, "created_at"), out long at) ? DateTimeOffset.FromUnixTimeSeconds(at).UtcDateTime : DateTime.UtcNow
                    };
                    if (shop.Sales.Count == 0)
                    {
                        shop.Fields[DomainEndpoints.FreeDomainGrantedField] = 1;
                    }
                    shop.Sales.Add(sale);
                    return Reply.Ok(new JsonObject { ["order_id"] = sale.OrderId, ["sell_price"] = sale.SellPrice });
                }
            });

            // The money the player's shop took: sell price times quantity, in each time window.
            app.MapGet("/api/v1/analytics/sales-amount", (HttpContext context) =>
            {
                lock (state.Gate)
                {
                    var shop = ShopEndpoints.FindShop(state, Server.CurrentUser(context));
                    if (shop == null)
                    {
                        return Reply.Error(ShopEndpoints.ShopNotFound, "The store was not found");
                    }
                    var now = DateTime.UtcNow;
                    float Amount(TimeSpan window) => (float)Math.Round(shop.Sales.Where(s => now - s.CreatedAt <= window).Sum(s => s.SellPrice * s.Quantity), 2);
                    return Reply.Ok(new JsonObject
                    {
                        ["sales_amount"] = new JsonObject
                        {
                            ["nof_24h"] = Amount(TimeSpan.FromHours(24)),
                            ["nof_30days"] = Amount(TimeSpan.FromDays(30)),
                            ["nof_90days"] = Amount(TimeSpan.FromDays(90)),
                            ["nof_lifetime"] = Amount(TimeSpan.MaxValue)
                        }
                    });
                }
            });

            // The items sold, by how many were sold, most first.
            app.MapGet("/api/v1/analytics/top-sales", (HttpContext context) =>
            {
                lock (state.Gate)
                {
                    var shop = ShopEndpoints.FindShop(state, Server.CurrentUser(context));
                    if (shop == null)
                    {
                        return Reply.Error(ShopEndpoints.ShopNotFound, "The store was not found");
                    }
                    var top = new JsonArray();
                    foreach (var item in shop.Sales.GroupBy(s => s.ItemName).OrderByDescending(g => g.Sum(s => s.Quantity)))
                    {
                        top.Add(new JsonObject { ["item_name"] = item.Key, ["sales_count"] = item.Sum(s => s.Quantity) });
                    }
                    return Reply.Ok(new JsonObject { ["top_sales"] = top });
                }
            });

            // Body: UpdateShopIdsRequest; the ids sent replace the ones held, GET shops/mine gives them back.
            app.MapPut("/api/v1/shops/mine/analytics", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var shop = ShopEndpoints.FindShop(state, Server.CurrentUser(context));
                    if (shop == null)
                    {
                        return Reply.Error(ShopEndpoints.ShopNotFound, "The store was not found");
                    }
                    foreach (string key in new[] { "ga_tracking_id", "fb_pixel_id", "gadw_customer_id" })
                    {
                        if (Reply.Text(body, key) is string id)
                        {
                            shop.Fields[key] = id;
                        }
                    }
                    return Reply.Ok(new JsonObject());
                }
            });

            // Piwik's tracking API, as the web store's pages call it: idsite, url, urlref, _id (the
            // visitor), country and cdt (a past time, Unix seconds), the last two with token_auth.
            app.MapMethods("/" + domain + "/piwik.php", new[] { "GET", "POST" }, (HttpContext context) =>
            {
                var q = context.Request.Query;
                if (!int.TryParse(q["idsite"], out int site) || string.IsNullOrEmpty(q["url"]))
                {
                    return Results.BadRequest();
                }
                bool trusted = q["token_auth"] == state.Piwik.Key;
                var time = trusted && long.TryParse(q["cdt"], out long cdt) ? DateTimeOffset.FromUnixTimeSeconds(cdt).UtcDateTime : DateTime.UtcNow;
                string visitor = string.IsNullOrEmpty(q["_id"]) ? context.Connection.RemoteIpAddress?.ToString() : q["_id"].ToString();
                lock (state.Gate)
                {
                    var visit = state.Piwik.Visits.LastOrDefault(v => v.SiteId == site && v.VisitorId == visitor && time >= v.Last && time - v.Last < VisitGap);
                    if (visit == null)
                    {
                        var landing = new Uri(q["url"].ToString(), UriKind.Absolute);
                        var query = Microsoft.AspNetCore.WebUtilities.QueryHelpers.ParseQuery(landing.Query);
                        string Param(params string[] keys) => keys.Select(k => query.TryGetValue(k, out var v) ? v.ToString() : null).FirstOrDefault(v => !string.IsNullOrEmpty(v))?.ToLowerInvariant();
                        visit = new PiwikVisit
                        {
                            SiteId = site,
                            VisitorId = visitor,
                            Country = trusted && !string.IsNullOrEmpty(q["country"]) ? q["country"].ToString().ToLowerInvariant() : "xx",
                            Referrer = q["urlref"],
                            CampaignSource = Param("mtm_source", "pk_source", "utm_source"),
                            Campaign = Param("mtm_campaign", "pk_campaign", "utm_campaign")
                        };
                        state.Piwik.Visits.Add(visit);
                    }
                    visit.Actions.Add((q["url"].ToString(), time));
                }
                return Results.NoContent();
            });

            // Piwik's reporting API: module=API, method, idSite, date, period, expanded, filter_limit,
            // token_auth. Errors come as Piwik sends them: {"result":"error","message":...}.
            app.MapGet("/" + domain + "/", (HttpContext context) =>
            {
                var q = context.Request.Query;
                if (q["module"] != "API" || q["token_auth"] != state.Piwik.Key || !int.TryParse(q["idSite"], out int site))
                {
                    return PiwikError("You can't access this resource as it requires 'view' access for the website id = " + q["idSite"] + ".");
                }
                var periods = Periods(q["date"], q["period"]);
                if (periods == null)
                {
                    return PiwikError("The date '" + q["date"] + "' or the period '" + q["period"] + "' is not supported.");
                }
                Func<List<PiwikVisit>, JsonNode> report;
                switch ((string)q["method"])
                {
                    case "VisitsSummary.getUniqueVisitors":
                        report = visits => visits.Select(v => v.VisitorId).Distinct().Count();
                        break;
                    case "UserCountry.getCountry":
                        var countries = state.Data["countries"].AsArray();
                        report = visits => Rows(visits, v => v.Country, (code, row) =>
                        {
                            row["label"] = (string)countries.FirstOrDefault(c => string.Equals((string)c["code"], code, StringComparison.OrdinalIgnoreCase))?["name_en"] ?? "Unknown";
                            row["code"] = code;
                            row["segment"] = "countryCode==" + code;
                        });
                        break;
                    case "Referrers.getSocials":
                        var socials = state.Data["piwik"]["socials"].AsObject();
                        report = visits => Rows(visits, v => Social(socials, v.Referrer), (name, row) => row["url"] = SocialHost(socials, name));
                        break;
                    case "MarketingCampaignsReporting.getSource":
                        report = visits => Rows(visits, v => v.CampaignSource, (source, row) => { });
                        break;
                    case "Actions.getPageUrls":
                        report = visits => PageUrls(visits, q["expanded"] == "1");
                        break;
                    default:
                        return PiwikError("The method '" + q["method"] + "' does not exist or is not available in the module 'API'.");
                }
                int limit = int.TryParse(q["filter_limit"], out int l) ? l : 100;
                JsonNode Limited(JsonNode node) => node is JsonArray rows && limit >= 0 ? new JsonArray(rows.Take(limit).Select(r => r.DeepClone()).ToArray()) : node;
                lock (state.Gate)
                {
                    List<PiwikVisit> In((DateTime From, DateTime To, string Label) p) =>
                        state.Piwik.Visits.Where(v => v.SiteId == site && v.First >= p.From && v.First < p.To).ToList();
                    if (periods.Count == 1 && !((string)q["date"]).Contains("last") && !((string)q["date"]).Contains("previous"))
                    {
                        // A single number comes as {"value":n}; in a series each period gives the number.
                        var single = report(In(periods[0]));
                        return Reply.Json(single is JsonValue ? new JsonObject { ["value"] = single } : Limited(single));
                    }
                    var series = new JsonObject();
                    foreach (var p in periods)
                    {
                        series[p.Label] = Limited(report(In(p)));
                    }
                    return Reply.Json(series);
                }
            });
        }


        static IResult PiwikError(string message)
        {
            return Reply.Json(new JsonObject { ["result"] = "error", ["message"] = message });
        }

        /// <summary>
        /// The periods a date asks for: one for today, yesterday or YYYY-MM-DD; N for lastN (ending
        /// with today's period) or previousN (ending with the one before). UTC, weeks from Monday.
        /// </summary>
        static List<(DateTime From, DateTime To, string Label)> Periods(string date, string period)
        {
            var today = DateTime.UtcNow.Date;
            (DateTime, DateTime, string)? Of(DateTime day)
            {
                switch (period)
                {
                    case "day": return (day, day.AddDays(1), day.ToString("yyyy-MM-dd"));
                    case "week":
                        var monday = day.AddDays(-(((int)day.DayOfWeek + 6) % 7));
                        return (monday, monday.AddDays(7), monday.ToString("yyyy-MM-dd") + "," + monday.AddDays(6).ToString("yyyy-MM-dd"));
                    case "month":
                        var first = new DateTime(day.Year, day.Month, 1);
                        return (first, first.AddMonths(1), first.ToString("yyyy-MM"));
                    case "year":
                        var jan = new DateTime(day.Year, 1, 1);
                        return (jan, jan.AddYears(1), jan.ToString("yyyy"));
                    default: return null;
                }
            }
            DateTime Step(DateTime day, int n) => period == "day" ? day.AddDays(n) : period == "week" ? day.AddDays(7 * n) : period == "month" ? day.AddMonths(n) : day.AddYears(n);

            var list = new List<(DateTime, DateTime, string)>();
            int count = 1;
            DateTime end;
            if (date == "today") end = today;
            else if (date == "yesterday") end = today.AddDays(-1);
            else if (date != null && (date.StartsWith("last") || date.StartsWith("previous")) && int.TryParse(date.Substring(date.StartsWith("last") ? 4 : 8), out count) && count > 0)
                end = date.StartsWith("last") ? today : Step(today, -1);
            else if (!DateTime.TryParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out end)) return null;
            for (int i = count - 1; i >= 0; i--)
            {
                var p = Of(Step(end, -i));
                if (p == null) return null;
                list.Add(p.Value);
            }
            return list;
        }

        /// <summary>One Piwik report row per key (visits without one left out), most visits first.</summary>
        static JsonArray Rows(List<PiwikVisit> visits, Func<PiwikVisit, string> key, Action<string, JsonObject> describe)
        {
            var rows = new JsonArray();
            foreach (var group in visits.Where(v => key(v) != null).GroupBy(key).OrderByDescending(g => g.Count()))
            {
                var row = new JsonObject { ["label"] = group.Key };
                Metrics(row, group.ToList());
                describe(group.Key, row);
                rows.Add(row);
            }
            return rows;
        }

        static void Metrics(JsonObject row, List<PiwikVisit> visits)
        {
            row["nb_visits"] = visits.Count;
            row["nb_actions"] = visits.Sum(v => v.Actions.Count);
            row["max_actions"] = visits.Max(v => v.Actions.Count);
            row["sum_visit_length"] = (int)visits.Sum(v => (v.Last - v.First).TotalSeconds);
            row["bounce_count"] = visits.Count(v => v.Actions.Count == 1);
            row["nb_visits_converted"] = 0;
        }

        /// <summary>The network a referrer address belongs to (its host or a parent domain), or null.</summary>
        static string Social(JsonObject socials, string referrer)
        {
            if (!Uri.TryCreate(referrer, UriKind.Absolute, out var uri))
            {
                return null;
            }
            for (string host = uri.Host.StartsWith("www.") ? uri.Host.Substring(4) : uri.Host; host.Contains('.'); host = host.Substring(host.IndexOf('.') + 1))
            {
                if (socials[host] is JsonNode name)
                {
                    return (string)name;
                }
            }
            return null;
        }

        static string SocialHost(JsonObject socials, string name)
        {
            return socials.First(s => (string)s.Value == name).Key;
        }

        /// <summary>
        /// Page views by URL path as Piwik groups them: a page in a folder under the folder's row
        /// ("product", with "/basic-smartphone" in its subtable when expanded), others as "/page".
        /// </summary>
        static JsonArray PageUrls(List<PiwikVisit> visits, bool expanded)
        {
            var views = visits.SelectMany(v => v.Actions.Select(a => (visit: v, path: new Uri(a.Url).AbsolutePath.Trim('/')))).ToList();
            JsonObject Row(string label, List<(PiwikVisit visit, string path)> hits)
            {
                var row = new JsonObject { ["label"] = label };
                row["nb_visits"] = hits.Select(h => h.visit).Distinct().Count();
                row["nb_hits"] = hits.Count;
                return row;
            }
            var rows = new JsonArray();
            int subtableId = 0;
            foreach (var group in views.GroupBy(h => h.path.Contains('/') ? h.path.Substring(0, h.path.IndexOf('/')) : "/" + (h.path == "" ? "index" : h.path))
                .OrderByDescending(g => g.Count()))
            {
                var row = Row(group.Key, group.ToList());
                if (!group.Key.StartsWith("/"))
                {
                    row["idsubdatatable"] = ++subtableId;
                    if (expanded)
                    {
                        row["subtable"] = new JsonArray(group.GroupBy(h => h.path.Substring(h.path.IndexOf('/')))
                            .OrderByDescending(g => g.Count()).Select(g => (JsonNode)Row(g.Key, g.ToList())).ToArray());
                    }
                }
                rows.Add(row);
            }
            return rows;
        }
    }
}
