/*
 * Checks startup: a single wait reaches the welcome screen, each of the five listed start paths is
 * requested exactly once, and categories are loaded. It also checks that a server which is down at
 * first shows the connection-lost popup until StartServer and a reload recover.
 */
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartReachesWelcomeAfterTheFourStartRequests()
        {
            using var game = new Game();
            game.Run("wait");
            var screen = game.Show();
            Assert.Contains("screen: WelcomeScreen", screen);
            foreach (var path in new[] { "/api/v1/users/anonymous", "/api/v1/categories", "/api/v1/refbooks", "/api/v1/refbooks/settings", "/api/v1/refbooks/service-messages" })
                Assert.Equal(1, game.State.Log.Count(path));
            Assert.NotEmpty(UserData.Instance.categoriesServerList.data.values);
        }

        [Fact]
        public void ServerDownShowsConnectionLostAndReloadRecovers()
        {
            using var game = new Game(serverUp: false);
            game.Run("wait");
            Assert.Contains("popups: LoadingScreenConnectionLostPopup", game.Show());
            game.StartServer();
            game.Run("call LoadingScreenConnectionLostPopup.OnReloadClick", "wait", "wait");
            Assert.Contains("screen: WelcomeScreen", game.Show());
        }
    }
}
