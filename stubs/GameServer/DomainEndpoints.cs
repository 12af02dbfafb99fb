// Stand-in for the backend's own-domain and money-shop API: the domain check (free, or taken with
// the other zones that are free for the same name), the domain purchase (charging the zone's price
// in Jalvidor money, or free once its first sale granted the shop one, and storing the name on the
// shop), the money packs on sale (data.json sm_products) and the purchase check, which reads the
// Google Play receipt the game sends and credits the pack once per order (transaction codes 1000,
// 2030). Replies are shaped as CheckDomainResponse, PurchaseDomainResponse, GetSMProductsResponse
// and SMBuyProductResponse read them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    public static class DomainEndpoints
    {
        public const int DomainNotValid = 2040;
        public const int DomainTaken = 2041;
        public const int NotEnoughMoney = 2042;
        public const int TransactionOk = 1000;
        public const int TransactionExists = 2030;
        public const int TransactionNotValid = 2031;
        /// <summary>The shop field the game reads as its own domain.</summary>
        public const string FinalDomainField = "final_domain_name";
        public const string FreeDomainGrantedField = "is_free_domain_granted";

        public static void Map(WebApplication app, GameState state)
        {
            // The order ids already credited, for this run.
            var orders = new HashSet<string>();
            // The store's own record of the purchases it was paid for (the billing stand-in reports
            // each one, as the store's server knows them): order id -> the purchase's JSON.
            var paid = new Dictionary<string, string>();
            app.MapPost("/androidpublisher.googleapis.com/__purchases", async (HttpContext context) =>
            {
                string purchase = await new System.IO.StreamReader(context.Request.Body).ReadToEndAsync();
                lock (state.Gate)
                {
                    paid[(string)JsonNode.Parse(purchase)["orderId"]] = purchase;
                }
                return Results.Ok();
            });

            // ?is_for_free=1 asks for a zone that is free after the first sale, for a shop granted one.
            app.MapGet("/api/v1/shops/mine/domains/{name}", (HttpContext context, string name, int? is_for_free) =>
            {
                lock (state.Gate)
                {
                    var shop = ShopEndpoints.FindShop(state, Server.CurrentUser(context));
                    if (shop == null)
                    {
                        return Reply.Error(ShopEndpoints.ShopNotFound, "The store was not found");
                    }
                    bool free = is_for_free == 1;
                    var (label, zone) = Split(state, name);
                    if (zone == null)
                    {
                        return Reply.Error(DomainNotValid, "The domain name is not valid");
                    }
                    if (free && !IsFreeFor(shop, zone))
                    {
                        return Reply.Error(DomainNotValid, "This domain is not free for the store");
                    }
                    string domain = label + (string)zone["zone"];
                    bool taken = IsTaken(state, domain);
                    var result = new JsonObject
                    {
                        ["is_available"] = !taken,
                        ["price"] = free ? 0 : (int)zone["price_sm"],
                        ["final_domain_name"] = domain
                    };
                    if (taken)
                    {
                        var others = new JsonArray();
                        foreach (var other in Zones(state).Where(z => (int)z["is_looking_up_also"] == 1 && (!free || IsFreeFor(shop, z))))
                        {
                            if (!IsTaken(state, label + (string)other["zone"]))
                            {
                                others.Add(new JsonObject { ["tld"] = ((string)other["zone"]).TrimStart('.') });
                            }
                        }
                        result["optional_available_domains"] = others;
                    }
                    return Reply.Ok(new JsonObject { ["domain"] = result });
                }
            });

            // Body: PurchaseDomainRequest (contact_info, every field required).
            app.MapPut("/api/v1/shops/mine/domains/{name}", async (HttpContext context, string name) =>
            {
                var body = await Reply.ReadBody(context.Request);
                var contact = body["contact_info"] as JsonObject;
                string[] fields = { "full_name", "phone_number", "email", "street", "city", "state_code", "zip", "country_code" };
                if (contact == null || fields.Any(f => string.IsNullOrWhiteSpace(Reply.Text(contact, f))))
                {
                    return Reply.Error(Codes.MissingField, "The contact details are incomplete");
                }
                lock (state.Gate)
                {
                    var user = Server.CurrentUser(context);
                    var shop = ShopEndpoints.FindShop(state, user);
                    if (shop == null)
                    {
                        return Reply.Error(ShopEndpoints.ShopNotFound, "The store was not found");
                    }
                    var (label, zone) = Split(state, name);
                    if (zone == null)
                    {
                        return Reply.Error(DomainNotValid, "The domain name is not valid");
                    }
                    string domain = label + (string)zone["zone"];
                    if (IsTaken(state, domain))
                    {
                        return Reply.Error(DomainTaken, "The domain is taken");
                    }
                    if (IsFreeFor(shop, zone))
                    {
                        shop.Fields[FreeDomainGrantedField] = 0;
                    }
                    else if (user.SmBalance < (int)zone["price_sm"])
                    {
                        return Reply.Error(NotEnoughMoney, "Not enough Jalvidor money");
                    }
                    else
                    {
                        user.SmBalance -= (int)zone["price_sm"];
                    }
                    shop.Fields[FinalDomainField] = domain;
                    return Reply.Ok(new JsonObject { ["domain"] = new JsonObject { ["final_domain_name"] = domain } });
                }
            });

            app.MapGet("/api/v1/store/products", () => Reply.Ok(new JsonObject { ["products"] = state.CopyOf("sm_products") }));

            // Body: SMBuyProductRequest. Google Play's (platform 2): purchase_data, the purchase's
            // JSON (orderId, productId, purchaseState), with its data_signature. Only a purchase the
            // store recorded as paid, with that same JSON, is credited.
            app.MapPost("/api/v1/store/purchases", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                JsonObject purchase = null;
                try
                {
                    purchase = JsonNode.Parse(Reply.Text(body, "purchase_data") ?? "") as JsonObject;
                }
                catch (JsonException)
                {
                }
                if (Reply.Text(body, "buy_type") != "buy" || Reply.Text(body, "platform_id") != "2" || purchase == null
                    || string.IsNullOrEmpty(Reply.Text(body, "data_signature")) || string.IsNullOrEmpty(Reply.Text(purchase, "orderId")))
                {
                    return Reply.Error(Codes.MissingField, "The receipt is not valid");
                }
                string orderId = Reply.Text(purchase, "orderId");
                string sku = Reply.Text(purchase, "productId");
                lock (state.Gate)
                {
                    var user = Server.CurrentUser(context);
                    var product = state.Data["sm_products"].AsArray().FirstOrDefault(p => (string)p["SKU"] == sku);
                    int code;
                    if (orders.Contains(orderId))
                    {
                        code = TransactionExists;
                    }
                    else if (product == null || Reply.Text(purchase, "purchaseState") != "0"
                        || !paid.TryGetValue(orderId, out string recorded) || recorded != Reply.Text(body, "purchase_data"))
                    {
                        code = TransactionNotValid;
                    }
                    else
                    {
                        code = TransactionOk;
                        orders.Add(orderId);
                        user.SmBalance += (int)product["sm_amount"];
                    }
                    return Reply.Ok(new JsonObject
                    {
                        ["products_balance"] = new JsonObject { ["sm_balance"] = user.SmBalance },
                        ["transactions"] = new JsonObject { [orderId] = new JsonObject { ["SKU"] = sku, ["code"] = code } }
                    });
                }
            });
        }

        static IEnumerable<JsonNode> Zones(GameState state)
        {
            return state.Data["refbooks"]["domain_zones"].AsArray();
        }

        /// <summary>The name before its zone (letters, digits and dots, lower case) and the zone, or no zone.</summary>
        static (string, JsonNode) Split(GameState state, string name)
        {
            name = (name ?? "").ToLowerInvariant();
            foreach (var zone in Zones(state))
            {
                string label = name.EndsWith((string)zone["zone"]) ? name.Substring(0, name.Length - ((string)zone["zone"]).Length) : null;
                if (label != null && Regex.IsMatch(label, "^[a-z0-9.]{3,50}$"))
                {
                    return (label, zone);
                }
            }
            return (null, null);
        }

        static bool IsFreeFor(Shop shop, JsonNode zone)
        {
            return (int)zone["is_for_free_after_first_sale"] == 1 && shop.Fields[FreeDomainGrantedField]?.ToString() == "1";
        }

        static bool IsTaken(GameState state, string domain)
        {
            return state.Shops.Any(s => string.Equals(s.Fields[FinalDomainField]?.ToString(), domain, StringComparison.OrdinalIgnoreCase));
        }
    }
}
