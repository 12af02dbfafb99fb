/*
 * Exercises the e-mail inbox and push notifications. OpenInbox seeds a level-1 building under key
 * 105 at point_4, logs in and taps the third CityBuilding. Post sends raw JSON to a server path,
 * both for the support inbox endpoint and for the push send path. Assertions pair the printed
 * screen with the player's Inbox list on the server, so reading or sending a message must change
 * both.
 */
using System.Linq;
using System.Net.Http;
using Xunit;

namespace Game.Tests
{
    public class InboxTests
    {
        static GameServer.User Player(Game game) => game.State.FindUserByLogin("player@example.com");

        /// <summary>A registered player on the map with the e-mail building, its inbox opened by tapping the building.</summary>
        static string OpenInbox(Game game)
        {
            game.RegisteredPlayerOnMap(setup: (user, shop) => user.Map.Buildings[105] = new GameServer.MapBuilding { Level = 1, CellId = "point_4" });
            game.Run("call CityBuilding[2].OnBuildingClick", "wait");
            return game.Show();
        }

        static void Post(Game game, string path, string json)
        {
            using var http = new HttpClient();
            // No content type or auth header is set. EnsureSuccessStatusCode fails the test right
            // at the post if the server refuses it.
            http.PostAsync(game.Url + path, new StringContent(json)).Result.EnsureSuccessStatusCode();
        }

        [Fact]
        public void TheInboxListsTheServersMessagesAndAnOpenedOneShowsRead()
        {
            using var game = new Game();
            var screen = OpenInbox(game);
            Assert.Contains("popups: EmailInboxPopup", screen);
            Assert.Contains("InboxItem(Clone)/titleText: \"Support Team\"", screen);
            // The server's welcome message starts unread, which shows as the item's dot and as the
            // map building's new-messages badge.
            Assert.Contains("InboxItem(Clone)/dotImage/unread", screen);
            Assert.Contains("map/email/newMessages", screen);

            game.Run("call InboxItem.OnItemClick", "wait");
            screen = game.Show();
            Assert.Contains("popups: EmailInboxPopup(Clone) > InboxMessageDetailPopup(Clone)", screen);
            Assert.Contains("InboxMessageDetailPopup(Clone)/subjectText: \"Welcome to your store city\"", screen);
            Assert.Contains("InboxMessageDetailPopup(Clone)/replyButton: Button", screen);
            // Opening the message clears both marks and sets ViewedAt on the player's only inbox
            // entry.
            Assert.DoesNotContain("dotImage/unread", screen);
            Assert.DoesNotContain("newMessages", screen);
            Assert.NotNull(Player(game).Inbox.Single().ViewedAt);
        }

        [Fact]
        public void TheEmailBuildingTappedWhileTheServerIsDownHidesTheLoader()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap(setup: (user, shop) => user.Map.Buildings[105] = new GameServer.MapBuilding { Level = 1, CellId = "point_4" });
            // Stopping the server after login makes the inbox fetch fail. The loader must still be
            // hidden and no popup opened.
            game.Server.StopAsync().Wait();
            game.Run("call CityBuilding[2].OnBuildingClick", "wait");
            var screen = game.Show();
            Assert.DoesNotContain("loader: shown", screen);
            Assert.DoesNotContain("EmailInboxPopup", screen);
        }

        [Fact]
        public void AComposedMessageIsRefusedWithoutASubjectOrALatinLetterThenSent()
        {
            using var game = new Game();
            OpenInbox(game);
            // A body without a subject gives a warning. Then a subject with a body holding no
            // Latin letter gives an error, and the inbox keeps only the welcome message.
            game.Run("call JalvidorInboxPanel.OnComposeClick", "set CreateMessagePopup.bodyInputField Where is my order?",
                "call CreateMessagePopup.OnSendMessageClick");
            Assert.Contains("toast warning: create_email_fill_subject_hint", game.Show());
            game.Run("set CreateMessagePopup.subjectInputField Order", "set CreateMessagePopup.bodyInputField 123 !",
                "call CreateMessagePopup.OnSendMessageClick");
            Assert.Contains("toast error: create_email_contain_message_hint", game.Show());
            Assert.Single(Player(game).Inbox);

            game.Run("set CreateMessagePopup.bodyInputField Where is my order?", "call CreateMessagePopup.OnSendMessageClick", "wait");
            var screen = game.Show();
            // The second printed line holds the popup stack. Ending at EmailInboxPopup means the
            // compose popup closed once the message was sent.
            Assert.EndsWith("popups: EmailInboxPopup(Clone)", screen.Split('\n')[1]);
            Assert.Contains("InboxItem(Clone)/descriptionText: \"Where is my order?\"", screen);
            var sent = Player(game).Inbox.Last();
            // The stored creator is the sender's user id as a string, next to the subject and body
            // as typed.
            Assert.Equal(("Order", "Where is my order?", Player(game).Id.ToString()), (sent.Subject, sent.Text, sent.CreatorUserId));
        }

        [Fact]
        public void TheNewsTabListsTheFeedAndAnItemOpensWithoutDateOrReply()
        {
            using var game = new Game();
            OpenInbox(game);
            game.Run("call EmailInboxPopup.OnSystemUpdatesClick");
            var screen = game.Show();
            Assert.Contains("SystemUpdatesItem(Clone)/titleText: \"New buildings\"", screen);
            Assert.Contains("SystemUpdatesItem(Clone)/dateText: \"02/06/2020 12:30\"", screen);
            Assert.DoesNotContain("InboxItem", screen);

            game.Run("call SystemUpdatesItem[0].OnClick");
            screen = game.Show();
            Assert.Contains("InboxMessageDetailPopup(Clone)/subjectText: \"New buildings\"", screen);
            // A news item reuses the message detail popup but shows neither a date nor a reply
            // button.
            Assert.DoesNotContain("InboxMessageDetailPopup(Clone)/dateText", screen);
            Assert.DoesNotContain("InboxMessageDetailPopup(Clone)/replyButton", screen);
        }

        [Fact]
        public void APushSentBeforeTheDeviceSubscribedIsNotGivenToIt()
        {
            using var game = new Game();
            // {0} is replaced by hand rather than by string.Format, because the JSON's own braces
            // would make Format throw.
            string push = "{\"to\":\"/topics/jalvidor_broadcast\",\"notification\":{\"title\":\"News\",\"body\":\"{0}\"},\"data\":{\"type\":\"new_order\"}}";
            // This is sent before the player exists, so no device has subscribed yet and this
            // message must never be shown.
            Post(game, "/fcm.googleapis.com/fcm/send", push.Replace("{0}", "early order"));
            var screen = game.RegisteredPlayerOnMap();
            Post(game, "/fcm.googleapis.com/fcm/send", push.Replace("{0}", "late order"));
            // The four-second wait gives the pushes time to arrive and show as toasts, sounds or
            // popups.
            game.Run("wait 4", "wait");
            screen += game.Show();
            Assert.Contains("toast warning: late order", screen);
            Assert.DoesNotContain("early order", screen);
        }

        [Fact]
        public void EachPushTypeSentToThePlayersTopicDoesWhatItCodes()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap(setup: (user, shop) => user.Map.Buildings[105] = new GameServer.MapBuilding { Level = 1, CellId = "point_4" });
            var user = Player(game);
            Assert.DoesNotContain("newMessages", game.Show());
            // World loads are counted before the pushes, so exactly one further load is allowed
            // across all six types.
            int worldLoads = game.State.Log.Count("/api/v1/world");

            // A support message is put in the inbox first, so the inbox push has a new message to
            // mark.
            Post(game, "/__support/inbox/" + user.Id, "{\"subject\":\"Your order\",\"message\":\"It has shipped.\"}");
            foreach (var type in new[] { "inbox_message", "mission", "new_order", "order_tracking_info", "social_network_leveled_up", "achievement" })
            {
                // Each push goes to the player's own topic and carries its type, a topic_id, and
                // an extended payload whose JSON is escaped inside a string.
                Post(game, "/fcm.googleapis.com/fcm/send", "{\"to\":\"/topics/jalvidor_" + user.Id + "\",\"notification\":{\"title\":\"News\",\"body\":\"" + type + " body\"},"
                    + "\"data\":{\"type\":\"" + type + "\",\"topic_id\":\"user_id\",\"extended\":\"{\\\"id\\\":1}\"}}");
            }
            game.Run("wait 4", "wait");
            var screen = game.Show();
            Assert.Contains("map/email/newMessages", screen);
            Assert.Contains("sound New inbox message", screen);
            Assert.Contains("sound Mission is completed", screen);
            Assert.Contains("toast warning: new_order body", screen);
            Assert.Contains("toast warning: order_tracking_info body", screen);
            Assert.Contains("toast warning: social_network_leveled_up body", screen);
            Assert.Equal(worldLoads + 1, game.State.Log.Count("/api/v1/world"));
            Assert.Contains("popups: AchivementDetailPopup(Clone) > TrophyAnimatedPopup(Clone)", screen);
            Assert.Contains("AchivementDetailPopup(Clone)/descriptionPanel/nameDescriptionText: \"ACHIEVEMENT_FIRST_BUILDING\"", screen);
        }
    }
}
