// Stand-in for the backend's account API: anonymous sign-up, registration by e-mail, login by
// e-mail or through a social network's sign-in, and the reset-password request.
// Replies are shaped as AnonymousTokenResponse, RegisterByEmailResponse and LoginResponse read them.
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    public static class AccountEndpoints
    {
        public static void Map(WebApplication app, GameState state)
        {
            // A new anonymous user and its token; the game sends the token from then on.
            app.MapGet("/api/v1/users/anonymous", () =>
            {
                lock (state.Gate)
                {
                    var user = state.CreateUser();
                    return Reply.Ok(new JsonObject { ["is_new_user"] = 1, ["user"] = UserJson(state, user, state.IssueToken(user)) });
                }
            });

            // Body: email, password, username, and optionally social_network, social_user_id and
            // temporary_token. The anonymous user of the request's token becomes this account.
            app.MapPost("/api/v1/users/register", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                string email = Reply.Text(body, "email");
                string password = Reply.Text(body, "password");
                if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
                {
                    return Reply.Error(Codes.MissingField, "E-mail and password are required");
                }
                lock (state.Gate)
                {
                    if (state.FindUserByLogin(email) != null)
                    {
                        return Reply.Error(Codes.EmailTaken, "This e-mail is already registered");
                    }
                    // The account a social sign-in made (its token is the temporary token) comes first;
                    // the shop the request's anonymous user made in the wizard goes with it.
                    var anonymous = Server.CurrentUser(context);
                    var user = state.FindUserByToken(Reply.Text(body, "temporary_token")) ?? anonymous;
                    if (user == null || !user.IsAnonymous)
                    {
                        user = state.CreateUser();
                    }
                    var wizardShop = anonymous != user && anonymous?.IsAnonymous == true ? ShopEndpoints.FindShop(state, anonymous) : null;
                    if (wizardShop != null)
                    {
                        wizardShop.UserId = user.Id;
                    }
                    user.Email = email;
                    user.Password = password;
                    user.Username = Reply.Text(body, "username");
                    string network = Reply.Text(body, "social_network");
                    string socialUserId = Reply.Text(body, "social_user_id");
                    if (!string.IsNullOrEmpty(network) && !string.IsNullOrEmpty(socialUserId))
                    {
                        user.SocialIds[network] = socialUserId;
                    }
                    return Reply.Ok(new JsonObject { ["is_new_user"] = 1, ["user"] = UserJson(state, user, state.IssueToken(user)) });
                }
            });

            // Body: username (the e-mail or the user name) and password.
            app.MapPost("/api/v1/users/login", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var user = state.FindUserByLogin(Reply.Text(body, "username"));
                    if (user == null || user.Password != Reply.Text(body, "password"))
                    {
                        return Reply.Error(Codes.WrongLogin, "Wrong e-mail or password");
                    }
                    return Reply.Ok(new JsonObject { ["user"] = UserJson(state, user, state.IssueToken(user)) });
                }
            });

            // Social login with a token the network's sign-in issued and, when sent, the user's id
            // there. The account linked to that id, else the one with the network's e-mail (then
            // linked), else an account without e-mail linked to it, which registration completes
            // (its token is the game's temporary token).
            app.MapPost("/api/v1/users/login/facebook", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                return SocialLogin(state, "facebook", Reply.Text(body, "access_token"), null, Reply.Text(body, "facebook_id"));
            });
            app.MapPost("/api/v1/users/login/google", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                return SocialLogin(state, "google", Reply.Text(body, "access_token"), null, Reply.Text(body, "google_id"));
            });
            app.MapPost("/api/v1/users/login/twitter", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                return SocialLogin(state, "twitter", Reply.Text(body, "oauth_token"), Reply.Text(body, "oauth_token_secret"), Reply.Text(body, "twitter_id"));
            });

            // Body: email. A reset link goes to a known e-mail.
            app.MapPost("/api/v1/users/reset-password", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var user = state.FindUserByLogin(Reply.Text(body, "email"));
                    if (user == null || user.Email == null)
                    {
                        return Reply.Error(Codes.UnknownEmail, "No account with this e-mail");
                    }
                    state.PasswordResetMails.Add(user.Email);
                    return Reply.Ok(new JsonObject());
                }
            });
        }

        static IResult SocialLogin(GameState state, string network, string token, string secret, string socialId)
        {
            lock (state.Gate)
            {
                var signedIn = SignInEndpoints.Find(state, token, network);
                if (signedIn == null || signedIn.Secret != secret || (socialId != null && socialId != signedIn.UserId))
                {
                    return Reply.Error(Codes.InvalidSocialToken, "The " + network + " sign-in is not valid");
                }
                // A registration may link the id to an account while an earlier sign-in's account without e-mail holds it too.
                var linked = state.Users.Where(u => u.SocialIds.TryGetValue(network, out string id) && id == signedIn.UserId).ToList();
                var user = linked.FirstOrDefault(u => !u.IsAnonymous)
                           ?? (signedIn.Email != null ? state.FindUserByLogin(signedIn.Email) : null)
                           ?? linked.FirstOrDefault()
                           ?? state.CreateUser();
                user.SocialIds[network] = signedIn.UserId;
                return Reply.Ok(new JsonObject { ["user"] = UserJson(state, user, state.IssueToken(user)) });
            }
        }

        /// <summary>type_id is 1 for an anonymous user, 2 for one with an e-mail.</summary>
        static JsonObject UserJson(GameState state, User user, string token)
        {
            var start = state.Data["new_user"];
            return new JsonObject
            {
                ["user_id"] = user.Id,
                ["is_admin"] = 0,
                ["type_id"] = user.IsAnonymous ? 1 : 2,
                ["email"] = user.Email,
                ["username"] = user.Username,
                ["is_active"] = 1,
                ["is_confirmed"] = 0,
                ["max_category"] = (int)start["max_category"],
                ["max_sub_category"] = (int)start["max_sub_category"],
                ["level_id"] = user.LevelId,
                ["xp_balance"] = user.XpBalance,
                ["sm_balance"] = user.SmBalance,
                ["access_token"] = token
            };
        }
    }
}
