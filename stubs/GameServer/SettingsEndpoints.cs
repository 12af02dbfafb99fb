// Stand-in for the backend's account settings: the e-mail and password change that the user info
// update (PUT users/me, in MapEndpoints) carries, checked against the current password, and the
// social logins linked to the player (PUT users/me/social-logins). Replies are shaped as
// BaseResponse reads them.
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    public static class SettingsEndpoints
    {
        public const int OldPasswordWrong = 2063;
        static readonly string[] Networks = { "facebook", "google", "twitter" };

        public static void Map(WebApplication app, GameState state)
        {
            // Body: UpdateSocaialLoginRequest. "<network>_id" with the game token the network's
            // login gave for that id links it; an empty id unlinks the network.
            app.MapPut("/api/v1/users/me/social-logins", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var user = Server.CurrentUser(context);
                    foreach (var network in Networks)
                    {
                        string id = Reply.Text(body, network + "_id");
                        if (!string.IsNullOrEmpty(id))
                        {
                            var verified = state.FindUserByToken(Reply.Text(body, network + "_id_sn_verified_access_token"));
                            if (verified == null || !verified.SocialIds.TryGetValue(network, out string verifiedId) || verifiedId != id)
                            {
                                return Reply.Error(Codes.InvalidSocialToken, "The " + network + " sign-in is not valid");
                            }
                        }
                    }
                    foreach (var network in Networks)
                    {
                        string id = Reply.Text(body, network + "_id");
                        if (id == "")
                        {
                            user.SocialIds.Remove(network);
                        }
                        else if (id != null)
                        {
                            user.SocialIds[network] = id;
                        }
                    }
                    return Reply.Ok(new JsonObject());
                }
            });
        }

        /// <summary>
        /// The e-mail and password fields of a user info update: either needs old_password to be
        /// the current password (else 2063); a new e-mail must not be another account's. Null when
        /// applied.
        /// </summary>
        public static IResult UpdateAccount(GameState state, User user, JsonObject body)
        {
            string email = Reply.Text(body, "email");
            string password = Reply.Text(body, "password");
            if (email == null && password == null)
            {
                return null;
            }
            if (Reply.Text(body, "old_password") != user.Password)
            {
                return Reply.Error(OldPasswordWrong, "The old password is wrong");
            }
            if (email != null && state.Users.Any(u => u != user && string.Equals(u.Email, email, System.StringComparison.OrdinalIgnoreCase)))
            {
                return Reply.Error(Codes.EmailTaken, "This e-mail is already registered");
            }
            user.Email = email ?? user.Email;
            user.Password = password ?? user.Password;
            return null;
        }
    }
}
