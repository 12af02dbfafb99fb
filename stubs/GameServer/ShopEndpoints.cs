// Stand-in for the backend's shop API: the store name check, the player's shop (create, get,
// update, taking only the fields the game sets), its categories tree with the margins saved, the
// catalog's subcategories and products, and the products the player disables. Replies are shaped
// as BaseResponse, GetShopResponse, GetCategoriesTreeResponse, CategoryListResponse and
// GetProductPreviewResponse read them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    public static class ShopEndpoints
    {
        public const int ShopNameTaken = 2039;
        public const int ShopNotFound = 2051;
        /// <summary>StoreNameWidget tells a taken name by this text.</summary>
        public const string ShopNameTakenText = "shop name taken";

        public static void Map(WebApplication app, GameState state)
        {
            // Body: name. Free unless another player's shop has it (in any case).
            app.MapPost("/api/v1/shops/check-name", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                string name = Reply.Text(body, "name");
                if (string.IsNullOrEmpty(name))
                {
                    return Reply.Error(Codes.MissingField, "The store name is required");
                }
                lock (state.Gate)
                {
                    return IsTaken(state, name, Server.CurrentUser(context))
                        ? Reply.Error(ShopNameTaken, ShopNameTakenText)
                        : Reply.Ok(new JsonObject());
                }
            });

            // Body: InitialShop's JSON with its categories.
            app.MapPost("/api/v1/shops", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var user = Server.CurrentUser(context);
                    if (IsTaken(state, Reply.Text(body, "name"), user))
                    {
                        return Reply.Error(ShopNameTaken, ShopNameTakenText);
                    }
                    var shop = FindShop(state, user);
                    if (shop == null)
                    {
                        shop = new Shop { Id = state.NextId(), UserId = user.Id };
                        state.Shops.Add(shop);
                    }
                    Apply(state, shop, body);
                    return Reply.Ok(new JsonObject { ["shop"] = ShopJson(shop) });
                }
            });

            app.MapGet("/api/v1/shops/mine", (HttpContext context) =>
            {
                lock (state.Gate)
                {
                    var shop = FindShop(state, Server.CurrentUser(context));
                    if (shop == null)
                    {
                        return Reply.Error(ShopNotFound, "The store was not found");
                    }
                    return Reply.Ok(new JsonObject { ["shop"] = ShopJson(shop) });
                }
            });

            // Body: InitialShop's JSON; the fields sent replace the ones held.
            app.MapPut("/api/v1/shops/mine", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var user = Server.CurrentUser(context);
                    var shop = FindShop(state, user);
                    if (shop == null)
                    {
                        return Reply.Error(ShopNotFound, "The store was not found");
                    }
                    if (IsTaken(state, Reply.Text(body, "name"), user))
                    {
                        return Reply.Error(ShopNameTaken, ShopNameTakenText);
                    }
                    Apply(state, shop, body);
                    return Reply.Ok(new JsonObject { ["shop"] = ShopJson(shop) });
                }
            });

            // Body: AddOrUpdateShopCategoryRequest (categories: id, isDelete, subCategories: id,
            // marginality_coof, isDelete).
            app.MapPost("/api/v1/shops/mine/categories", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var shop = FindShop(state, Server.CurrentUser(context));
                    if (shop == null)
                    {
                        return Reply.Error(ShopNotFound, "The store was not found");
                    }
                    ApplyCategories(state, shop, body["categories"] as JsonArray);
                    return Reply.Ok(new JsonObject());
                }
            });

            // The chosen categories keyed by id, each with its chosen subcategories keyed by id.
            app.MapGet("/api/v1/shops/mine/categories", (HttpContext context) =>
            {
                lock (state.Gate)
                {
                    var shop = FindShop(state, Server.CurrentUser(context));
                    if (shop == null)
                    {
                        return Reply.Error(ShopNotFound, "The store was not found");
                    }
                    var categories = new JsonObject();
                    foreach (var chosen in shop.Categories)
                    {
                        var category = Catalog(state).First(c => (string)c["id"] == chosen.Key);
                        var subCategories = new JsonObject();
                        foreach (var sub in chosen.Value)
                        {
                            var subCategory = Subcategories(category).First(s => (string)s["id"] == sub.Key);
                            var products = Products(subCategory);
                            subCategories[sub.Key] = new JsonObject
                            {
                                ["category_id"] = int.Parse(sub.Key),
                                ["name"] = (string)subCategory["name"],
                                ["parent_id"] = int.Parse(chosen.Key),
                                ["marginality_coof"] = float.Parse(sub.Value, CultureInfo.InvariantCulture),
                                ["thumbnail"] = (string)subCategory["thumbnail"],
                                ["items_total"] = products.Count.ToString(),
                                ["excluded_products_count"] = products.Count(p => shop.DisabledProducts.Contains((string)p["ID"]))
                            };
                        }
                        categories[chosen.Key] = new JsonObject
                        {
                            ["category_id"] = chosen.Key,
                            ["name"] = (string)category["name"],
                            ["parent_id"] = 0,
                            ["thumbnail"] = (string)category["thumbnail"],
                            ["subCategories"] = subCategories
                        };
                    }
                    return Reply.Ok(new JsonObject { ["categories"] = Reply.WithServer(categories, context.Request) });
                }
            });

            // CategoryListResponse: data.categories is an object keyed by subcategory id, with the
            // products the player's shop took out counted.
            app.MapGet("/api/v1/categories/{id}/subcategories", (HttpContext context, string id) =>
            {
                lock (state.Gate)
                {
                    var shop = FindShop(state, Server.CurrentUser(context));
                    var categories = new JsonObject();
                    foreach (var category in Catalog(state).Where(c => (string)c["id"] == id))
                    {
                        foreach (var sub in Subcategories(category))
                        {
                            var products = Products(sub);
                            categories[(string)sub["id"]] = new JsonObject
                            {
                                ["id"] = (string)sub["id"],
                                ["name"] = (string)sub["name"],
                                ["thumbnail"] = (string)sub["thumbnail"],
                                ["items_total"] = products.Count,
                                ["excluded_products_count"] = shop == null ? 0 : products.Count(p => shop.DisabledProducts.Contains((string)p["ID"]))
                            };
                        }
                    }
                    return Reply.Ok(new JsonObject { ["categories"] = Reply.WithServer(categories, context.Request) });
                }
            });

            // GetProductPreviewResponse: a page (offset, count) of a subcategory's products whose
            // name holds kw ("-" for all), keyed by product ID, each with is_disabled for the
            // player's shop.
            app.MapGet("/api/v1/categories/{id}/products", (HttpContext context, string id, int offset, int count, string kw) =>
            {
                lock (state.Gate)
                {
                    var shop = FindShop(state, Server.CurrentUser(context));
                    var products = new JsonObject();
                    var found = Catalog(state).SelectMany(Subcategories).Where(s => (string)s["id"] == id).SelectMany(Products)
                        .Where(p => kw == null || kw == "-" || ((string)p["name"]).Contains(kw, StringComparison.OrdinalIgnoreCase));
                    foreach (var product in found.Skip(offset).Take(count))
                    {
                        var item = product.DeepClone().AsObject();
                        bool disabled = shop != null && shop.DisabledProducts.Contains((string)product["ID"]);
                        item["is_disabled"] = disabled ? 1 : 0;
                        item["is_selected"] = !disabled;
                        products[(string)product["ID"]] = item;
                    }
                    return Reply.Ok(new JsonObject { ["products"] = Reply.WithServer(products, context.Request) });
                }
            });

            // Body: ManageProductsRequest; each excluded product is taken out (is_disabled 1) or
            // put back (0).
            app.MapPut("/api/v1/users/{userId}/shops/{shopId}/disabled-products", async (HttpContext context, string userId, string shopId) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var user = Server.CurrentUser(context);
                    var shop = FindShop(state, user);
                    if (shop == null || user.Id.ToString() != userId || shop.Id.ToString() != shopId)
                    {
                        return Reply.Error(ShopNotFound, "The store was not found");
                    }
                    foreach (var product in body["excluded_products"] as JsonArray ?? new JsonArray())
                    {
                        string productId = (string)product["product_id"];
                        if (Reply.Text(product.AsObject(), "is_disabled") == "1")
                        {
                            shop.DisabledProducts.Add(productId);
                        }
                        else
                        {
                            shop.DisabledProducts.Remove(productId);
                        }
                    }
                    return Reply.Ok(new JsonObject());
                }
            });
        }

        public static Shop FindShop(GameState state, User user)
        {
            return user == null ? null : state.Shops.FirstOrDefault(s => s.UserId == user.Id);
        }

        static bool IsTaken(GameState state, string name, User user)
        {
            return !string.IsNullOrEmpty(name)
                && state.Shops.Any(s => (user == null || s.UserId != user.Id) && string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The fields of the shop the game sets (InitialShop's); the others (domains, the free domain's grant) are the server's.</summary>
        static readonly string[] ClientFields = { "font_name", "font_color_hex", "is_font_stroke_used", "font_stroke_color_hex", "font_stroke_size", "logo_content_item_id", "theme_wp_id" };

        /// <summary>The body's name, categories and the other fields the game sets.</summary>
        static void Apply(GameState state, Shop shop, JsonObject body)
        {
            foreach (var field in body.ToList())
            {
                if (field.Key == "name")
                {
                    shop.Name = Reply.Text(body, "name");
                    shop.TempDomain = new string(shop.Name.ToLowerInvariant().Where(char.IsLetterOrDigit).ToArray()) + ".example.store";
                }
                else if (field.Key == "categories")
                {
                    ApplyCategories(state, shop, field.Value as JsonArray);
                }
                else if (ClientFields.Contains(field.Key))
                {
                    shop.Fields[field.Key] = field.Value?.DeepClone();
                }
            }
        }

        /// <summary>
        /// Adds, keeps or (isDelete 1) removes each category and subcategory; a subcategory's
        /// margin is the one sent, else the one held, else the catalog's.
        /// </summary>
        static void ApplyCategories(GameState state, Shop shop, JsonArray categories)
        {
            foreach (var category in categories ?? new JsonArray())
            {
                string id = Reply.Text(category.AsObject(), "id");
                var known = Catalog(state).FirstOrDefault(c => (string)c["id"] == id);
                if (known == null)
                {
                    continue;
                }
                if (Reply.Text(category.AsObject(), "isDelete") == "1")
                {
                    shop.Categories.Remove(id);
                    continue;
                }
                if (!shop.Categories.TryGetValue(id, out var chosen))
                {
                    chosen = shop.Categories[id] = new Dictionary<string, string>();
                }
                foreach (var sub in category["subCategories"] as JsonArray ?? new JsonArray())
                {
                    string subId = Reply.Text(sub.AsObject(), "id");
                    var catalogSub = Subcategories(known).FirstOrDefault(s => (string)s["id"] == subId);
                    if (catalogSub == null)
                    {
                        continue;
                    }
                    if (Reply.Text(sub.AsObject(), "isDelete") == "1")
                    {
                        chosen.Remove(subId);
                        continue;
                    }
                    chosen[subId] = Reply.Text(sub.AsObject(), "marginality_coof")
                        ?? (chosen.TryGetValue(subId, out string held) ? held : (string)catalogSub["marginality_coof"]);
                }
            }
        }

        static JsonObject ShopJson(Shop shop)
        {
            var json = shop.Fields.DeepClone().AsObject();
            json["id"] = shop.Id.ToString();
            json["name"] = shop.Name;
            json["temp_domain_name"] = shop.TempDomain;
            json["piwik_id"] = shop.Id.ToString(); // its site id in the Piwik stand-in (AnalyticsEndpoints)
            return json;
        }

        static IEnumerable<JsonNode> Catalog(GameState state)
        {
            return state.Data["categories"].AsArray();
        }

        static IEnumerable<JsonNode> Subcategories(JsonNode category)
        {
            return category["subcategories"] as JsonArray ?? new JsonArray();
        }

        static List<JsonNode> Products(JsonNode subcategory)
        {
            return (subcategory["products"] as JsonArray ?? new JsonArray()).ToList();
        }
    }
}
