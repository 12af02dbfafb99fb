// Stand-in for the outside sign-in services, under their host names: Facebook (the SDK stand-in's
// sign-in, Graph me and me/picture), Google (the sign-in plugin stand-in's sign-in and the OAuth
// token endpoint) and Twitter (OAuth 1.0a request_token, the authenticate page, access_token,
// verify_credentials). They sign in one local test user (data.json "signin_user") and check that
// what they are given is what they issued; access tokens go to GameState.SocialTokens, where the
// game server's social login checks them. Keys, client ids and secrets are taken as the game sends
// them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    public static class SignInEndpoints
    {
        const string FacebookTokenError = "Error validating access token: the session is invalid";

        /// <summary>A Google server auth code or refresh token, and the client it was issued to.</summary>
        class GoogleGrant
        {
            public string ClientId;
        }

        /// <summary>A Twitter request token: its secret, consumer, callback and, once authorized, verifier.</summary>
        class RequestToken
        {
            public string Secret;
            public string ConsumerKey;
            public string Callback;
            public string Verifier;
        }

        public static void Map(WebApplication app, GameState state)
        {
            var user = state.Data["signin_user"];
            var googleCodes = new Dictionary<string, GoogleGrant>();
            var googleRefreshTokens = new Dictionary<string, GoogleGrant>();
            var requestTokens = new Dictionary<string, RequestToken>();

            // Facebook SDK sign-in: ?permissions=a,b logs in, ?access_token=T renews T.
            app.MapGet("/graph.facebook.com/__signin", (HttpRequest request) =>
            {
                lock (state.Gate)
                {
                    var permissions = ((string)request.Query["permissions"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
                    string renew = request.Query["access_token"];
                    if (renew != null)
                    {
                        var old = Find(state, renew, "facebook");
                        if (old == null)
                        {
                            return FacebookError();
                        }
                        permissions = old.Permissions;
                    }
                    var token = Issue(state, "facebook", (string)user["facebook_id"], permissions.Contains("email") ? (string)user["email"] : null);
                    token.Value.Permissions = permissions;
                    return Reply.Json(new JsonObject
                    {
                        ["access_token"] = token.Key,
                        ["user_id"] = token.Value.UserId,
                        ["permissions"] = new JsonArray(permissions.Select(p => (JsonNode)p).ToArray()),
                        ["expires_in"] = 60 * 24 * 3600
                    });
                }
            });

            // Graph: the fields asked for (id and name by default); email only with its permission.
            app.MapGet("/graph.facebook.com/me", (HttpRequest request) =>
            {
                lock (state.Gate)
                {
                    var token = Find(state, request.Query["access_token"], "facebook");
                    if (token == null)
                    {
                        return FacebookError();
                    }
                    var profile = new Dictionary<string, string> { ["id"] = token.UserId, ["name"] = (string)user["name"], ["email"] = token.Email };
                    var me = new JsonObject();
                    foreach (var field in ((string)request.Query["fields"] ?? "id,name").Split(','))
                    {
                        if (profile.TryGetValue(field, out string value) && value != null)
                        {
                            me[field] = value;
                        }
                    }
                    return Reply.Json(me);
                }
            });

            app.MapGet("/graph.facebook.com/me/picture", (HttpRequest request) =>
            {
                lock (state.Gate)
                {
                    return Find(state, request.Query["access_token"], "facebook") == null ? FacebookError() : Results.Bytes(Reply.BlankPng, "image/png");
                }
            });

            // Google Sign-In: the account, an access token and, when asked, a server auth code for the client.
            app.MapGet("/accounts.google.com/__signin", (HttpRequest request) =>
            {
                lock (state.Gate)
                {
                    var token = Issue(state, "google", (string)user["google_id"], (string)user["email"]);
                    var signedIn = new JsonObject
                    {
                        ["user_id"] = token.Value.UserId,
                        ["user_name"] = (string)user["name"],
                        ["email"] = token.Value.Email,
                        ["access_token"] = token.Key
                    };
                    if (request.Query["server_auth_code"] == "1")
                    {
                        string code = "4/" + Guid.NewGuid().ToString("N");
                        googleCodes[code] = new GoogleGrant { ClientId = request.Query["client_id"] };
                        signedIn["server_auth_code"] = code;
                    }
                    return Reply.Json(signedIn);
                }
            });

            // OAuth 2.0 token endpoint: a server auth code (once) or a refresh token, for the client it was issued to.
            app.MapPost("/www.googleapis.com/oauth2/v4/token", async (HttpRequest request) =>
            {
                var form = await Reply.ReadBody(request);
                string grantType = Reply.Text(form, "grant_type");
                string clientId = Reply.Text(form, "client_id");
                lock (state.Gate)
                {
                    var grants = grantType == "authorization_code" ? googleCodes : grantType == "refresh_token" ? googleRefreshTokens : null;
                    if (grants == null)
                    {
                        return GoogleError("unsupported_grant_type");
                    }
                    string key = Reply.Text(form, grantType == "authorization_code" ? "code" : "refresh_token") ?? "";
                    if (!grants.TryGetValue(key, out GoogleGrant grant) || grant.ClientId != clientId)
                    {
                        return GoogleError("invalid_grant");
                    }
                    var reply = new JsonObject { ["token_type"] = "Bearer", ["expires_in"] = 3600 };
                    if (grantType == "authorization_code")
                    {
                        googleCodes.Remove(key);
                        string refreshToken = "1/" + Guid.NewGuid().ToString("N");
                        googleRefreshTokens[refreshToken] = grant;
                        reply["refresh_token"] = refreshToken;
                    }
                    reply["access_token"] = Issue(state, "google", (string)user["google_id"], (string)user["email"]).Key;
                    return Reply.Json(reply);
                }
            });

            // Twitter OAuth 1.0a, step 1: a request token for the consumer and its callback.
            app.MapGet("/api.twitter.com/oauth/request_token", (HttpRequest request) =>
            {
                string consumerKey = request.Query["oauth_consumer_key"];
                string callback = request.Query["oauth_callback"];
                if (string.IsNullOrEmpty(consumerKey) || string.IsNullOrEmpty(callback))
                {
                    return TwitterError(HttpStatusCode.BadRequest, "Missing oauth_consumer_key or oauth_callback");
                }
                lock (state.Gate)
                {
                    string token = Guid.NewGuid().ToString("N");
                    var requestToken = new RequestToken { Secret = Guid.NewGuid().ToString("N"), ConsumerKey = consumerKey, Callback = callback };
                    requestTokens[token] = requestToken;
                    return Results.Text("oauth_token=" + token + "&oauth_token_secret=" + requestToken.Secret + "&oauth_callback_confirmed=true", "text/html; charset=utf-8");
                }
            });

            // Step 2, the page the web view shows: the test user authorizes at once and the page
            // sends the browser on to the callback with the verifier.
            app.MapGet("/api.twitter.com/oauth/authenticate", (HttpRequest request) =>
            {
                lock (state.Gate)
                {
                    string token = request.Query["oauth_token"];
                    if (token == null || !requestTokens.TryGetValue(token, out RequestToken requestToken))
                    {
                        return Results.Content("<html><body>This page is no longer valid.</body></html>", "text/html; charset=utf-8", null, 401);
                    }
                    requestToken.Verifier = Guid.NewGuid().ToString("N");
                    string redirect = requestToken.Callback + (requestToken.Callback.Contains('?') ? "&" : "?")
                                      + "oauth_token=" + token + "&oauth_verifier=" + requestToken.Verifier;
                    return Results.Content("<html><head><meta http-equiv=\"refresh\" content=\"0; url=" + WebUtility.HtmlEncode(redirect)
                                           + "\"></head><body>Redirecting to the application.</body></html>", "text/html; charset=utf-8");
                }
            });

            // Step 3: the authorized request token and its verifier for an access token.
            app.MapGet("/api.twitter.com/oauth/access_token", (HttpRequest request) =>
            {
                lock (state.Gate)
                {
                    string token = request.Query["oauth_token"];
                    if (token == null || !requestTokens.TryGetValue(token, out RequestToken requestToken)
                        || requestToken.Verifier == null || requestToken.Verifier != request.Query["oauth_verifier"]
                        || requestToken.ConsumerKey != request.Query["oauth_consumer_key"])
                    {
                        return TwitterError(HttpStatusCode.Unauthorized, "Invalid request token or verifier");
                    }
                    requestTokens.Remove(token);
                    var access = Issue(state, "twitter", (string)user["twitter_id"], (string)user["email"]);
                    access.Value.Secret = Guid.NewGuid().ToString("N");
                    return Results.Text("oauth_token=" + access.Key + "&oauth_token_secret=" + access.Value.Secret
                                        + "&user_id=" + access.Value.UserId + "&screen_name=" + user["twitter_screen_name"], "text/html; charset=utf-8");
                }
            });

            app.MapGet("/api.twitter.com/1.1/account/verify_credentials.json", (HttpRequest request) =>
            {
                lock (state.Gate)
                {
                    var token = Find(state, request.Query["oauth_token"], "twitter");
                    if (token == null)
                    {
                        return TwitterError(HttpStatusCode.Unauthorized, "Invalid or expired token.");
                    }
                    return Reply.Json(new JsonObject
                    {
                        ["id"] = long.Parse(token.UserId),
                        ["id_str"] = token.UserId,
                        ["name"] = (string)user["name"],
                        ["screen_name"] = (string)user["twitter_screen_name"]
                    });
                }
            });

            // The game's OAuth callback page, where the Twitter sign-in ends; the web view reads its address.
            app.MapGet("/auth.app.example/__/auth/handler", () =>
                Results.Content("<html><body>Signed in. You can return to the game.</body></html>", "text/html; charset=utf-8"));
        }

        static KeyValuePair<string, SocialToken> Issue(GameState state, string network, string userId, string email)
        {
            var token = new SocialToken { Network = network, UserId = userId, Email = email };
            string key = Guid.NewGuid().ToString("N");
            state.SocialTokens[key] = token;
            return new KeyValuePair<string, SocialToken>(key, token);
        }

        /// <summary>The issued token of that network, or null.</summary>
        public static SocialToken Find(GameState state, string token, string network)
        {
            return token != null && state.SocialTokens.TryGetValue(token, out SocialToken found) && found.Network == network ? found : null;
        }

        static IResult FacebookError()
        {
            return Results.Json(new { error = new { message = FacebookTokenError, type = "OAuthException", code = 190 } }, statusCode: 400);
        }

        static IResult GoogleError(string error)
        {
            return Results.Json(new { error = error }, statusCode: 400);
        }

        static IResult TwitterError(HttpStatusCode status, string message)
        {
            return Results.Json(new { errors = new[] { new { code = 89, message = message } } }, statusCode: (int)status);
        }
    }
}
