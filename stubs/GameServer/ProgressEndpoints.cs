// Stand-in for the backend's player-progress API: achievements (earned by the player's counts that
// data.json's achievements name), missions and their steps (earned the same way), starting a
// mission, the tutorial steps seen, the player's profile and its update, the countries refbook,
// and the avatar upload, which keeps the image (served at /content/<id>.png) and returns its
// content id. Replies are shaped as GetAchivementsResponse, MissionsResponse, StepsResponse,
// GetTuturialsResponse, GetUserProfileResponse, GetCountriesResponse and SetUserAvatarResponse
// read them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    /// <summary>What the server holds of one player's progress.</summary>
    public class ProgressState
    {
        /// <summary>Achievement id to when it was earned, in Unix seconds.</summary>
        public Dictionary<int, long> Achieved = new Dictionary<int, long>();
        /// <summary>Ids of the missions started.</summary>
        public HashSet<int> StartedMissions = new HashSet<int>();
        /// <summary>"missionId/stepId" of each earned step whose win was already sent to the player.</summary>
        public HashSet<string> SeenStepWins = new HashSet<string>();
        /// <summary>Tutorial step keys seen, in order.</summary>
        public List<string> Tutorials = new List<string>();
        public string FirstName;
        public string LastName;
        public string Description;
        public int CountryId;
        /// <summary>1 boy, 2 girl, 3 the uploaded photo; 0 none chosen.</summary>
        public int AvatarTypeId;
        public string AvatarContentId;
        /// <summary>Uploaded images by content id.</summary>
        public Dictionary<string, byte[]> Uploads = new Dictionary<string, byte[]>();
    }

    public static class ProgressEndpoints
    {
        public const int MissionNotFound = 2101;
        public const int UnknownCountry = 2102;
        public const int UnknownContentItem = 2103;

        public static void Map(WebApplication app, GameState state)
        {
            app.MapGet("/api/v1/achievements", (HttpContext context) =>
            {
                lock (state.Gate)
                {
                    var user = Server.CurrentUser(context);
                    EarnAchievements(state, user);
                    var list = new JsonArray();
                    foreach (var achievement in state.Data["achievements"].AsArray())
                    {
                        list.Add(AchievementJson(achievement, user));
                    }
                    return Reply.Ok(new JsonObject { ["achievements"] = Reply.WithServer(list, context.Request) });
                }
            });

            app.MapGet("/api/v1/missions", (HttpContext context) =>
            {
                lock (state.Gate)
                {
                    var user = Server.CurrentUser(context);
                    var list = new JsonArray();
                    foreach (var mission in state.Data["missions"].AsArray())
                    {
                        int id = (int)mission["id"];
                        list.Add(new JsonObject
                        {
                            ["id"] = id,
                            ["translation_key"] = (string)mission["translation_key"],
                            ["available_from_level_id"] = (int)mission["available_from_level_id"],
                            ["is_started"] = user.Progress.StartedMissions.Contains(id) ? 1 : 0,
                            ["is_achieved"] = mission["steps"].AsArray().All(s => IsEarned(user, s)) ? 1 : 0,
                            ["is_win_seen_by_user"] = mission["steps"].AsArray().All(s => user.Progress.SeenStepWins.Contains(id + "/" + (int)s["id"])) ? 1 : 0
                        });
                    }
                    return Reply.Ok(new JsonObject { ["missions"] = list });
                }
            });

            // An earned step's win is sent once unseen (the game then plays its reward, which is
            // credited then), then as seen.
            app.MapGet("/api/v1/missions/{id:int}/steps", (HttpContext context, int id) =>
            {
                lock (state.Gate)
                {
                    var user = Server.CurrentUser(context);
                    var mission = FindMission(state, id);
                    if (mission == null)
                    {
                        return Reply.Error(MissionNotFound, "The mission was not found");
                    }
                    var list = new JsonArray();
                    foreach (var step in mission["steps"].AsArray())
                    {
                        string key = id + "/" + (int)step["id"];
                        bool earned = IsEarned(user, step);
                        list.Add(new JsonObject
                        {
                            ["id"] = (int)step["id"],
                            ["translation_key"] = (string)step["translation_key"],
                            ["building_name"] = (string)step["building_name"],
                            ["xp"] = (int)step["xp"],
                            ["sm"] = (int)step["sm"],
                            ["is_achieved"] = earned ? 1 : 0,
                            ["is_win_seen_by_user"] = user.Progress.SeenStepWins.Contains(key) ? 1 : 0
                        });
                        if (earned && user.Progress.SeenStepWins.Add(key))
                        {
                            user.SmBalance += (int)step["sm"];
                            MapEndpoints.AddExperience(state, user, (int)step["xp"]);
                        }
                    }
                    return Reply.Ok(new JsonObject { ["missionSteps"] = list });
                }
            });

            app.MapPost("/api/v1/missions/{id:int}/start", (HttpContext context, int id) =>
            {
                lock (state.Gate)
                {
                    if (FindMission(state, id) == null)
                    {
                        return Reply.Error(MissionNotFound, "The mission was not found");
                    }
                    Server.CurrentUser(context).Progress.StartedMissions.Add(id);
                    return Reply.Ok(new JsonObject());
                }
            });

            app.MapGet("/api/v1/tutorials", (HttpContext context) =>
            {
                lock (state.Gate)
                {
                    return Reply.Ok(new JsonObject { ["tutorials"] = new JsonArray(Server.CurrentUser(context).Progress.Tutorials.Select(t => (JsonNode)t).ToArray()) });
                }
            });

            // Body: SetTutorialRequest (tutorial_key); a key already seen is kept once.
            app.MapPost("/api/v1/tutorials", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                string key = Reply.Text(body, "tutorial_key");
                if (string.IsNullOrEmpty(key))
                {
                    return Reply.Error(Codes.MissingField, "tutorial_key is required");
                }
                lock (state.Gate)
                {
                    var tutorials = Server.CurrentUser(context).Progress.Tutorials;
                    if (!tutorials.Contains(key))
                    {
                        tutorials.Add(key);
                    }
                    return Reply.Ok(new JsonObject());
                }
            });

            app.MapGet("/api/v1/users/me/profile", (HttpContext context) =>
            {
                lock (state.Gate)
                {
                    var user = Server.CurrentUser(context);
                    EarnAchievements(state, user);
                    return Reply.Ok(new JsonObject { ["user"] = Reply.WithServer(ProfileJson(state, user), context.Request) });
                }
            });

            // Body: SetUserParameters. Names are set as sent; avatar_type_id 0 and an empty
            // avatar_content_id leave the avatar as it is; a country or content item must exist.
            app.MapPut("/api/v1/users/me/profile", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var progress = Server.CurrentUser(context).Progress;
                    string country = Reply.Text(body, "country_id");
                    int countryId = 0;
                    if (!string.IsNullOrEmpty(country) && (!int.TryParse(country, out countryId)
                        || !state.Data["countries"].AsArray().Any(c => (int)c["id"] == countryId)))
                    {
                        return Reply.Error(UnknownCountry, "The country was not found");
                    }
                    string contentId = Reply.Text(body, "avatar_content_id");
                    if (!string.IsNullOrEmpty(contentId) && !progress.Uploads.ContainsKey(contentId))
                    {
                        return Reply.Error(UnknownContentItem, "The content item was not found");
                    }
                    progress.FirstName = Reply.Text(body, "first_name") ?? progress.FirstName;
                    progress.LastName = Reply.Text(body, "last_name") ?? progress.LastName;
                    progress.Description = Reply.Text(body, "description") ?? progress.Description;
                    if (countryId != 0)
                    {
                        progress.CountryId = countryId;
                    }
                    if (int.TryParse(Reply.Text(body, "avatar_type_id"), out int avatarType) && avatarType != 0)
                    {
                        progress.AvatarTypeId = avatarType;
                    }
                    if (!string.IsNullOrEmpty(contentId))
                    {
                        progress.AvatarContentId = contentId;
                    }
                    return Reply.Ok(new JsonObject());
                }
            });

            // Body: CountriesRequest (lang, order_by, order_way).
            app.MapPost("/api/v1/refbooks/countries", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                string lang = Reply.Text(body, "lang") ?? "en";
                string orderBy = Reply.Text(body, "order_by") ?? "id";
                var countries = state.CopyOf("countries").AsArray().Select(c => c.AsObject()).ToList();
                var ordered = countries.OrderBy(c => c[orderBy]?.ToString(), StringComparer.Ordinal).ToList();
                if (string.Equals(Reply.Text(body, "order_way"), "DESC", StringComparison.OrdinalIgnoreCase))
                {
                    ordered.Reverse();
                }
                var list = new JsonArray();
                foreach (var c in ordered)
                {
                    list.Add(new JsonObject { ["id"] = (int)c["id"], ["code"] = (string)c["code"], ["name"] = (string)(c["name_" + lang] ?? c["name_en"]) });
                }
                return Reply.Ok(new JsonObject { ["countries"] = list });
            });

            // Multipart: type_id and the image as file.
            app.MapPost("/api/v1/users/me/avatar", async (HttpContext context) =>
            {
                if (!context.Request.HasFormContentType)
                {
                    return Reply.Error(Codes.MissingField, "A multipart form with the file is required");
                }
                var form = await context.Request.ReadFormAsync();
                var file = form.Files["file"];
                if (file == null || file.Length == 0)
                {
                    return Reply.Error(Codes.MissingField, "The file is required");
                }
                byte[] bytes;
                using (var stream = new MemoryStream())
                {
                    await file.CopyToAsync(stream);
                    bytes = stream.ToArray();
                }
                string id;
                lock (state.Gate)
                {
                    id = state.NextId().ToString();
                    Server.CurrentUser(context).Progress.Uploads[id] = bytes;
                }
                string url = context.Request.Scheme + "://" + context.Request.Host + "/content/" + id + ".png";
                var contentItem = new JsonObject { ["id"] = id, ["dir"] = "content", ["filename"] = file.FileName, ["url"] = url };
                return Reply.Ok(new JsonObject
                {
                    ["contentitems"] = new JsonArray(new JsonObject
                    {
                        ["fieldName"] = "file",
                        ["originalFilename"] = file.FileName,
                        ["size"] = bytes.Length,
                        ["headers"] = new JsonObject { ["content-type"] = file.ContentType },
                        ["result"] = new JsonObject { ["status"] = Reply.StatusOk, ["data"] = new JsonObject { ["content_item"] = contentItem } }
                    })
                });
            });

            app.MapGet("/content/{id}.png", (string id) =>
            {
                lock (state.Gate)
                {
                    var owner = state.Users.FirstOrDefault(u => u.Progress.Uploads.ContainsKey(id));
                    return owner == null ? Results.NotFound() : Results.Bytes(owner.Progress.Uploads[id], "image/png");
                }
            });
        }

        /// <summary>
        /// Stamps every achievement whose count the player has now reached and adds its rewards
        /// (which may earn another); returns the ones earned now. Call under state.Gate.
        /// </summary>
        public static List<JsonNode> EarnAchievements(GameState state, User user)
        {
            var earned = new List<JsonNode>();
            bool more = true;
            while (more)
            {
                more = false;
                foreach (var achievement in state.Data["achievements"].AsArray())
                {
                    int id = (int)achievement["id"];
                    if (user.Progress.Achieved.ContainsKey(id) || !IsEarned(user, achievement))
                    {
                        continue;
                    }
                    user.Progress.Achieved[id] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    user.SmBalance += (int)achievement["sm_rewarded"];
                    MapEndpoints.AddExperience(state, user, (int)achievement["xp_rewarded"]);
                    earned.Add(achievement);
                    more = true;
                }
            }
            return earned;
        }

        /// <summary>The player's count that earned_by names has reached threshold.</summary>
        static bool IsEarned(User user, JsonNode rule)
        {
            int count;
            switch ((string)rule["earned_by"])
            {
                // The store (101) and the park (107) stand in every city from the start.
                case "buildings": count = user.Map.Buildings.Keys.Count(id => id != 101 && id != 107); break;
                case "level": count = user.LevelId; break;
                case "store_visits": count = user.Map.TrackedActions.Count(a => a.StartsWith("101/")); break;
                default: count = 0; break;
            }
            return count >= (int)rule["threshold"];
        }

        static JsonNode FindMission(GameState state, int id)
        {
            return state.Data["missions"].AsArray().FirstOrDefault(m => (int)m["id"] == id);
        }

        static JsonObject AchievementJson(JsonNode achievement, User user)
        {
            var json = achievement.DeepClone().AsObject();
            json.Remove("earned_by");
            bool achieved = user.Progress.Achieved.TryGetValue((int)achievement["id"], out long at);
            json["is_active"] = 1;
            json["is_achieved"] = achieved ? 1 : 0;
            json["achieved_at"] = achieved ? at.ToString() : null;
            return json;
        }

        /// <summary>
        /// rank: the player's place among all players by experience; store_position: among the
        /// players with a store; store_position_by_category: among those sharing a category.
        /// </summary>
        static JsonObject ProfileJson(GameState state, User user)
        {
            var progress = user.Progress;
            var shop = ShopEndpoints.FindShop(state, user);
            var withShops = state.Users.Where(u => state.Shops.Any(s => s.UserId == u.Id)).ToList();
            var sameCategory = shop == null ? new List<User>() : withShops.Where(u => state.Shops.Any(s => s.UserId == u.Id
                && s.Categories.Keys.Intersect(shop.Categories.Keys).Any())).ToList();
            var last = progress.Achieved.OrderBy(a => a.Value).ThenBy(a => a.Key).Select(a => (int?)a.Key).LastOrDefault();
            var lastAchievement = new JsonObject();
            if (last != null)
            {
                lastAchievement["achievement_id"] = last.Value;
                lastAchievement["url"] = (string)state.Data["achievements"].AsArray().First(a => (int)a["id"] == last.Value)["url"];
            }
            return new JsonObject
            {
                ["id"] = user.Id,
                ["username"] = user.Username,
                ["email"] = user.Email,
                ["first_name"] = progress.FirstName,
                ["last_name"] = progress.LastName,
                ["description"] = progress.Description,
                ["country_id"] = progress.CountryId == 0 ? null : progress.CountryId.ToString(),
                ["avatar_type_id"] = progress.AvatarTypeId,
                ["avatar_content_id"] = progress.AvatarContentId,
                ["avatar_url"] = progress.AvatarContentId == null ? null : Reply.ServerPlaceholder + "/content/" + progress.AvatarContentId + ".png",
                ["level_id"] = user.LevelId,
                ["xp_balance"] = user.XpBalance,
                ["sm_balance"] = user.SmBalance,
                ["rank"] = 1 + state.Users.Count(u => u.XpBalance > user.XpBalance),
                ["store_position"] = shop == null ? 0 : 1 + withShops.Count(u => u.XpBalance > user.XpBalance),
                ["store_position_by_category"] = shop == null ? 0 : 1 + sameCategory.Count(u => u.XpBalance > user.XpBalance),
                // A client is an order the web store reported.
                ["nof_clients"] = shop == null ? 0 : shop.Sales.Select(sale => sale.OrderId).Distinct().Count(),
                ["last_achievement"] = lastAchievement
            };
        }
    }
}
