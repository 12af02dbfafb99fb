/*
 * Drives a registered player through the trophy room, missions, the first-play tutorial, the
 * profile and tutorial skipping. Each test asserts on the screen text that Show returns and on the
 * user record held in game.State. Most tests start from OnMapWithBuildings, which places the
 * listed buildings on the player's map during setup so their click targets exist. Player then
 * reads the record back after each step, so the assertions check what the client actually saved.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class ProgressTests
    {
        /// <summary>
        /// The player is looked up on every call rather than held in a variable. Balances captured
        /// before an action, as in the missions test, are therefore compared with a new read taken
        /// afterwards.
        /// </summary>
        static GameServer.User Player(Game game) => game.State.FindUserByLogin("player@example.com");

        /// <summary>The registered player on the map with these buildings built (ids as the game world names them).</summary>
        static Game OnMapWithBuildings(params int[] buildingIds)
        {
            var game = new Game();
            // Each building gets its own cell, point_1, point_2 and so on, in argument order. For
            // example, OnMapWithBuildings(105, 110) puts 105 on point_1 and 110 on point_2. A
            // repeated id overwrites its dictionary entry but still uses up a cell number.
            int point = 1;
            // The buildings are written through the setup callback, which RegisteredPlayerOnMap
            // hands the user and shop to.
            game.RegisteredPlayerOnMap(setup: (user, shop) =>
            {
                foreach (int id in buildingIds)
                {
                    user.Map.Buildings[id] = new GameServer.MapBuilding { Level = 1, CellId = "point_" + point++ };
                }
            });
            return game;
        }

        [Fact]
        public void TrophyRoomShowsTheEarnedAchievementItsDetailAndSharesIt()
        {
            using var game = OnMapWithBuildings(109);
            // Clicks by the TROPHY_ROOM name, with only building 109 placed on the map.
            game.Run("call Environment.FakeClickOnBuilding TROPHY_ROOM", "wait", "wait 0.5");
            var screen = game.Show();
            Assert.Contains("popups: TrophyRoomPopup", screen);
            game.Run("call AchivementItem[0].OnItemClick", "wait 0.5");
            screen = game.Show();
            Assert.Contains("AchivementDetailPopup", screen);
            game.Run("call AchivementDetailPopup.OnShareClick", "wait 0.5");
            // NativeShare.Shared collects the shared texts, and the test only requires that one of
            // them carries the achievement phrase.
            Assert.Contains(NativeShare.Shared, s => s.Contains("New Achivement"));
        }

        [Fact]
        public void MissionsShowTheFirstOpenMissionsStepsAndAcceptStartsIt()
        {
            using var game = OnMapWithBuildings(105);
            // Balances are captured before missions open, so the reward below is checked as a
            // difference from whatever the player started with.
            var (money, xp) = (Player(game).SmBalance, Player(game).XpBalance);
            game.Run("call MapScreen.OnMissionsClick", "wait", "wait 0.5");
            var screen = game.Show();
            Assert.Contains("popups: MissionsPopup", screen);
            game.Run("call MissionsPopup.OnAcceptClick", "wait", "wait 0.5");
            screen = game.Show();
            Assert.Contains("mission_started_message", screen);
            Assert.Contains(1, Player(game).Progress.StartedMissions);

            // Closing, reopening and closing again gives the client a second chance to credit the
            // same step. The balances below must still show a single increase.
            game.Run("call MissionsPopup.OnCloseClick", "wait", "call MapScreen.OnMissionsClick", "wait", "call MissionsPopup.OnCloseClick", "wait");
            // The expected text appends ".00" to money + 5, so it assumes a whole-number balance:
            // a starting 100 must show as "105.00".
            Assert.Contains("jalviDorMoneyWidget/currencyAmount: \"" + (money + 5) + ".00\"", game.Show());
            Assert.Equal((money + 5, xp + 10), (Player(game).SmBalance, Player(game).XpBalance)); // the first step's reward, once
        }

        [Fact]
        public void MissionsWithEveryWinAlreadySeenLeaveNoLoaderUp()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap(setup: (user, shop) =>
            {
                user.Map.Buildings[105] = new GameServer.MapBuilding { Level = 1, CellId = "point_1" };
                (user.XpBalance, user.LevelId) = (100, 2);
                // Setup puts the player at 100 xp on level 2, adds a tracked action and marks step
                // wins "1/1" to "1/3" as already seen. Opening missions must then leave neither
                // the popup nor a loader on screen.
                user.Map.TrackedActions.Add("101/game_internal_visit");
                user.Progress.SeenStepWins.UnionWith(new[] { "1/1", "1/2", "1/3" });
            });
            game.Run("call MapScreen.OnMissionsClick", "wait", "wait 0.5");
            var screen = game.Show();
            Assert.DoesNotContain("MissionsPopup", screen);
            Assert.DoesNotContain("loader: shown", screen);
        }

        [Fact]
        public void FirstPlayTutorialRunsAfterTheDailyBonusAndASeenStepIsNotShownAgain()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap();
            // In this flow the tutorial welcome appears only once the daily bonus has been
            // redeemed.
            game.Run("call DailyBonusPopup.OnRedeemClick", "wait", "wait 0.5");
            var screen = game.Show();
            Assert.Contains("staticKellyText: \"start_game_tutorial_welcome\"", screen);
            game.Run("call TutorialController.OnTapZonePressed", "wait", "wait 1");
            // A single tap saves exactly one step key and nothing more.
            Assert.Equal(new[] { "start_playing_1" }, Player(game).Progress.Tutorials);

            game.Run("call MapScreen.OnLogoutClick", "wait");
            // A fresh login must respect the saved step: the first welcome is absent and the
            // second one shows in its place.
            game.Run("call WelcomeScreen.OnLoginClick", "set LoginFormScreen.emailInputField player@example.com",
                "set LoginFormScreen.passwordInputField secret1", "call LoginFormScreen.OnLoginClick", "wait", "wait", "wait 1");
            screen = game.Show();
            Assert.DoesNotContain("start_game_tutorial_welcome", screen);
            Assert.Contains("staticKellyText: \"start_game_2_tutorial_welcome\"", screen);
        }

        [Fact]
        public void ProfileNameCountryAndAvatarAreSavedAndComeBackOnTheNextOpening()
        {
            using var game = OnMapWithBuildings(110);
            // Dropdown index 1 is expected to save as country id 3 and to show as Brazil later.
            // The girl avatar saves as type id 2.
            game.Run("call Environment.FakeClickOnBuilding YOUR_PROFILE", "wait",
                "set UserProfilePopup.nameInputField Ann", "call UserProfilePopup.OnNameEndEdit",
                "set UserProfilePopup.countriesDropdown 1", "call UserProfilePopup.OnDropDownValueChanged", "wait",
                "call UserProfilePopup.ShowUserAvatarPopup", "call UserAvatarPopup.SetGirlAvatar", "wait");
            var progress = Player(game).Progress;
            Assert.Equal(("Ann", 3, 2), (progress.FirstName, progress.CountryId, progress.AvatarTypeId));

            // The custom avatar is chosen after the forced Facebook login. It switches the type to
            // 3, and its image must be stored in Uploads under AvatarContentId.
            game.Run("call FacebookController.LoginWithPublishPermissionsForce", "wait",
                "call UserAvatarPopup.SetCustomAvatar", "wait", "wait");
            Assert.Equal(3, progress.AvatarTypeId);
            Assert.True(progress.Uploads.ContainsKey(progress.AvatarContentId));

            // Closing both popups and reopening the profile reloads it from the saved progress.
            // The avatar image must appear in the log exactly once across the whole test.
            game.Run("call UserAvatarPopup.OnCloseButtonClick", "call UserProfilePopup.OnCloseButtonClick", "wait 0.5",
                "call Environment.FakeClickOnBuilding YOUR_PROFILE", "wait");
            var screen = game.Show();
            Assert.Contains("nameInputField: InputField \"Ann\"", screen);
            Assert.Contains("countryText: \"Brazil\"", screen);
            Assert.Equal(1, game.State.Log.Count("/content/" + progress.AvatarContentId + ".png"));
        }
    

        [Fact]
        public void SkippingAllTutorialsSavesEveryStepOfTheScenarioShown()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap();
            // Answering yes in the registration tutorial skips the remaining steps, and every step
            // key of the shown scenario is saved. OrderBy makes the check independent of the order
            // the keys were saved in.
            game.Run("call DailyBonusPopup.OnRedeemClick", "wait", "wait 0.5", "call RegistrationTutorial.OnYesButton", "wait");
            Assert.Equal(new[] { "start_playing_1", "start_playing_2", "start_playing_4", "start_playing_6", "start_playing_7" },
                Player(game).Progress.Tutorials.OrderBy(key => key));
        }
    }
}
