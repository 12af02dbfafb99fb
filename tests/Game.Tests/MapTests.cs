/*
 * Tests the city map as loaded from the server: seeded buildings, level, experience and money,
 * tapping a building, the daily bonus, building on an empty point, level-up and logout. Each test
 * starts a fresh Game and logs a player in through RegisteredPlayerOnMap. It then checks the
 * printed screen together with the server's user record.
 */
using Xunit;

namespace Game.Tests
{
    public class MapTests
    {
        static GameServer.User Player(Game game) => game.State.FindUserByLogin("player@example.com");

        [Fact]
        public void MapLoadShowsTheBuildingsLevelXpAndMoneyTheServerHolds()
        {
            using var game = new Game();
            var screen = game.RegisteredPlayerOnMap(setup: (user, shop) =>
            {
                user.Map.Buildings[105] = new GameServer.MapBuilding { Level = 1, CellId = "point_4" };
                // 150 experience is added on the server before login. With the first building's
                // reward, this reaches level 2, and the screen must match what the user record
                // then holds.
                GameServer.MapEndpoints.AddExperience(game.State, user, 150);
                user.SmBalance = 250;
            });
            Assert.Contains("popups: DailyBonusPopup", screen); // the map load's last step
            Assert.Contains("_shopName: \"My Store\"", screen);
            game.Run("call TopPanel.OpenCategoriesWidget", "wait 0.5");
            screen = game.Show();
            Assert.Contains("TopPanel/background/categoryWidgetPrefab(Clone)/localizedText: \"airport_delivery_building_name\"", screen);
            Assert.Contains("MapScreen(Clone)/map/shop: Button", screen);
            Assert.Contains("MapScreen(Clone)/map/email: Button", screen);
            Assert.DoesNotContain("MapScreen(Clone)/map/academy", screen);
            Assert.Contains("domainText: \"mystore.example.com\"", screen);
            var player = Player(game); // with the first building's achievement reward
            Assert.Contains("levelValue: \"2\"", screen);
            Assert.Contains("_experienceValue: \"" + player.XpBalance + "\"", screen);
            // Money prints with two decimals, so whatever balance the server holds after rewards
            // reads as that value followed by .00.
            Assert.Contains("jalviDorMoneyWidget/currencyAmount: \"" + player.SmBalance + ".00\"", screen);
        }

        [Fact]
        public void TappingABuildingOpensItsPopup()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap(setup: (user, shop) => user.Map.Buildings[106] = new GameServer.MapBuilding { Level = 1, CellId = "point_1" });
            game.Run("call CityBuilding[2].OnBuildingClick", "wait");
            Assert.Contains("popups: DesignTemplatePopup", game.Show());
        }

        [Fact]
        public void DailyBonusIsRedeemedOnceADayAndTheBalanceGrowsByIt()
        {
            using var game = new Game();
            Assert.Contains("popups: DailyBonusPopup", game.RegisteredPlayerOnMap());
            game.Run("call DailyBonusPopup.OnRedeemClick", "wait", "wait 0.5");
            var screen = game.Show();
            Assert.DoesNotContain("DailyBonusPopup", screen);
            Assert.Contains("jalviDorMoneyWidget/currencyAmount: \"110.00\"", screen);
            // Redeeming adds 10, so 100 becomes 110 on screen and on the server.
            Assert.Equal(110, Player(game).SmBalance);

            // A second redeem through RestController and a fresh login must neither pay again nor
            // show the popup.
            game.Run("call RestController.RedeemDailyBonus", "wait", "call MapScreen.OnLogoutClick", "wait");
            Assert.DoesNotContain("DailyBonusPopup", game.LogIn("player@example.com"));
            Assert.Equal(110, Player(game).SmBalance);
        }

        [Fact]
        public void ABonusRedeemedOnAnotherDeviceIsRefusedWithAToastAndThePopupCloses()
        {
            using var game = new Game();
            Assert.Contains("popups: DailyBonusPopup", game.RegisteredPlayerOnMap());
            using var otherDevice = new System.Net.Http.HttpClient();
            // The token is issued under the state's Gate lock, as RegisteredPlayerOnMap does for
            // its own changes to state.
            lock (game.State.Gate) otherDevice.DefaultRequestHeaders.Add("Authorization", "Bearer " + game.State.IssueToken(Player(game)));
            // The other device redeems first, so the game's redeem is refused. The popup closes
            // with a toast, and the balance is 110, paid once.
            otherDevice.GetStringAsync(game.Url + "/api/v1/daily-bonus/redeem").Wait();
            game.Run("call DailyBonusPopup.OnRedeemClick", "wait", "wait 0.5");
            var screen = game.Show();
            Assert.Contains("toast warning: The daily bonus is already redeemed today", screen);
            Assert.DoesNotContain("DailyBonusPopup", screen);
            Assert.Equal(110, Player(game).SmBalance);
        }

        [Fact]
        public void AnEmptyPointBuildsABuildingThatTheNextMapLoadShows()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap();
            // The building under key 105 lands on whichever point_ cell the empty-point tap
            // selected.
            game.Run("call MapBuildingInputCotroller.OnEmtyPointClick", "call ConstructionBuildingItem[2].OnItemClick",
                "call ConstructionInfoPopup.OnBuildButtonClick", "wait");
            var screen = game.Show();
            Assert.Contains("popups: ConstructionCompletePopup", screen);
            Assert.Contains("map/email: Button", screen);
            Assert.StartsWith("point_", Player(game).Map.Buildings[105].CellId);

            game.Run("call MapScreen.OnLogoutClick", "wait");
            // A second player must not see the first player's building, while the first sees it
            // again on the next login: the map is kept per user on the server.
            game.RegisteredPlayerOnMap("other@example.com");
            Assert.DoesNotContain("map/email", game.Show());
            game.Run("call MapScreen.OnLogoutClick", "wait");
            Assert.Contains("map/email: Button", game.LogIn("player@example.com"));
        }

        [Fact]
        public void ALevelReachedShowsLevelUpAndSendsTheSeenLevel()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap();
            // 100 experience added on the server reaches level 2. After logging in again, the
            // level-up popup shows and the seen level is sent back as 2.
            GameServer.MapEndpoints.AddExperience(game.State, Player(game), 100);
            game.Run("call MapScreen.OnLogoutClick", "wait");
            var screen = game.LogIn("player@example.com");
            Assert.Contains("LevelUpPopup", screen);
            Assert.Contains("levelValue: \"2\"", screen);
            Assert.Equal(2, Player(game).Map.SeenLevelId);
        }

        [Fact]
        public void LogoutClearsTheStoredDataAndReturnsToWelcome()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap();
            // Logout first shows the loading screen with the stored token already cleared. One
            // more wait then reaches the welcome screen.
            game.Run("call MapScreen.OnLogoutClick");
            Assert.Contains("screen: LoadingScreen", game.Show());
            Assert.Equal("", PlayerPrefsHelper.GetToken());
            game.Run("wait");
            Assert.Contains("screen: WelcomeScreen", game.Show());
        }
    }
}
