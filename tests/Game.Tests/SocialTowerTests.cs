/*
 * Covers the social towers on the map: connecting each network, follower-based levels, Facebook
 * page selection, sharing and refusals. OnMap prepares a registered player whose shop has a
 * category entry and has redeemed the daily bonus. Connect opens a tower by its list index and
 * confirms it. Results are checked on the server-side map, follower counts, posts and short links
 * in game.State.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class SocialTowerTests
    {
        static GameServer.User Player(Game game) => game.State.FindUserByLogin("player@example.com");

        /// <summary>On the map with the towers in list order: facebook, twitter, vk, instagram, linkedin, ok, youtube.</summary>
        static Game OnMap()
        {
            var game = new Game();
            game.RegisteredPlayerOnMap();
            lock (game.State.Gate)
            {
                // The category entry is written under State.Gate before the client goes on, so the
                // shop holds it from the first step.
                game.State.Shops.First(s => s.UserId == Player(game).Id).Categories["1"] = new System.Collections.Generic.Dictionary<string, string> { ["11"] = "1.3" };
            }
            // Redeeming the daily bonus during setup means every test starts past it.
            game.Run("call DailyBonusPopup.OnRedeemClick", "wait");
            return game;
        }

        /// <summary>
        /// The returned string joins the output of Run with the screen text, so callers may assert
        /// on either part.
        /// </summary>
        static string Connect(Game game, int tower) => game.Run("call SocialBuilding[" + tower + "].OnBuildingClick", "wait", "wait 0.5",
            "call SocialMediaBuldingPopup.OnYesClick", "wait", "wait", "wait", "wait 0.5") + game.Show();

        [Fact]
        public void AConnectedFacebookTowerIsBuiltAndGrowsToTheLevelItsFollowersReach()
        {
            using var game = OnMap();
            // Connecting tower 0 builds building 1 at level 1.
            Assert.Contains("connectedText: \"title_social_meda_connected\"", Connect(game, 0));
            Assert.Equal(1, Player(game).Map.Buildings[1].Level);

            // Reopening the tower reads 120 followers, which raises the building to level 2 and
            // brings a level-up toast.
            game.Run("call SocialMediaBuldingPopup.OnClosePopup", "wait 0.5", "call SocialBuilding[0].OnBuildingClick", "wait", "wait 0.5");
            var screen = game.Show();
            Assert.Contains("socialNetworkTitle: \"FACEBOOK\"", screen);
            Assert.Contains("followerCountTxt: \"120\"", screen);
            Assert.Contains("toast warning: sm_name_level_up_message", screen);
            Assert.Equal(2, Player(game).Map.Buildings[1].Level);
        }

        [Fact]
        public void TheParkConnectsAPageShowsItsFollowersAndOpensItsMarketingWithoutAskingAgain()
        {
            using var game = OnMap();
            // The park connects a chosen Facebook page. Building 107 reaches level 1, and the
            // reopened popup shows the page's 310 followers.
            game.Run("call CityBuilding[1].OnBuildingClick", "wait", "wait 0.5", "call SocialMediaBuldingPopup.OnYesClick", "wait", "wait",
                "call FacebookChoosePagePopup.OnChoosePageClick", "wait", "wait", "call SocialMediaBuldingPopup.OnClosePopup", "wait 0.5",
                "call CityBuilding[1].OnBuildingClick", "wait", "wait 0.5");
            Assert.Contains("followerCountTxt: \"310\"", game.Show());
            Assert.Equal(1, Player(game).Map.Buildings[107].Level);
            // The marketing actions open at once as a child of the tower popup, with no second
            // confirmation.
            game.Run("call SocialMediaBuldingPopup.OnMarketingActionsClick", "wait");
            Assert.Contains("popups: SocialMediaBuldingPopup(Clone) > MarketingActionsPopup(Clone)", game.Show());
        }

        [Fact]
        public void TwitterAndVkConnectThroughTheirSignInPages()
        {
            using var game = OnMap();
            // Twitter at index 1 builds building 3, and VKontakte at index 2 builds building 4
            // with 40 followers.
            Assert.Contains("socialNetworkTitle: \"TWITTER\"", Connect(game, 1));
            game.Run("call SocialMediaBuldingPopup.OnClosePopup", "wait 0.5");
            Assert.Contains("socialNetworkTitle: \"VKONTAKTE\"", Connect(game, 2));
            Assert.Equal(1, Player(game).Map.Buildings[3].Level);
            Assert.Equal(1, Player(game).Map.Buildings[4].Level);
            Assert.Equal(40, Player(game).Social.Followers[4]);
        }

        [Fact]
        public void AnAppNetworkWhoseAppIsNotInstalledToastsAndIsNotBuilt()
        {
            using var game = OnMap();
            // Index 3 only toasts that the app must be installed, and building 5 is never added.
            Assert.Contains("toast info: social_building_popup_install_app_build", Connect(game, 3));
            Assert.False(Player(game).Map.Buildings.ContainsKey(5));
        }

        [Fact]
        public void AProductSharedToFacebookReachesTheFeedAndASecondShareWithinTheCooldownIsRefused()
        {
            using var game = OnMap();
            Connect(game, 0);
            game.Run("call SocialMediaBuldingPopup.OnMarketingActionsClick", "wait", "call MarketingProductItem[0].OnItemClick", "wait",
                "call MarketingStuffItem[0].OnShareClick", "call FacebookSharePopup.OnPostClick", "wait", "wait");
            var post = Assert.Single(game.State.SocialPosts);
            Assert.Equal("100000000000001", post.Target);
            // The post text carries a short link. The part after "/s/" is its key in ShortLinks,
            // and it must resolve to product 1101 with utm_source=1.
            Assert.EndsWith("/products/1101?utm_source=1", game.State.ShortLinks[post.Text.Split("/s/")[1]]);

            // A second item shared inside the cooldown gives a warning that carries "3", and still
            // only one post exists.
            game.Run("call MarketingStuffItem[1].OnShareClick", "call FacebookSharePopup.OnPostClick", "wait", "wait");
            Assert.Contains("toast warning: popup_cooldown_sm_1_part 3", game.Show());
            Assert.Single(game.State.SocialPosts);
        }

        [Fact]
        public void TheStoreSharedToTwitterReachesItsStatuses()
        {
            using var game = OnMap();
            Connect(game, 1);
            game.Run("call SocialMediaBuldingPopup.OnMarketingActionsClick", "wait", "call MarketingActionsPopup.OnShareWebSiteClick", "wait", "wait");
            var post = Assert.Single(game.State.SocialPosts);
            Assert.Equal("twitter", post.Network);
            // A store share resolves to the store address tagged utm_source=3.
            Assert.Equal("http://mystore.example.com/?utm_source=3", game.State.ShortLinks[post.Text.Split("/s/")[1]]);
        }

        [Fact]
        public void YouTubeIsNotOpenedYet()
        {
            using var game = OnMap();
            // Index 6 shows a coming-soon toast and opens no tower popup.
            game.Run("call SocialBuilding[6].OnBuildingClick", "wait");
            var screen = game.Show();
            Assert.Contains("toast info: functionality_coming_soon_message", screen);
            Assert.DoesNotContain("SocialMediaBuldingPopup", screen);
        }
    }
}
