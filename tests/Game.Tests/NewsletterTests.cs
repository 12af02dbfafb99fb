using Xunit;

namespace Game.Tests
{
    public class NewsletterTests
    {
        static GameServer.User Player(Game game) => game.State.FindUserByLogin("player@example.com");

        /// <summary>A registered player on the map with the newsletter building (the map's third building).</summary>
        static GameServer.User PlayerWithNewsletter(Game game)
        {
            game.RegisteredPlayerOnMap();
            var user = Player(game);
            user.Map.Buildings[104] = new GameServer.MapBuilding { Level = 1, CellId = "point_1" };
            game.Run("call MapScreen.GetMapUserData", "wait");
            return user;
        }

        [Fact]
        public void AnUnconfirmedPlayerIsOfferedTheConfirmationMailWhoseLinkOpensTheBuilding()
        {
            using var game = new Game();
            var user = PlayerWithNewsletter(game);
            game.Run("call CityBuilding[2].OnBuildingClick", "wait");
            Assert.Contains("popups: EmailResendConfirmationPopup", game.Show());

            game.Run("call EmailResendConfirmationPopup.OnResentClick", "wait", "wait 0.5");
            Assert.DoesNotContain("popups: EmailResendConfirmationPopup", game.Show());
            Assert.Equal(1, user.Newsletter.ConfirmationMails);

            using var client = new System.Net.Http.HttpClient();
            client.GetStringAsync(game.Url + "/api/v1/users/confirm-email?code=" + user.Newsletter.ConfirmationCode).Wait();
            game.Run("call CityBuilding[2].OnBuildingClick", "wait", "wait 0.5");
            Assert.Contains("popups: NewsletterSmsPopup", game.Show());
        }

        [Fact]
        public void TheNewsletterBuildingListsTheEmailTemplates()
        {
            using var game = new Game();
            PlayerWithNewsletter(game).Newsletter.EmailConfirmed = true;
            game.Run("call CityBuilding[2].OnBuildingClick", "wait", "wait 0.5");
            var screen = game.Show();
            Assert.Contains("popups: NewsletterSmsPopup", screen);
            Assert.DoesNotContain("loader: shown", screen);
            Assert.Contains("NewsletterMarketingMessageItem(Clone)/_title: \"1. New collection\"", screen);
            Assert.Contains("NewsletterMarketingMessageItem(Clone)/_title: \"2. Weekly picks\"", screen);
        }
    }
}
