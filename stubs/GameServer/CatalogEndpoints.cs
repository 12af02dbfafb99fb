// Stand-in for the backend's catalog and reference API: the category list, refbooks, settings
// key sets and service messages, all taken from data.json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    public static class CatalogEndpoints
    {
        public static void Map(WebApplication app, GameState state)
        {
            // CategoryListResponse: data.categories is an object keyed by category id.
            app.MapGet("/api/v1/categories", (HttpContext context) =>
            {
                var categories = new JsonObject();
                foreach (var category in state.CopyOf("categories").AsArray())
                {
                    categories[(string)category["id"]] = CategoryJson(category.DeepClone().AsObject());
                }
                return Reply.Ok(new JsonObject { ["categories"] = Reply.WithServer(categories, context.Request) });
            });

            // Body: RefBookRequest (refbooks: names). Each known name comes back under its name;
            // unknown names are listed in err.
            app.MapPost("/api/v1/refbooks", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                var all = state.CopyOf("refbooks").AsObject();
                var refbooks = new JsonObject();
                var unknown = new List<string>();
                foreach (string name in Reply.TextList(body, "refbooks"))
                {
                    if (name != null && all.ContainsKey(name))
                    {
                        refbooks[name] = Reply.WithServer(all[name], context.Request);
                    }
                    else
                    {
                        unknown.Add(name);
                    }
                }
                if (unknown.Count > 0)
                {
                    refbooks["err"] = "unknown refbooks: " + string.Join(", ", unknown);
                }
                return Reply.Ok(new JsonObject { ["refbooks"] = refbooks });
            });

            // Body: RefBookSettingsRequest (keys_sets: names); data.settings holds the keys of
            // every named set.
            app.MapPost("/api/v1/refbooks/settings", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                var sets = state.CopyOf("settings_key_sets").AsObject();
                var settings = new JsonObject();
                foreach (string name in Reply.TextList(body, "keys_sets"))
                {
                    if (name != null && sets[name] is JsonObject set)
                    {
                        foreach (var key in set.ToList())
                        {
                            settings[key.Key] = key.Value?.DeepClone();
                        }
                    }
                }
                return Reply.Ok(new JsonObject { ["settings"] = settings });
            });

            // ErrorMessagesRefResponse: data.countries is keyed by error code.
            app.MapPost("/api/v1/refbooks/service-messages", () =>
                Reply.Ok(new JsonObject { ["countries"] = state.CopyOf("service_messages") }));
        }

        /// <summary>
        /// A category as the list shows it: its own fields, with items_total counted from its
        /// subcategories' products.
        /// </summary>
        static JsonObject CategoryJson(JsonObject category)
        {
            var subcategories = category["subcategories"] as JsonArray ?? new JsonArray();
            category.Remove("subcategories");
            category["items_total"] = subcategories.Sum(s => (s["products"] as JsonArray)?.Count ?? 0);
            category["excluded_products_count"] = 0;
            return category;
        }
    }
}
