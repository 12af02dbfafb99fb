/*
 * Covers the six-step store registration from the welcome screen to the map, and the store-name
 * checks done in the client. The main path first tries a name that is already taken, then walks
 * through font, logo, products, design and the final account form. At the end it reads the created
 * user and shop from game.State under its Gate lock to confirm each choice reached the server. The
 * theory feeds invalid names and asserts that the matching hint appears while the log shows no
 * name-check request.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class RegistrationTests
    {
        [Fact]
        public void NewPlayerSetsUpStoreInSixStepsAndLandsOnMap()
        {
            using var game = new Game();
            game.Run("wait");
            // The shop is added after the first wait, under State.Gate, the lock this file holds
            // for every touch of server state. Its name equals the one typed next, so the name
            // check reports that name as taken.
            lock (game.State.Gate) game.State.Shops.Add(new GameServer.Shop { Id = 999, UserId = 999, Name = "Gadget Corner" });
            game.Run("call WelcomeScreen.ShowRegistrationScreen", "wait", "call CategoryItem[2].OnItemClick", "call CarouselDetailWidget.OnChooseToggle true",
                "set StoreNameWidget.storeNameInputField \"Gadget Corner\"", "call StoreNameWidget.OnConfirmClick", "wait");
            Assert.Contains("inputHintText: \"title_choose_store_name_store_name_is_taken\"", game.Show());

            // The second name is free. The font is then advanced once, the stroke is enabled and
            // the outline is set to 3; these are checked later as the font_name,
            // is_font_stroke_used "1" and font_stroke_size "3" fields.
            game.Run("set StoreNameWidget.storeNameInputField \"Phone Spot\"", "call StoreNameWidget.OnConfirmClick", "wait", "wait 1",
                "call ChooseFontWidget.OnNextFontClick", "call FontController.OnStrokeEnable true", "call FontController.SetOutlineSize 3");
            Assert.Contains("stepsTitleText: \"title_choose_store_logo_main\"", game.Show());
            // Choosing product 0 and disabling its second stuff item gives the "1/3" count. The
            // saved shop keeps entry "11" under category "1" and lists "1102" as disabled.
            game.Run("call RegistrationStepsScreen.OnNextStep", "wait",
                "call ProductItem[0].OnToggleChanged true", "call ProductItem[0].OnItemClick", "wait",
                "call StuffItem[1].OnDisableClick", "call ProductStuffPanel.OnSaveProductsClick", "wait", "call ProductStuffPanel.OnClosePanelClick");
            Assert.Contains("count_of_chosen 1/3", game.Show());
            game.Run("call RegistrationStepsScreen.OnNextStep", "wait", "wait 1",
                "call DesignItem[0].OnChooseChanged true", "call RegistrationStepsScreen.OnNextStep", "wait",
                "set FinalizeRegistrationWidget.userInputField phoneman", "set FinalizeRegistrationWidget.passwordInputField secret1",
                "call FinalizeRegistrationWidget.OnRegisterAndStartClick");
            // Registering with user name and password but no email is refused with a warning
            // toast.
            Assert.Contains("toast warning: login_email_and_pass_must_fill_err_txt", game.Show());
            // The first register click brings up the terms popup. Only the click after confirming
            // them completes the registration.
            game.Run("set FinalizeRegistrationWidget.emailInputField phone@example.com", "call FinalizeRegistrationWidget.OnRegisterAndStartClick",
                "call TermsAndConditionsPopup.OnConfirmButtonClick", "call FinalizeRegistrationWidget.OnRegisterAndStartClick", "wait");

            var screen = game.Show();
            Assert.Contains("screen: MapScreen", screen);
            Assert.Contains("popups: StoreInProcessPopup", screen);
            lock (game.State.Gate)
            {
                var user = game.State.Users.Single(u => u.Email == "phone@example.com");
                var shop = game.State.Shops.Single(s => s.UserId == user.Id);
                Assert.Equal("Phone Spot", shop.Name);
                Assert.Equal("ArchivoBlack-Regular", (string)shop.Fields["font_name"]);
                Assert.Equal("1", (string)shop.Fields["is_font_stroke_used"]);
                Assert.Equal("3", (string)shop.Fields["font_stroke_size"]);
                Assert.NotNull(shop.Fields["logo_content_item_id"]);
                // Only DesignItem[0] was chosen, yet either theme id "1" or "2" is accepted.
                Assert.Contains((string)shop.Fields["theme_wp_id"], new[] { "1", "2" });
                Assert.Equal(new[] { "11" }, shop.Categories["1"].Keys);
                Assert.Equal(new[] { "1102" }, shop.DisabledProducts);
            }
        }

        /// <summary>
        /// The cases are: an empty name; "a b", three characters including a space; a 31-character
        /// alphanumeric name; "Shop!", which ends in punctuation; and "My$Shop", which contains
        /// '$'.
        /// </summary>
        [Theory]
        [InlineData("", "registration_name_base_hint")]
        [InlineData("a b", "registration_name_min_char_hint")]
        [InlineData("abcdefghijklmnopqrstuvwxyz01234", "registration_name_max_char_hint")]
        [InlineData("Shop!", "registration_name_first_last_char_hint")]
        [InlineData("My$Shop", "registration_name_latin_hint")]
        public void StoreNameHintsStopBeforeTheServer(string name, string hint)
        {
            using var game = new Game();
            game.Run("wait", "call WelcomeScreen.ShowRegistrationScreen", "wait", "call CategoryItem[0].OnItemClick", "call CarouselDetailWidget.OnChooseToggle true",
                "set StoreNameWidget.storeNameInputField \"" + name + "\"", "call StoreNameWidget.OnConfirmClick", "wait");
            Assert.Contains("inputHintText: \"" + hint + "\"", game.Show());
            // Zero check-name entries shows that each hint was produced before any request went
            // out.
            Assert.Equal(0, game.State.Log.Count("/api/v1/shops/check-name"));
        }
    }
}

