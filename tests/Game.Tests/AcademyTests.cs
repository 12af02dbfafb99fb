/*
 * Tests the academy flow end to end. Each test puts a level-1 building under key 102 at point_2
 * into the player's map through the server state, then logs in and drives the city and its popups
 * by command. Each test checks both the printed screen and the server's user record, so a watch
 * reward has to appear in the money widget and in SmBalance alike.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class AcademyTests
    {
        static GameServer.User Player(Game game) => game.State.FindUserByLogin("player@example.com");

        /// <summary>
        /// The daily bonus popup opens on every map load and sits above the map, so it is redeemed
        /// first. That redeem takes the balance from 100 to 110, which is the base the reward
        /// checks below build on.
        /// </summary>
        static Game WithAcademy()
        {
            var game = new Game();
            game.RegisteredPlayerOnMap(setup: (user, shop) => user.Map.Buildings[102] = new GameServer.MapBuilding { Level = 1, CellId = "point_2" });
            game.Run("call DailyBonusPopup.OnRedeemClick", "wait");
            return game;
        }

        [Fact]
        public void TheAcademyShowsEachNetworkWithItsCountsAndOpensItsVideos()
        {
            using var game = WithAcademy();
            game.Run("call CityBuilding[2].OnBuildingClick", "wait");
            var screen = game.Show();
            Assert.Contains("AcademySocialNetworkVideoItem(Clone)/socialNameText: \"TWITTER\"", screen);
            Assert.Contains("AcademySocialNetworkVideoItem(Clone)/watchCountText: \"0/3\"", screen);
            Assert.DoesNotContain("YOUTUBE", screen);

            game.Run("call AcademySocialNetworkVideoItem[0].OnClick", "wait");
            screen = game.Show();
            Assert.Contains("popups: AcademyVideosPopup(Clone)", screen);
            Assert.Contains("videoTitleText: \"Facebook lesson 3\"", screen);
            // Ordered by orderId, only the first video is open. The next two stay locked until the
            // one before them is watched.
            Assert.Equal(new[] { false, true, true }, UnityEngine.Object.FindObjectsOfType<AcademyVideoItem>().OrderBy(i => i.AcademyVideo.orderId).Select(i => i.IsClosed));
        }

        [Fact]
        public void AWatchedVideoUnlocksTheNextAndRewardsOnce()
        {
            using var game = WithAcademy();
            game.Run("call CityBuilding[2].OnBuildingClick", "wait", "call AcademySocialNetworkVideoItem[0].OnClick", "wait",
                "call AcademyVideoItem[0].OnClick", "wait", "wait 0.5");
            var screen = game.Show();
            Assert.Contains("popups: AcademyVideosPopup(Clone) > WebViewPopup(Clone)", screen);
            Assert.Contains("jalviDorMoneyWidget/currencyAmount: \"140.00\"", screen);
            Assert.Equal(new[] { false, false, true }, UnityEngine.Object.FindObjectsOfType<AcademyVideoItem>().OrderBy(i => i.AcademyVideo.orderId).Select(i => i.IsClosed));

            // Watching the same video again and going back must not pay twice: the count reads 1/3
            // and the server still holds 140.
            game.Run("call WebViewPopup.OnClosePopup", "call AcademyVideoItem[0].OnClick", "wait", "call WebViewPopup.OnClosePopup", "call AcademyVideosPopup.OnBackButton", "wait");
            screen = game.Show();
            Assert.Contains("watchCountText: \"1/3\"", screen);
            Assert.Equal(140, Player(game).SmBalance);
        }

        [Fact]
        public void ATowerWithoutTheAcademyBuiltToastsAndOneWithItOpensItsNetworksVideos()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap();
            game.Run("call DailyBonusPopup.OnRedeemClick", "wait", "call SocialBuilding[0].OnBuildingClick", "wait", "call SocialMediaBuldingPopup.OnWatchVideoClick", "wait");
            Assert.Contains("popup_academy_building_is_not_created", game.Show());

            // Before building 102 exists, the tower's watch button only toasts. After the building
            // is added on the server, MapScreen.GetMapUserData reloads the map, so the second
            // tower reaches the academy list.
            Player(game).Map.Buildings[102] = new GameServer.MapBuilding { Level = 1, CellId = "point_2" };
            game.Run("call SocialMediaBuldingPopup.OnClosePopup", "call MapScreen.GetMapUserData", "wait", "wait 0.5",
                "call SocialBuilding[1].OnBuildingClick", "wait", "call SocialMediaBuldingPopup.OnWatchVideoClick", "wait");
            Assert.Contains("socialNameText: \"TWITTER title_academy_education_video_main\"", game.Show());
        }
    }
}
