/*
 * UI tests that script the client through the Game harness and check both the screen text and the
 * server's records for the store building popup. Commands such as "call", "set" and "wait" drive
 * the client, Show returns the visible screen as text, and game.State holds the server side. Each
 * test starts from OpenStore, which registers a player whose level 1 store has one collection and
 * then taps the store. Player and Shop read the server records again on each call, so assertions
 * made after a UI step see what the server stored.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class StoreBuildingTests
    {
        static GameServer.User Player(Game game) => game.State.FindUserByLogin("player@example.com");
        /// <summary>
        /// Single throws unless the player owns exactly one shop. The extra shop added in the
        /// rename test belongs to user 99, so this lookup still finds only the player's own shop.
        /// </summary>
        static GameServer.Shop Shop(Game game) => game.State.Shops.Single(s => s.UserId == Player(game).Id);

        /// <summary>
        /// A registered player whose store (level 1, with the Phones collection) stands on the map,
        /// as registration leaves it; then the store is tapped.
        /// </summary>
        static string OpenStore(Game game, bool newPlayer = true)
        {
            // With newPlayer false, the player and store set up by an earlier call are reused and
            // only the tap is repeated. The popup therefore loads whatever earlier steps saved,
            // such as categories, balance or name.
            if (newPlayer)
            {
                game.RegisteredPlayerOnMap(setup: (user, shop) =>
                {
                    // Building 101 is the store. Collection "11" maps to the margin string "1.3",
                    // which the popup shows as a 30% margin; "1.25" later shows as 25%.
                    user.Map.Buildings[101] = new GameServer.MapBuilding { Level = 1 };
                    shop.Categories["1"] = new Dictionary<string, string> { ["11"] = "1.3" };
                });
            }
            // The waits come before Show, so the screen captured is the opened popup rather than
            // the map.
            game.Run("call CityBuilding[0].OnBuildingClick", "wait", "wait 1");
            return game.Show();
        }

        [Fact]
        public void TheStorePopupShowsTheStoreAsTheServerHoldsIt()
        {
            using var game = new Game();
            var screen = OpenStore(game);
            Assert.Contains("popups: StoreBuildingPopup", screen);
            Assert.Contains("storeHeader/shopName: \"My Store\"", screen);
            Assert.Contains("storeHeader/categoryName: \"Electronics\"", screen);
            Assert.Contains("storeHeader/domainNameText: \"mystore.example.com\"", screen);
            // "3/3" means all three products of the Phones collection are enabled.
            Assert.Contains("StoreProductItem(Clone)/itemCountTxt: \"3/3", screen);
            Assert.Contains("StoreProductItem(Clone)/marginTxt: \"30% ", screen);
            Assert.Contains(" 1/3 ", screen);
            // Level 1 built, level 2 for sale, levels 3 to 5 (the last one too) locked at their price.
            Assert.Contains("availablePriceText: \"50\"", screen);
            Assert.Contains("priceText: \"1000\"", screen);

            // Tapping the store label makes the client post a visit action for the store's
            // building, which shows up in the server's request log.
            game.Run("call StoreBuildingHeader.OnStoreLabelClick", "wait");
            Assert.Contains("POST /api/v1/world/buildings/MyStore_Ent_App_similary/actions/game_internal_visit", game.State.Log.Entries());
        }

        [Fact]
        public void ACollectionAddedAndOneRemovedComeBackOnTheNextOpening()
        {
            using var game = new Game();
            OpenStore(game);
            // Item 1 is added, and pressing add on item 0, the collection the store already has,
            // removes it. The save therefore leaves only collection "12".
            game.Run("call StoreProductChooseItem[1].OnAddClick", "call StoreProductChooseItem[0].OnAddClick",
                "call StoreProductChooseScrollRect.OnSaveClick", "wait");
            Assert.Equal(new[] { "12" }, Shop(game).Categories["1"].Keys);

            game.Run("call StoreBuildingPopup.OnClosePopup", "wait");
            var screen = OpenStore(game, false);
            Assert.Contains("StoreProductItem(Clone)/titleTxt: \"Audio\"", screen);
            Assert.DoesNotContain("StoreProductItem(Clone)/titleTxt: \"Phones\"", screen);

            // The choose list still offers the removed collection, and opening it lists its
            // products.
            game.Run("call StoreProductChooseItem[0].OnItemClick", "wait", "wait 0.5");
            screen = game.Show();
            Assert.Contains("popups: StoreBuildingPopup(Clone) > StoreBuildingStuffChooseListPopup", screen);
            Assert.Contains("StoreChooseStuffItem(Clone)/descritpionText: \"Basic smartphone\"", screen);
        }

        [Fact]
        public void WithEveryCollectionRemovedTheNextOneAddedIsSavedInTheStoresCategory()
        {
            using var game = new Game();
            OpenStore(game);
            // The store's only collection is removed and saved, so the category starts the second
            // opening empty.
            game.Run("call StoreProductChooseItem[0].OnAddClick", "call StoreProductChooseScrollRect.OnSaveClick", "wait",
                     "call StoreBuildingPopup.OnClosePopup", "wait");
            OpenStore(game, false);
            game.Run("call StoreProductChooseItem[1].OnAddClick", "call StoreProductChooseScrollRect.OnSaveClick", "wait");
            // The collection added to the emptied category is stored under the same category key
            // "1".
            Assert.Equal(new[] { "12" }, Shop(game).Categories["1"].Keys);
        }

        [Fact]
        public void TwoProductsDisabledAndTheMarginMovedChangeCountsAndPrices()
        {
            using var game = new Game();
            OpenStore(game);
            game.Run("call StoreProductItem.OnItemClick", "wait", "wait 0.5");
            // At margin 1.3 a product with base price 199.00 shows 199.00 × 1.3 = 258.70.
            Assert.Contains("StoreStuffItem(Clone)/priceText: \"$258.70\"", game.Show());

            game.Run("call StoreStuffItem[0].OnDisableClick", "call StoreStuffItem[2].OnDisableClick",
                "set MarginSliderWidget.marginSilder 50", "call MarginSliderWidget.OnMarginValueChanged 50");
            var screen = game.Show();
            // Disabling products 0 and 2 leaves 1 of the 3 enabled.
            Assert.Contains("itemsCountTxt: \"1/3 ", screen);
            Assert.Contains("StoreStuffItem(Clone)/priceText: \"$248.75\"", screen);

            game.Run("call StoreBuildingStuffListPopup.OnSaveProductsClick", "wait", "wait");
            // The ids are sorted before comparing, so the order in which the server keeps disabled
            // products does not matter.
            Assert.Equal(new[] { "1101", "1103" }, Shop(game).DisabledProducts.OrderBy(p => p));
            Assert.Equal("1.25", Shop(game).Categories["1"]["11"]);
            screen = game.Show();
            Assert.Contains("StoreProductItem(Clone)/itemCountTxt: \"1/3 ", screen);
            Assert.Contains("StoreProductItem(Clone)/marginTxt: \"25% ", screen);
        }

        [Fact]
        public void OnADeviceWritingDecimalsWithACommaPricesShowAndTheMarginIsSavedWithAPoint()
        {
            var culture = CultureInfo.CurrentCulture;
            // Under de-DE, decimals are written with a comma. The popup must show "258,70", while
            // the server must still receive the margin as "1.25" with a point.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using var game = new Game();
                OpenStore(game);
                game.Run("call StoreProductItem.OnItemClick", "wait", "wait 0.5");
                Assert.Contains("StoreStuffItem(Clone)/priceText: \"$258,70\"", game.Show());
                game.Run("set MarginSliderWidget.marginSilder 50", "call MarginSliderWidget.OnMarginValueChanged 50",
                    "call StoreBuildingStuffListPopup.OnSaveProductsClick", "wait", "wait");
                Assert.Equal("1.25", Shop(game).Categories["1"]["11"]);
            }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void AProductsShareLinkIsMadeAndHandedToTheShareSheet()
        {
            using var game = new Game();
            OpenStore(game);
            // Shares recorded by earlier tests are cleared, so Assert.Single sees only the share
            // made here.
            NativeShare.Shared.Clear();
            // Stuff item 1 is the second product, 1102, named "Phone case".
            game.Run("call StoreProductItem.OnItemClick", "wait", "wait 0.5", "call StoreStuffItem[1].OnItemClick", "wait 0.5");
            Assert.Contains("descritpionTxt: \"Phone case\"", game.Show());

            game.Run("call StoreBuildingStuffDetailPopup.OnShareClick", "wait");
            var shared = Assert.Single(NativeShare.Shared);
            Assert.StartsWith("Phone case " + game.Url + "/s/", shared);
            // The shared text is "Phone case <url>", so the third space-separated part is the
            // link. Its last path segment is the short-link key, which the server maps to the
            // product page for 1102.
            Assert.Contains("mystore.example.com/products/1102", game.State.ShortLinks[shared.Split(' ')[2].Split('/').Last()]);
        }

        [Fact]
        public void TheStoreLevelIsUpgradedWithEnoughMoney()
        {
            using var game = new Game();
            OpenStore(game);
            // Level item 1 is level 2, the one offered for sale at 50.
            game.Run("call StoreBuildingLevelItem[1].OnItemClick", "wait 0.5");
            Assert.Contains("popups: StoreBuildingPopup(Clone) > UpgradeBuildingPopup", game.Show());

            game.Run("call UpgradeBuildingPopup.OnConfirmClick", "wait", "wait 0.5");
            var screen = game.Show();
            Assert.Contains("buidling_upgrade_success_txt", screen);
            Assert.DoesNotContain("availablePriceText", screen);
            // The level 2 price of 50 is taken from the balance, leaving 50, and the client's
            // money widget shows the same amount as the server.
            Assert.Contains("jalviDorMoneyWidget/currencyAmount: \"50.00\"", screen);
            Assert.Equal(2, Player(game).Map.Buildings[101].Level);
            Assert.Equal(50, Player(game).SmBalance);
        }

        [Fact]
        public void WithoutEnoughMoneyTheUpgradeOpensTheMoneyShopAndALockedLevelTellsWhenItUnlocks()
        {
            using var game = new Game();
            OpenStore(game);
            // The balance is lowered below the level 2 price of 50, and the popup is closed and
            // reopened so it reads the new balance.
            Player(game).SmBalance = 20;
            game.Run("call StoreBuildingPopup.OnClosePopup", "wait");
            OpenStore(game, false);
            // Without enough money, confirming opens the money shop and changes neither the level
            // nor the balance.
            game.Run("call StoreBuildingLevelItem[1].OnItemClick", "wait 0.5", "call UpgradeBuildingPopup.OnConfirmClick", "wait");
            Assert.Contains("popups: BuyJalvidorMoneyPopup", game.Show());
            Assert.Equal(1, Player(game).Map.Buildings[101].Level);
            Assert.Equal(20, Player(game).SmBalance);

            OpenStore(game, false);
            game.Run("call StoreBuildingLevelItem[2].OnItemClick", "wait 0.5");
            var screen = game.Show();
            // Level item 2 is level 3, which is locked. Its popup shows the level that unlocks it
            // and the margin range that level allows; localisation keys appear raw in the screen
            // text.
            Assert.Contains("TitleMessagePopup(Clone)/titleText: \"unlocks_for_shop 3\"", screen);
            Assert.Contains("10% main_store_upgrade_symbol_to 70%", screen);
        }

        [Fact]
        public void TheStoreIsRenamedOnceATakenNameIsRefusedAndTheLogoAndFontAreSaved()
        {
            using var game = new Game();
            OpenStore(game);
            // The harness server works on this state concurrently, so the shop is added under its
            // Gate lock. It belongs to another user so the name is taken without adding a second
            // shop to the player.
            lock (game.State.Gate) game.State.Shops.Add(new GameServer.Shop { Id = 99, UserId = 99, Name = "Taken Store" });
            game.Run("call StoreBuildingPopup.OnChangeStoreNameAndLogo", "wait 0.5",
                "set ChangeStoreNameWidget.storeNameInputField \"Taken Store\"", "call ChangeStoreNameWidget.OnConfirmClick", "wait");
            Assert.Contains("inputHintText: \"title_choose_store_name_store_name_is_taken\"", game.Show());
            // A refused name leaves the server's store name unchanged.
            Assert.Equal("My Store", Shop(game).Name);

            game.Run("set ChangeStoreNameWidget.storeNameInputField \"New Store\"", "call ChangeStoreNameWidget.OnConfirmClick", "wait", "wait 0.5",
                "call ChangeLogoPreViewController.OnNextLogoImg", "call ChangeChooseFontWidget.OnNextFontClick",
                "call ChangeChooseFontWidget.OnNextFontClick", "call ChangeStoreNameAndLogoPopup.OnSaveButtonPressed", "wait");
            Assert.Contains("button_store_change_logo_and_name_changed", game.Show());
            Assert.Equal("New Store", Shop(game).Name);
            Assert.Equal("AbrilFatface-Regular", (string)Shop(game).Fields["font_name"]);
            Assert.Equal("104", (string)Shop(game).Fields["logo_content_item_id"]);

            // The saved font is the one the logo editor starts from next time.
            OpenStore(game, false);
            game.Run("call StoreBuildingPopup.OnChangeStoreNameAndLogo", "wait 0.5", "call ChangeStoreNameWidget.OnConfirmClick", "wait 0.5");
            // After two steps from the first font, the editor opens on font 3 of 8, which shows
            // the saved font was reloaded.
            Assert.Contains("fontCounterText: \"3 logo_editor_of_font_count_text 8\"", game.Show());
        }

        [Fact]
        public void OnALoggedInDeviceAnEmptiedStoreNameShowsTheEmptyNameHint()
        {
            using var game = new Game();
            OpenStore(game);
            game.Run("call StoreBuildingPopup.OnChangeStoreNameAndLogo", "wait 0.5",
                "set ChangeStoreNameWidget.storeNameInputField \"\"", "call ChangeStoreNameWidget.OnConfirmClick", "wait");
            Assert.Contains("inputHintText: \"registration_name_base_hint\"", game.Show());
            Assert.Equal("My Store", Shop(game).Name);
        }

        [Fact]
        public void ANewDesignThemeIsSavedAndComesBackOnTheNextOpening()
        {
            using var game = new Game();
            OpenStore(game);
            // A level 1 building 106 is placed on the server map. GetMapUserData reloads the map
            // so the client shows it as CityBuilding[2].
            Player(game).Map.Buildings[106] = new GameServer.MapBuilding { Level = 1, CellId = "point_1" };
            game.Run("call StoreBuildingPopup.OnClosePopup", "call MapScreen.GetMapUserData", "wait",
                "call CityBuilding[2].OnBuildingClick", "wait", "wait 1", "call DesignItem[1].OnChooseChanged true",
                "call DesignItem[1].OnItemClick", "wait 0.5");
            Assert.Contains("popups: DesignTemplatePopup(Clone) > DesignTemplatePreviewPopup", game.Show());

            game.Run("call DesignTemplatePreviewPopup.OnCloseClick", "call DesignTemplatePopup.OnSaveClick", "wait");
            Assert.Equal("1", (string)Shop(game).Fields["theme_wp_id"]);

            game.Run("call DesignTemplatePopup.OnCloseClick", "wait", "call CityBuilding[2].OnBuildingClick", "wait", "wait 1");
            // On reopening, the saved theme comes back as the toggled-on design item.
            Assert.Contains("chooseToggle: Toggle on", game.Show());
        }
    }
}
