// Stand-in for the backend's city map API: the player's info with balances, level and XP, the
// game world (buildings per user), building updates, the seen level, tracked actions, cooldown
// settings and the daily bonus. Replies are shaped as UserGetInfoResponse, GetGameWorldResponse,
// CoolDawnSettingsResponse and GetDailyBonusResponse read them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    /// <summary>What the server holds of one player's map.</summary>
    public class MapState
    {
        /// <summary>Building id to its level and map cell.</summary>
        public Dictionary<int, MapBuilding> Buildings = new Dictionary<int, MapBuilding>();
        /// <summary>The level the player was last shown (users/me/seen); 0 until the first info.</summary>
        public int SeenLevelId;
        /// <summary>The language the player picked (users/me language_id) and when, in Unix seconds; 0 until then.</summary>
        public int LanguageId;
        public long LanguageUpdatedAt;
        /// <summary>Day of the bonus series last redeemed (1..7) and the UTC date it was redeemed on.</summary>
        public int BonusDay;
        public DateTime? BonusRedeemedOn;
        /// <summary>"buildingId/actionCode" of each tracked action, in order.</summary>
        public List<string> TrackedActions = new List<string>();
    }

    public class MapBuilding
    {
        public int Level;
        public string CellId;
    }

    public static class MapEndpoints
    {
        public const int BonusAlreadyRedeemed = 2090;

        public static void Map(WebApplication app, GameState state)
        {
            app.MapGet("/api/v1/users/me", (HttpContext context) =>
            {
                lock (state.Gate)
                {
                    return Reply.Ok(new JsonObject { ["user"] = UserInfo(state, Server.CurrentUser(context)) });
                }
            });

            // Body: UserInfoRequest; the language the player uses, and the e-mail or password
            // (SettingsEndpoints.UpdateAccount).
            app.MapPut("/api/v1/users/me", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var refused = SettingsEndpoints.UpdateAccount(state, Server.CurrentUser(context), body);
                    if (refused != null)
                    {
                        return refused;
                    }
                    var map = Server.CurrentUser(context).Map;
                    if (int.TryParse(Reply.Text(body, "language_id"), out int language))
                    {
                        map.LanguageId = language;
                        map.LanguageUpdatedAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    }
                    return Reply.Ok(new JsonObject { ["user"] = UserInfo(state, Server.CurrentUser(context)) });
                }
            });

            // Body: UpdateUserSeenData; level_id is the level the player has now been shown.
            app.MapPut("/api/v1/users/me/seen", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    if (int.TryParse(Reply.Text(body, "level_id"), out int level))
                    {
                        Server.CurrentUser(context).Map.SeenLevelId = level;
                    }
                    return Reply.Ok(new JsonObject());
                }
            });

            app.MapGet("/api/v1/settings/cooldowns", () => Reply.Ok(new JsonObject { ["settings"] = state.CopyOf("cooldowns") }));

            // Every group of data.items is an object keyed by building id; the social towers (ids
            // that name no group) are under marketing_tools. The park (107) stands in every city,
            // level 0 until built, with the followers of its Facebook page (network 15).
            app.MapGet("/api/v1/world", (HttpContext context) =>
            {
                var groups = state.CopyOf("world_building_groups").AsObject();
                var items = new JsonObject { ["marketing_tools"] = new JsonObject() };
                foreach (var group in groups)
                {
                    items[(string)group.Value] = new JsonObject();
                }
                lock (state.Gate)
                {
                    var buildings = Server.CurrentUser(context).Map.Buildings;
                    foreach (var pair in buildings.ContainsKey(107) ? buildings : buildings.Append(new KeyValuePair<int, MapBuilding>(107, new MapBuilding())))
                    {
                        string id = pair.Key.ToString();
                        var building = new JsonObject { ["building_id"] = pair.Key, ["world_map_ceil_id"] = pair.Value.CellId };
                        string followers = Server.CurrentUser(context).Social.Followers.TryGetValue(pair.Key == 107 ? 15 : pair.Key, out int count) ? count.ToString() : "0";
                        var info = new JsonObject { ["nof_friends"] = followers, ["nof_followers"] = followers, ["unique_visitors"] = followers };
                        if (groups[id] is JsonNode group)
                        {
                            building["name"] = (string)group;
                            building["building_level"] = pair.Value.Level;
                            if (pair.Key == 107)
                            {
                                building["social_network_info"] = info;
                            }
                            items[(string)group][id] = building;
                        }
                        else
                        {
                            building["social_network_id"] = pair.Key;
                            building["building_level"] = pair.Value.Level.ToString();
                            building["social_network_info"] = info;
                            items["marketing_tools"][id] = building;
                        }
                    }
                    SocialEndpoints.AddTowers(state, Server.CurrentUser(context), items["marketing_tools"].AsObject());
                }
                return Reply.Ok(new JsonObject { ["items"] = items });
            });

            // Body: WorldMapBuildingUpdateRequest. Builds the building or sets its level; a null
            // cell keeps the one it stands on.
            app.MapPut("/api/v1/world/buildings/{buildingId:int}", async (HttpContext context, int buildingId) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var buildings = Server.CurrentUser(context).Map.Buildings;
                    if (!buildings.TryGetValue(buildingId, out MapBuilding building))
                    {
                        building = buildings[buildingId] = new MapBuilding();
                    }
                    if (int.TryParse(Reply.Text(body, "building_level"), out int level))
                    {
                        var refused = StoreBuildingEndpoints.PayForLevel(state, Server.CurrentUser(context), buildingId, building.Level, level);
                        if (refused != null)
                        {
                            return refused;
                        }
                        building.Level = level;
                    }
                    building.CellId = Reply.Text(body, "world_map_ceil_id") ?? building.CellId;
                    return Reply.Ok(new JsonObject());
                }
            });

            app.MapPost("/api/v1/world/buildings/{buildingId}/actions/{actionCode}", (HttpContext context, string buildingId, string actionCode) =>
            {
                lock (state.Gate)
                {
                    Server.CurrentUser(context).Map.TrackedActions.Add(buildingId + "/" + actionCode);
                    return Reply.Ok(new JsonObject());
                }
            });

            // The series runs over consecutive days: the day after the last redeem offers the next
            // day's reward (after day 7, day 1 again), a missed day starts over at day 1.
            app.MapGet("/api/v1/daily-bonus", (HttpContext context) =>
            {
                lock (state.Gate)
                {
                    var map = Server.CurrentUser(context).Map;
                    bool redeemed = map.BonusRedeemedOn == DateTime.UtcNow.Date;
                    return Reply.Ok(new JsonObject
                    {
                        ["nof_redeemable_day"] = redeemed ? map.BonusDay : RedeemableDay(state, map),
                        ["is_redeemed"] = redeemed,
                        ["daily_bonuses"] = state.CopyOf("daily_bonuses")
                    });
                }
            });

            // Adds today's reward to the coins (sm) or the experience (xp); once a day.
            app.MapGet("/api/v1/daily-bonus/redeem", (HttpContext context) =>
            {
                lock (state.Gate)
                {
                    var user = Server.CurrentUser(context);
                    if (user.Map.BonusRedeemedOn == DateTime.UtcNow.Date)
                    {
                        return Reply.Error(BonusAlreadyRedeemed, "The daily bonus is already redeemed today");
                    }
                    int day = RedeemableDay(state, user.Map);
                    var reward = state.Data["daily_bonuses"][day - 1];
                    if ((string)reward["type_name"] == "xp")
                    {
                        AddExperience(state, user, (int)reward["value"]);
                    }
                    else
                    {
                        user.SmBalance += (int)reward["value"];
                    }
                    user.Map.BonusDay = day;
                    user.Map.BonusRedeemedOn = DateTime.UtcNow.Date;
                    return Reply.Ok(new JsonObject());
                }
            });
        }

        /// <summary>Adds experience; the level follows data.json's levels_xp (the XP each level starts at).</summary>
        public static void AddExperience(GameState state, User user, int xp)
        {
            user.XpBalance += xp;
            user.LevelId = state.Data["levels_xp"].AsArray().Count(x => user.XpBalance >= (int)x);
        }

        static int RedeemableDay(GameState state, MapState map)
        {
            bool yesterday = map.BonusRedeemedOn == DateTime.UtcNow.Date.AddDays(-1);
            return yesterday ? map.BonusDay % state.Data["daily_bonuses"].AsArray().Count + 1 : 1;
        }

        /// <summary>
        /// updates.level_id pairs the level the player was last shown with the current one, so a
        /// level reached since then shows once.
        /// </summary>
        static JsonObject UserInfo(GameState state, User user)
        {
            if (user.Map.SeenLevelId == 0)
            {
                user.Map.SeenLevelId = user.LevelId;
            }
            var levels = state.Data["levels_xp"].AsArray().Select(x => (int)x).ToList();
            int from = levels[Math.Min(user.LevelId, levels.Count) - 1];
            int to = user.LevelId < levels.Count ? levels[user.LevelId] : from;
            return new JsonObject
            {
                ["id"] = user.Id.ToString(),
                ["email"] = user.Email,
                ["type_id"] = user.IsAnonymous ? 1 : 2,
                ["is_active"] = 1,
                ["is_confirmed"] = 0,
                ["is_email_confirmed"] = user.Newsletter.EmailConfirmed ? 1 : 0,
                ["max_category"] = (int)state.Data["new_user"]["max_category"],
                ["max_sub_category"] = (int)state.Data["new_user"]["max_sub_category"],
                ["level_id"] = user.LevelId,
                ["xp_balance"] = user.XpBalance,
                ["sm_balance"] = user.SmBalance,
                ["next_level_percentage"] = to > from ? (float)(user.XpBalance - from) / (to - from) : 1f,
                ["language_id"] = user.Map.LanguageId,
                ["language_id_updated_at"] = user.Map.LanguageUpdatedAt,
                ["facebook_id"] = user.SocialIds.GetValueOrDefault("facebook"),
                ["google_id"] = user.SocialIds.GetValueOrDefault("google"),
                ["twitter_id"] = user.SocialIds.GetValueOrDefault("twitter"),
                ["balance"] = WalletEndpoints.BalanceJson(ShopEndpoints.FindShop(state, user)),
                ["updates"] = new JsonObject
                {
                    ["level_id"] = new JsonObject { ["prev_value"] = user.Map.SeenLevelId, ["current_value"] = user.LevelId }
                }
            };
        }
    }
}
