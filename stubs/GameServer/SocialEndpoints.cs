// Stand-in for the backend's social tower and academy API, and for the outside social services the
// towers talk to, under their host names: follower counts of the networks' sign-in users (by their
// id there, or by the token the backend got through the network's sign-in page), share links of the
// store and its products, academy videos per network (data.json "academy") with the watched state
// and the one-time reward; Facebook Graph (the user's pages and their tokens, feed posts), Twitter
// statuses/update, and the VK, LinkedIn and OK sign-in pages, which hand the web view their redirect
// by <meta http-equiv="refresh">, and OK's share widget. Posts the services received are kept in
// GameState.SocialPosts. The test user's ids, followers and pages come from data.json "signin_user".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    /// <summary>What the server holds of one player's social towers and academy.</summary>
    public class SocialState
    {
        /// <summary>Network id to the follower count the network gave at the last ask.</summary>
        public Dictionary<int, int> Followers = new Dictionary<int, int>();
        /// <summary>Network id to the token the backend got through that network's sign-in page.</summary>
        public Dictionary<int, string> Tokens = new Dictionary<int, string>();
        /// <summary>Ids of the academy videos watched (each rewarded once).</summary>
        public HashSet<int> WatchedVideos = new HashSet<int>();
    }

    /// <summary>A post an outside network received: where (user or page id) and what.</summary>
    public class SocialPost
    {
        public string Network;
        public string Target;
        public string Text;
    }

    public static class SocialEndpoints
    {
        public const int UnknownNetworkUser = 2008;
        public const int UnknownVideo = 2052;

        /// <summary>The ids of the sign-in user on each network (server network id to signin_user field).</summary>
        static readonly Dictionary<int, string> IdFields = new Dictionary<int, string>
        {
            [1] = "facebook_id", [3] = "twitter_id", [4] = "vk_id", [6] = "linkedin_id", [10] = "ok_id"
        };

        /// <summary>The sign-in pages: host/path, the network's server id and SocialToken network name.</summary>
        static readonly (string Path, int Id, string Network)[] SignInPages =
        {
            ("/oauth.vk.com/authorize", 4, "vk"),
            ("/www.linkedin.com/oauth/v2/authorization", 6, "linkedin"),
            ("/connect.ok.ru/oauth/authorize", 10, "odnoklasnuku"),
        };

        public static void Map(WebApplication app, GameState state)
        {
            var user = state.Data["signin_user"];
            var codes = new Dictionary<string, (int Id, User Player)>();
            MapAcademy(app, state);

            // GetNOFFreindsOrFollowersResponse: the count of the network user whose id is given, or
            // (without user_id) of the one whose token the backend holds for the player.
            app.MapGet("/api/v1/social-networks/{id:int}/friends", (HttpContext context, int id, string user_id) =>
            {
                lock (state.Gate)
                {
                    var player = Server.CurrentUser(context);
                    string networkUser = user_id ?? (player.Social.Tokens.TryGetValue(id, out string token) ? state.SocialTokens[token].UserId : null);
                    if (networkUser == null || !IsSignInUser(user, id, networkUser))
                    {
                        return Reply.Error(UnknownNetworkUser, "Unknown user of social network " + id);
                    }
                    int count = (int)user["followers"][id.ToString()];
                    player.Social.Followers[id] = count;
                    return Reply.Ok(new JsonObject { ["data"] = new JsonObject { ["nof_friends"] = count.ToString(), ["nof_followers"] = count.ToString() } });
                }
            });

            // Body: ProductShareLinkRequest. The shop's or a product's address, tagged with the
            // network; is_short_url "1" gives the server's short link to it.
            app.MapPut("/api/v1/shops/mine/share/{id:int}", async (HttpContext context, int id) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var shop = ShopEndpoints.FindShop(state, Server.CurrentUser(context));
                    if (shop == null)
                    {
                        return Reply.Error(2051, "Shop not found");
                    }
                    string productId = Reply.Text(body, "product_id");
                    bool isShort = Reply.Text(body, "is_short_url") == "1";
                    string server = context.Request.Scheme + "://" + context.Request.Host;
                    var data = new JsonObject();
                    if (productId == null)
                    {
                        data["shop_url"] = Link(state, server, "http://" + shop.TempDomain + "/?utm_source=" + id, isShort);
                        data["shop_title"] = shop.Name;
                        data["shop_img"] = server + "/images/shops/" + shop.Id + ".png";
                        return Reply.Ok(data);
                    }
                    var product = state.Data["categories"].AsArray().SelectMany(c => c["subcategories"].AsArray())
                        .SelectMany(s => s["products"].AsArray()).FirstOrDefault(p => (string)p["ID"] == productId);
                    if (product == null)
                    {
                        return Reply.Error(2000, "Unknown product " + productId);
                    }
                    data["product_url"] = Link(state, server, "http://" + shop.TempDomain + "/products/" + productId + "?utm_source=" + id, isShort);
                    data["product_title"] = (string)product["name"];
                    data["product_img"] = ((string)product["image"]).Replace(Reply.ServerPlaceholder, server);
                    return Reply.Ok(data);
                }
            });

            app.MapGet("/s/{code}", (string code) =>
            {
                lock (state.Gate)
                {
                    return state.ShortLinks.TryGetValue(code, out string target) ? Results.Redirect(target) : Results.NotFound();
                }
            });

            // Graph: the pages the token's user manages, each with a page token.
            app.MapGet("/graph.facebook.com/{userId}/accounts", (HttpRequest request, string userId) =>
            {
                lock (state.Gate)
                {
                    var token = SignInEndpoints.Find(state, request.Query["access_token"], "facebook");
                    if (token == null || token.UserId != userId)
                    {
                        return FacebookError();
                    }
                    var pages = new JsonArray();
                    foreach (var page in user["facebook_pages"].AsArray())
                    {
                        string pageToken = Guid.NewGuid().ToString("N");
                        state.SocialTokens[pageToken] = new SocialToken { Network = "facebook_page", UserId = (string)page["id"] };
                        pages.Add(new JsonObject { ["id"] = (string)page["id"], ["name"] = (string)page["name"], ["access_token"] = pageToken });
                    }
                    return Reply.Json(new JsonObject { ["data"] = pages });
                }
            });

            // Graph: a post of a link to the user's (or, with a page token, the page's) feed.
            app.MapPost("/graph.facebook.com/{targetId}/feed", (HttpRequest request, string targetId) =>
            {
                lock (state.Gate)
                {
                    string accessToken = request.Query["access_token"];
                    var token = SignInEndpoints.Find(state, accessToken, "facebook") ?? SignInEndpoints.Find(state, accessToken, "facebook_page");
                    if (token == null || token.UserId != targetId || string.IsNullOrEmpty(request.Query["link"]))
                    {
                        return FacebookError();
                    }
                    state.SocialPosts.Add(new SocialPost { Network = token.Network, Target = targetId, Text = request.Query["link"] });
                    return Reply.Json(new JsonObject { ["id"] = targetId + "_" + state.SocialPosts.Count });
                }
            });

            // Twitter: a status from the user whose access token the OAuth header carries.
            app.MapPost("/api.twitter.com/1.1/statuses/update.json", async (HttpRequest request) =>
            {
                var body = await Reply.ReadBody(request);
                var oauthToken = Regex.Match((string)request.Headers.Authorization ?? "", "oauth_token=\"([^\"]*)\"");
                lock (state.Gate)
                {
                    var token = oauthToken.Success ? SignInEndpoints.Find(state, Uri.UnescapeDataString(oauthToken.Groups[1].Value), "twitter") : null;
                    string status = Reply.Text(body, "status");
                    if (token == null || string.IsNullOrEmpty(status))
                    {
                        return Results.Json(new { errors = new[] { new { code = 89, message = "Invalid or expired token." } } }, statusCode: 401);
                    }
                    state.SocialPosts.Add(new SocialPost { Network = "twitter", Target = token.UserId, Text = status });
                    return Reply.Json(new JsonObject { ["id_str"] = state.SocialPosts.Count.ToString(), ["text"] = status });
                }
            });

            // The sign-in pages: the test user allows at once. VK hands the token to the redirect
            // in its fragment; LinkedIn and OK hand a code to the backend's callback (below).
            foreach (var page in SignInPages)
            {
                app.MapGet(page.Path, (HttpRequest request) =>
                {
                    string redirect = request.Query["redirect_uri"];
                    if (string.IsNullOrEmpty(redirect) || string.IsNullOrEmpty(request.Query["client_id"]))
                    {
                        return Results.Content("<html><body>Invalid client.</body></html>", "text/html; charset=utf-8", null, 400);
                    }
                    lock (state.Gate)
                    {
                        if (page.Id == 4)
                        {
                            string vkToken = Issue(state, page.Network, (string)user["vk_id"]);
                            return Refresh(redirect + "#access_token=" + vkToken + "&expires_in=86400&user_id=" + user["vk_id"]);
                        }
                        var player = state.FindUserByToken(request.Query["state"]);
                        if (player == null)
                        {
                            return Refresh(redirect + "?error=access_denied");
                        }
                        string code = Guid.NewGuid().ToString("N");
                        codes[code] = (page.Id, player);
                        return Refresh(redirect + "?code=" + code);
                    }
                });
            }
            app.MapGet("/api.vk.com/blank.html", () => Results.Content("<html><body></body></html>", "text/html; charset=utf-8"));

            // The backend's callbacks: the code for the network's token, kept for the player. LinkedIn's
            // page shows the token as JSON, OK's sends the web view on with it.
            app.MapGet("/api.backend.example/users/linkedin_auth_cb", (string code) => Callback(state, codes, user, code, 6));
            app.MapGet("/api.backend.example/users/ok_auth_cb2", (string code, string access_token) =>
                access_token != null ? Results.Content("<html><body>Signed in.</body></html>", "text/html; charset=utf-8") : Callback(state, codes, user, code, 10));

            // OK's share widget: a signed link post with the user's token; the result page's address
            // tells the web view how it went.
            app.MapGet("/connect.ok.ru/dk", (HttpRequest request) =>
            {
                if (request.Query["cmd"] == "WidgetMediatopicPost")
                {
                    return Results.Content(request.Query["result"] == "ok" ? "<html><body>{\"result\":\"ok\"}</body></html>"
                        : "<html><body>{\"error_code\":102}</body></html>", "text/html; charset=utf-8");
                }
                lock (state.Gate)
                {
                    var token = SignInEndpoints.Find(state, request.Query["st.access_token"], "odnoklasnuku");
                    var link = Regex.Match((string)request.Query["st.attachment"] ?? "", "\"url\":\\s*\"([^\"]*)\"");
                    bool posted = token != null && link.Success && !string.IsNullOrEmpty(request.Query["st.signature"]);
                    if (posted)
                    {
                        state.SocialPosts.Add(new SocialPost { Network = "odnoklasnuku", Target = token.UserId, Text = link.Groups[1].Value });
                    }
                    return Refresh("https://connect.ok.ru/dk?cmd=WidgetMediatopicPost&st.cmd=WidgetMediatopicPost&st.signature="
                                   + request.Query["st.signature"] + "&result=" + (posted ? "ok" : "error"));
                }
            });
        }

        static void MapAcademy(WebApplication app, GameState state)
        {
            // GetAcademySocialNetworkVideosResponse: each network with how many of its videos the player watched.
            app.MapGet("/api/v1/academy/social-networks", (HttpContext context) =>
            {
                lock (state.Gate)
                {
                    var watched = Server.CurrentUser(context).Social.WatchedVideos;
                    var networks = new JsonArray();
                    foreach (var network in state.Data["academy"].AsArray())
                    {
                        var videos = network["videos"].AsArray();
                        networks.Add(new JsonObject
                        {
                            ["social_network_id"] = (int)network["social_network_id"], ["social_network_name"] = (string)network["social_network_name"],
                            ["viewed_videos"] = videos.Count(v => watched.Contains((int)v["id"])), ["total_videos"] = videos.Count
                        });
                    }
                    return Reply.Ok(new JsonObject { ["social_networks"] = networks });
                }
            });

            // GetAcademyVideosResponse: the network's videos with the player's watched state.
            app.MapGet("/api/v1/academy/social-networks/{id:int}/videos", (HttpContext context, int id) =>
            {
                lock (state.Gate)
                {
                    var watched = Server.CurrentUser(context).Social.WatchedVideos;
                    var network = state.Data["academy"].AsArray().FirstOrDefault(n => (int)n["social_network_id"] == id);
                    var videos = new JsonArray();
                    foreach (var video in network?["videos"].AsArray() ?? new JsonArray())
                    {
                        var item = Reply.WithServer(video, context.Request).AsObject();
                        item["is_watched"] = watched.Contains((int)video["id"]);
                        item["social_network_name"] = (string)network["social_network_name"];
                        videos.Add(item);
                    }
                    return Reply.Ok(new JsonObject { ["videos"] = videos });
                }
            });

            // A video watched: its reward goes to the coins the first time only; a video is open once
            // the one before it in its network's order was watched.
            app.MapPost("/api/v1/academy/videos/{id:int}/watch", (HttpContext context, int id) =>
            {
                lock (state.Gate)
                {
                    var player = Server.CurrentUser(context);
                    var videos = state.Data["academy"].AsArray().Select(n => n["videos"].AsArray()).FirstOrDefault(v => v.Any(x => (int)x["id"] == id));
                    if (videos == null)
                    {
                        return Reply.Error(UnknownVideo, "Unknown video " + id);
                    }
                    var video = videos.First(x => (int)x["id"] == id);
                    if (videos.Any(x => (int)x["order_id"] < (int)video["order_id"] && !player.Social.WatchedVideos.Contains((int)x["id"])))
                    {
                        return Reply.Error(UnknownVideo, "The video before this one is not watched yet");
                    }
                    if (player.Social.WatchedVideos.Add(id))
                    {
                        player.SmBalance += (int)video["reward"];
                    }
                    return Reply.Ok(new JsonObject());
                }
            });

            // The video page the web view opens.
            app.MapGet("/www.youtube.com/watch", () => Results.Content("<html><body>Video</body></html>", "text/html; charset=utf-8"));
        }

        /// <summary>
        /// The game world's social towers (marketing_tools): every network of the social_networks
        /// refbook but the page park (a city building), at its built level (0 when not built) with
        /// its follower count; a tower whose followers reached a higher level's threshold comes at
        /// that level with the level_grown_up qualifier, until the game confirms it.
        /// </summary>
        public static void AddTowers(GameState state, User player, JsonObject towers)
        {
            foreach (var network in state.Data["refbooks"]["social_networks"].AsArray())
            {
                int id = (int)network["id"];
                if (id == 15)
                {
                    continue;
                }
                int level = player.Map.Buildings.TryGetValue(id, out MapBuilding built) ? built.Level : 0;
                string followers = player.Social.Followers.TryGetValue(id, out int count) ? count.ToString() : "0";
                var tower = new JsonObject
                {
                    ["building_id"] = id, ["name"] = (string)network["name"], ["social_network_id"] = id,
                    ["world_map_ceil_id"] = id.ToString(),
                    ["social_network_info"] = new JsonObject { ["nof_friends"] = followers, ["nof_followers"] = followers, ["unique_visitors"] = followers }
                };
                int grown = level == 0 ? 0 : JsonNode.Parse((string)network["leveling_options"]).AsObject().Count(t => (int)t.Value["threshold"] <= count);
                if (grown > level)
                {
                    tower["qualifiers"] = new JsonObject { ["level_grown_up"] = new JsonObject { ["qualifier_id"] = 20 + id, ["value"] = grown.ToString(), ["is_adjustable_by_user"] = 0 } };
                    level = grown;
                }
                tower["building_level"] = level.ToString();
                towers[id.ToString()] = tower;
            }
        }

        static bool IsSignInUser(JsonNode user, int id, string networkUser)
        {
            if (id == 15)
            {
                return user["facebook_pages"].AsArray().Any(p => (string)p["id"] == networkUser);
            }
            return IdFields.TryGetValue(id, out string field) && (string)user[field] == networkUser;
        }

        static IResult Callback(GameState state, Dictionary<string, (int Id, User Player)> codes, JsonNode user, string code, int id)
        {
            lock (state.Gate)
            {
                if (code == null || !codes.TryGetValue(code, out var grant) || grant.Id != id)
                {
                    return Results.Content("<html><body>{\"error\":\"invalid_grant\"}</body></html>", "text/html; charset=utf-8", null, 400);
                }
                codes.Remove(code);
                string token = Issue(state, id == 6 ? "linkedin" : "odnoklasnuku", (string)user[IdFields[id]]);
                grant.Player.Social.Tokens[id] = token;
                if (id == 6)
                {
                    return Results.Content("<html><body>{\"status\":\"ok\",\"data\":{\"data\":{\"access_token\":\"" + token + "\"}}}</body></html>", "text/html; charset=utf-8");
                }
                return Refresh("http://api.backend.example/users/ok_auth_cb2?access_token=" + token + "&session_secret_key=" + Guid.NewGuid().ToString("N"));
            }
        }

        static string Issue(GameState state, string network, string userId)
        {
            string token = Guid.NewGuid().ToString("N");
            state.SocialTokens[token] = new SocialToken { Network = network, UserId = userId };
            return token;
        }

        /// <summary>The long link itself, or the server's short link that redirects to it.</summary>
        static string Link(GameState state, string server, string target, bool isShort)
        {
            if (!isShort)
            {
                return target;
            }
            string code = (state.ShortLinks.Count + 1).ToString("x4");
            state.ShortLinks[code] = target;
            return server + "/s/" + code;
        }

        static IResult Refresh(string url)
        {
            return Results.Content("<html><head><meta http-equiv=\"refresh\" content=\"0; url=" + WebUtility.HtmlEncode(url)
                                   + "\"></head><body>Redirecting to the application.</body></html>", "text/html; charset=utf-8");
        }

        static IResult FacebookError()
        {
            return Results.Json(new { error = new { message = "Error validating access token: the session is invalid", type = "OAuthException", code = 190 } }, statusCode: 400);
        }
    }
}
