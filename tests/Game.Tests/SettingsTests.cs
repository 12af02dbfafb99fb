/*
 * Exercises the settings popup: sound, language, email, password, Facebook linking, terms and
 * logout. Account reads the server-side user, OpenSettings opens the popup, and PutCount counts
 * user-update requests so a test can prove that a refused input never reached the server. Restarts
 * are simulated by reloading Player.FirstScene. A fresh persistentDataPath stands for a new
 * device, so the assertions made after a restart show which settings were kept locally and which
 * came from the account.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests
    {
        static GameServer.User Account(Game game) => game.State.FindUserByLogin("player@example.com");

        /// <summary>
        /// Only log entries equal to "PUT /api/v1/users/me" are counted. A count taken before some
        /// steps and again after them proves those steps sent no such update.
        /// </summary>
        static int PutCount(Game game) => game.State.Log.Entries().Count(e => e == "PUT /api/v1/users/me");

        static void OpenSettings(Game game) => game.Run("call MapScreen.OnSettingsClick", "wait");

        [Fact]
        public void SoundSwitchedOffSilencesTheClicksAndStaysOffAfterARestart()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap();
            OpenSettings(game);
            game.Run("wait 0.1");
            game.Show();
            // Invokes the first Button in the popup through Unity itself, not through a script
            // call, so that a real click sound is produced for Show to report.
            UnityEngine.Object.FindObjectOfType<CityMapSettingsPopup>().GetComponentInChildren<Button>().onClick.Invoke();
            Assert.Contains("sound Click button in window or choose something in menus", game.Show());

            // Toggle index 1 together with SoundValueChanged turns the sound off, so closing the
            // popup must no longer play the close sound.
            game.Run("call CustomToggleButton[1].OnClick", "call CityMapSettingsPopup.SoundValueChanged", "call CityMapSettingsPopup.OnClosePopup");
            Assert.DoesNotContain("sound Close window", game.Show());

            // The scene reload stands for a restart. Sound stays off, and music staying on shows
            // that only the sound setting was changed.
            Player.FirstScene.Load();
            game.Run("wait", "wait");
            OpenSettings(game);
            Assert.DoesNotContain("sound ", game.Show());
            Assert.False(AudioManager.Instance.SoundSetting.IsSoundEnable);
            Assert.True(AudioManager.Instance.SoundSetting.IsMusicEnable);
        }

        [Fact]
        public void ChosenLanguageIsSentAndFollowsThePlayerToANewDevice()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap();
            OpenSettings(game);
            // Choosing LanguageItem[1] and confirming switches the client to German and stores
            // LanguageId 2 on the account. The reopened popup's Facebook label must already read
            // in German.
            game.Run("call CityMapSettingsPopup.OnLanguageClick", "wait", "call LanguageItem[1].OnItemClick",
                "call ConfirmLanguageChangePopup.OnYesClick", "wait");
            Assert.Equal("German", I2.Loc.LocalizationManager.CurrentLanguage);
            Assert.Equal(2, Account(game).Map.LanguageId);
            OpenSettings(game);
            Assert.Contains("facebookConnectedText: \"Nicht verbunden\"", game.Show());

            // Pointing persistentDataPath at a new, uniquely named temp folder leaves no local
            // saved data. After the reload and login, German can therefore only come from the
            // account.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Player.FirstScene.Load();
            game.LogIn("player@example.com");
            Assert.Equal("German", I2.Loc.LocalizationManager.CurrentLanguage);
            OpenSettings(game);
            Assert.Contains("currentLanguageText: \"GERMAN\"", game.Show());
        }

        [Fact]
        public void ChangedEmailIsTheNextLogin()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap();
            OpenSettings(game);
            game.Run("call CityMapSettingsPopup.OnChangeEmailClick", "set ChangeEmailPopup.newEmailInput new@example.com",
                "set ChangeEmailPopup.enterPasswordInput secret1", "call ChangeEmailPopup.OnSaveClick", "wait");
            Assert.DoesNotContain("ChangeEmailPopup", game.Show());
            game.Run("call MapScreen.OnLogoutClick", "wait");
            // LogIn returns the screen text, so reaching the map proves that the new email works
            // as a login.
            Assert.Contains("screen: MapScreen", game.LogIn("new@example.com"));
        }

        [Fact]
        public void ChangedPasswordIsTheNextLoginAndAWrongOldOneIsRefused()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap();
            OpenSettings(game);
            // With a wrong old password the server refuses the change: an error toast appears and
            // the stored password is unchanged.
            game.Run("call CityMapSettingsPopup.OnChangePasswordClick", "set ChangePasswordPopup.oldPasswordInput wrong1",
                "set ChangePasswordPopup.newPasswordInput secret2", "set ChangePasswordPopup.confirmPasswordInput secret2",
                "call ChangePasswordPopup.OnSaveClick", "wait");
            Assert.Contains("toast error: popup_settings_change_password_old_incorrect", game.Show());
            Assert.Equal("secret1", Account(game).Password);

            // The popup is still open, so only the old-password field needs correcting before
            // saving again.
            game.Run("set ChangePasswordPopup.oldPasswordInput secret1", "call ChangePasswordPopup.OnSaveClick", "wait",
                "call MapScreen.OnLogoutClick", "wait");
            Assert.Contains("screen: MapScreen", game.LogIn("player@example.com", "secret2"));
        }

        [Fact]
        public void BadInputIsRefusedBeforeAnyRequestAndAWrongPasswordKeepsTheEmail()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap();
            OpenSettings(game);
            int puts = PutCount(game);
            // A two-letter new password is refused as incorrect without being sent.
            game.Run("call CityMapSettingsPopup.OnChangePasswordClick", "set ChangePasswordPopup.newPasswordInput ab",
                "call ChangePasswordPopup.OnSaveClick");
            Assert.Contains("toast error: popup_settings_change_password_new_incorrect", game.Show());
            // Matching length but differing confirmation gives the not-match error.
            game.Run("set ChangePasswordPopup.newPasswordInput secret2", "set ChangePasswordPopup.confirmPasswordInput secret3",
                "call ChangePasswordPopup.OnSaveClick", "call ChangePasswordPopup.OnCloseClick");
            Assert.Contains("toast error: popup_settings_change_password_new_not_match", game.Show());

            game.Run("call CityMapSettingsPopup.OnChangeEmailClick", "set ChangeEmailPopup.newEmailInput new@example.com",
                "set ChangeEmailPopup.enterPasswordInput ab", "call ChangeEmailPopup.OnSaveClick");
            // The email popup reports a bad password with the password key, but as a warning
            // rather than an error.
            Assert.Contains("toast warning: popup_settings_change_password_new_incorrect", game.Show());
            // An address without '@' fails the format check.
            game.Run("set ChangeEmailPopup.newEmailInput new.example.com", "set ChangeEmailPopup.enterPasswordInput secret1",
                "call ChangeEmailPopup.OnSaveClick");
            Assert.Contains("toast error: login_email_format_incorrect_err_txt", game.Show());
            // Four refusals have happened at this point, and the unchanged count shows none of
            // them sent an update.
            Assert.Equal(puts, PutCount(game));

            // A valid address with a wrong password does reach the server. The popup stays open
            // with the server's message, and no account exists under the new email.
            game.Run("set ChangeEmailPopup.newEmailInput new@example.com", "set ChangeEmailPopup.enterPasswordInput wrong1",
                "call ChangeEmailPopup.OnSaveClick", "wait");
            var screen = game.Show();
            Assert.Contains("popups: CityMapSettingsPopup(Clone) > ChangeEmailPopup", screen);
            Assert.Contains("The old password is wrong", screen);
            Assert.Null(game.State.FindUserByLogin("new@example.com"));
        }

        [Fact]
        public void FacebookIsLinkedThenUnlinked()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap();
            OpenSettings(game);
            // The same click both links and, once linked, unlinks. The linked id is stored in
            // SocialIds under "facebook".
            game.Run("call CityMapSettingsSocialPanel.OnFacebookConnectedClick", "wait", "wait");
            Assert.Contains("facebookConnectedText: \"Connected\"", game.Show());
            Assert.Equal("100000000000001", Account(game).SocialIds["facebook"]);

            // Closing and reopening shows the linked state is read back, not only kept by the open
            // popup.
            game.Run("call CityMapSettingsPopup.OnClosePopup");
            OpenSettings(game);
            Assert.Contains("facebookConnectedText: \"Connected\"", game.Show());
            game.Run("call CityMapSettingsSocialPanel.OnFacebookConnectedClick", "wait");
            Assert.Contains("facebookConnectedText: \"Not connected\"", game.Show());
            Assert.False(Account(game).SocialIds.ContainsKey("facebook"));
        }

        [Fact]
        public void TermsOpenReadOnly()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap();
            OpenSettings(game);
            game.Run("call CityMapSettingsPopup.OnTermsOfServiceClick", "wait");
            Assert.Contains("popups: CityMapSettingsPopup(Clone) > TermsAndConditionsPopup", game.Show());
            string html = null;
            // html is set only inside the callback, and the following wait gives that callback the
            // chance to run before the assertion reads it.
            UnityEngine.Object.FindObjectOfType<UniWebView>().GetHTMLContent(h => html = h);
            game.Run("wait 0.1");
            Assert.Contains("These are stand-in terms and conditions", html);
        }

        [Fact]
        public void LogoutFromTheSettingsReturnsToTheWelcomeScreen()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap();
            OpenSettings(game);
            // Logout needs both the settings button and the confirmation in the logout popup.
            game.Run("call CityMapSettingsPopup.OnLogoutClick", "call CityMapSettingsLogoutPopup.OnLogoutClick", "wait");
            Assert.Contains("screen: WelcomeScreen", game.Show());
        }
    }
}
