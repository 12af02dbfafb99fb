// Stand-in for the backend's store building API: the building upgrades the player may buy now
// (from the building_levels refbook, the player's buildings and level), and the price of a
// building level paid from the player's coins when the level rises (MapEndpoints' building
// update asks PayForLevel). Replies are shaped as GetAvailableUpgradesResponse reads them.
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    public static class StoreBuildingEndpoints
    {
        public const int NotEnoughMoney = 2045;
        public const int LevelLocked = 2046;

        public static void Map(WebApplication app, GameState state)
        {
            // availale_upgrades: for each building of the player with a next level in the refbook
            // that the player's level unlocks, that level at its price.
            app.MapGet("/api/v1/world/upgrades", (HttpContext context) =>
            {
                lock (state.Gate)
                {
                    var user = Server.CurrentUser(context);
                    var shop = ShopEndpoints.FindShop(state, user);
                    var upgrades = new JsonObject();
                    foreach (var building in user.Map.Buildings)
                    {
                        var next = Level(state, building.Key, building.Value.Level + 1);
                        if (next == null || (int)next["user_level_id"] > user.LevelId)
                        {
                            continue;
                        }
                        string id = building.Key + "0" + next["building_level"];
                        upgrades[id] = new JsonObject
                        {
                            ["leading_groupping_upgrade_id"] = int.Parse(id),
                            ["is_blocked_by_previous"] = 0,
                            ["shop_id"] = shop?.Id ?? 0,
                            ["building_id"] = building.Key,
                            ["group_sm_cost"] = (int)next["upgrade_cost"],
                            ["upgrades"] = new JsonArray(new JsonObject
                            {
                                ["new_building_level"] = (int)next["building_level"],
                                ["building_qualifier_id"] = (int)next["main_qualifier_id"],
                                ["qualifier_min_value"] = (string)next["main_qualifier_min_value"],
                                ["qualifier_max_value"] = (string)next["main_qualifier_max_value"]
                            })
                        };
                    }
                    return Reply.Ok(new JsonObject { ["availale_upgrades"] = upgrades });
                }
            });
        }

        /// <summary>
        /// Raising a building of the player from one level to a higher one costs each level's
        /// upgrade_cost in the refbook, paid from the coins; a level the player's level does not
        /// unlock, or coins short of the price, refuse it (the reply to send). Null when paid.
        /// </summary>
        public static IResult PayForLevel(GameState state, User user, int buildingId, int from, int to)
        {
            int price = 0;
            for (int level = from + 1; level <= to; level++)
            {
                var next = Level(state, buildingId, level);
                if (next == null)
                {
                    continue;
                }
                if ((int)next["user_level_id"] > user.LevelId)
                {
                    return Reply.Error(LevelLocked, "This building level is not unlocked yet");
                }
                price += (int)next["upgrade_cost"];
            }
            if (price > user.SmBalance)
            {
                return Reply.Error(NotEnoughMoney, "Not enough coins");
            }
            user.SmBalance -= price;
            return null;
        }

        static JsonNode Level(GameState state, int buildingId, int level)
        {
            return state.Data["refbooks"]["building_levels"]?[buildingId.ToString()]?[level.ToString()];
        }
    }
}
