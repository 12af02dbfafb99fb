/*
 * Covers buying a domain for the player's store and buying game money. StoreOpen seeds a level-1
 * building under key 101, a balance and a shop category, then opens the store building and its
 * domain popup. Search fills the name field and the zone dropdown and then searches. Buy fills the
 * nine contact inputs in order and presses buy. Search and Buy each return the command output
 * followed by the printed screen, while Player and Shop read the server records to confirm
 * balances and shop fields.
 */
using System.Net.Http;
using Newtonsoft.Json;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    public class DomainAndMoneyTests
    {
        static GameServer.User Player(Game game) => game.State.FindUserByLogin("player@example.com");

        /// <summary>The player on the map with the store open, holding that much Jalvidor money.</summary>
        static void StoreOpen(Game game, int money = 100)
        {
            game.RegisteredPlayerOnMap(setup: (user, shop) =>
            {
                user.Map.Buildings[101] = new GameServer.MapBuilding { Level = 1 };
                user.SmBalance = money;
                shop.Categories["1"] = new System.Collections.Generic.Dictionary<string, string> { ["11"] = "1.3" };
            });
            game.Run("call CityBuilding[0].OnBuildingClick", "wait", "wait 1",
                "call StoreBuildingPopup.OnPurchaseDomainButtonClick", "wait");
        }

        /// <summary>
        /// The shop is found by the player's id rather than by position, because one test adds
        /// another user's shop before the player's.
        /// </summary>
        static GameServer.Shop Shop(Game game) => game.State.Shops.Find(s => s.UserId == Player(game).Id);

        static string Search(Game game, string name, string zone) =>
            game.Run("set CustomInputField.inputField " + name, "set AddOwnDomainPopup.domainDropDown " + zone, "call AddOwnDomainPopup.OnSearchButton", "wait") + game.Show();

        /// <summary>
        /// The phone defaults to ten digits. The test that passes "555" expects the empty-fields
        /// toast instead of a purchase.
        /// </summary>
        static string Buy(Game game, string phone = "5551234567") => game.Run(
            "set OwnDomainContactInput[0].inputField Jane Smith", "set OwnDomainContactInput[1].inputField 1",
            "set OwnDomainContactInput[2].inputField " + phone, "set OwnDomainContactInput[3].inputField jane@example.com",
            "set OwnDomainContactInput[4].inputField 1 Main Street", "set OwnDomainContactInput[5].inputField Springfield",
            "set OwnDomainContactInput[6].inputField IL", "set OwnDomainContactInput[7].inputField 62701",
            "set OwnDomainContactInput[8].inputField US", "call AddOwnDomainPopup.OnBuyButton", "wait") + game.Show();

        [Fact]
        public void AFreeNameIsBoughtWithJalvidorMoneyAndTheStoreShowsIt()
        {
            using var game = new Game();
            StoreOpen(game, 1000);
            var screen = Search(game, "mystore", ".com");
            Assert.Contains("checkDomainStatusText: \"own_domain_title_status_available\"", screen);
            Assert.Contains("priceText: \"500.00\"", screen);

            Assert.Contains("PurchaseDomainSuccessfulPopup(Clone)/domainText: \"mystore.com\"", Buy(game));
            game.Run("call PurchaseDomainSuccessfulPopup.OnOkClick", "wait", "wait 1");
            Assert.Contains("storeHeader/domainNameText: \"mystore.com\"", game.Show());
            Assert.Equal("mystore.com", (string)Shop(game).Fields["final_domain_name"]);
            // 1000 minus the 500 price leaves 500 on the server.
            Assert.Equal(500, Player(game).SmBalance);
        }

        [Fact]
        public void AfterADomainPurchaseTheServersBalanceShowsAndAnUpgradeItCannotPayOpensTheMoneyShop()
        {
            using var game = new Game();
            StoreOpen(game);
            Search(game, "mystore", ".site");
            Buy(game);
            game.Run("call PurchaseDomainSuccessfulPopup.OnOkClick", "wait", "wait 1");
            // 100 less the .site price leaves 20, so the .site name cost 80. The widget shows that
            // server balance after the popup closes.
            Assert.Contains("jalviDorMoneyWidget/currencyAmount: \"20.00\"", game.Show());

            // 20 cannot pay for the next store level, so confirming opens the money shop and the
            // building stays at level 1.
            game.Run("call StoreBuildingLevelItem[1].OnItemClick", "wait 0.5", "call UpgradeBuildingPopup.OnConfirmClick", "wait");
            Assert.Contains("popups: BuyJalvidorMoneyPopup", game.Show());
            Assert.Equal(1, Player(game).Map.Buildings[101].Level);
        }

        [Fact]
        public void ATakenNameOffersOtherZonesAndTooLittleMoneyOrABadContactFieldIsRefused()
        {
            using var game = new Game();
            // Another user's shop already holds mystore.com, which makes the search report the
            // name as taken and suggest other zones.
            game.State.Shops.Add(new GameServer.Shop { Id = 99, UserId = 99, Name = "Other", Fields = { ["final_domain_name"] = "mystore.com" } });
            StoreOpen(game);
            var screen = Search(game, "mystore", ".com");
            Assert.Contains("takenDomainText: \"mystore.com\"", screen);
            Assert.Contains("tagPrefab(Clone)/tagText: \".net\"", screen);
            Assert.Contains("tagPrefab(Clone)/tagText: \".site\"", screen);

            game.Run("call HintDomainTagItem[0].OnTagClick", "wait");
            Assert.Contains("priceText: \"400.00\"", game.Show());
            // The first suggested zone costs 400, more than the 100 held, so buying stacks the
            // not-enough-money popup on the domain popup.
            Assert.Contains("popups: AddOwnDomainPopup(Clone) > NotEnoughJalvidorMoneyPopup(Clone)", Buy(game));

            game.Run("call NotEnoughJalvidorMoneyPopup.OnCloseClick");
            Search(game, "mystore", ".site");
            // A three-digit phone is refused as an empty field: no domain is written and the
            // balance stays 100.
            Assert.Contains("toast info: own_domain_popup_empty_fields", Buy(game, "555"));
            Assert.Null(Shop(game).Fields["final_domain_name"]);
            Assert.Equal(100, Player(game).SmBalance);
        }

        [Fact]
        public void AFreeDomainIsTakenOnlyOnceTheFirstSaleIsReportedNotForAGrantTheClientSends()
        {
            using var game = new Game();
            StoreOpen(game);
            using var http = new HttpClient();
            http.DefaultRequestHeaders.Add("Authorization", "Bearer " + PlayerPrefsHelper.GetToken());
            // The client's own token tries to set the grant flag and a domain name directly. The
            // following assertions show the server keeps neither.
            http.PutAsync(game.Url + "/api/v1/shops/mine", new StringContent("{\"is_free_domain_granted\":1,\"final_domain_name\":\"free.com\"}")).Wait();
            // These commands close the domain popup, wait for it to go, reopen it and ask for the
            // free domain, so each run reads the grant state afresh.
            string[] reopen = { "call AddOwnDomainPopup.OnСloseButton", "wait", "wait 1", "call StoreBuildingPopup.OnPurchaseDomainButtonClick", "wait",
                "call AddOwnDomainPopup.OnGetFreeDomainClick" };
            game.Run(reopen);
            Assert.Contains("toast warning: own_domain_popup_make_first_sale", game.Show());
            Assert.Null(Shop(game).Fields["final_domain_name"]);

            // Reporting a sale is what grants the free domain. Afterwards search shows the free
            // button and a price of 0, the purchase leaves the 100 untouched, and the grant flag
            // drops to 0.
            http.PostAsync(game.Url + "/api/v1/shops/" + Shop(game).Id + "/sales", new StringContent("{\"order_id\":\"A1\",\"product_id\":\"1101\"}")).Wait();
            game.Run(reopen);
            Assert.Contains("searchDomainBtnText: \"own_domain_free_button_search\"", game.Show());
            Assert.Contains("priceText: \"0.00\"", Search(game, "mystore", ".com"));
            Assert.Contains("PurchaseDomainSuccessfulPopup(Clone)/domainText: \"mystore.com\"", Buy(game));
            Assert.Equal(100, Player(game).SmBalance);
            Assert.Equal(0, (int)Shop(game).Fields["is_free_domain_granted"]);
        }

        [Fact]
        public void TheMoneyShopListsThePacksTheBillingRefusesUnpaidAndAnApprovedPurchaseIsCredited()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap();
            game.Run("call CurrencyPanel.OnJalviDorMoneyClick", "wait");
            var screen = game.Show();
            Assert.Contains("popups: BuyJalvidorMoneyPopup", screen);
            Assert.Contains("itemPrefab(Clone)/amountText: \"1200\"", screen);
            Assert.Contains("itemPrefab(Clone)/priceText: \"$9.99\"", screen);

            // Without an approval the purchase is declined with a toast and the balance stays at
            // 100.
            game.Run("call BuyJalvidorMoneyItem[1].OnBuyClick", "wait");
            Assert.Contains("toast warning: PaymentDeclined", game.Show());
            Assert.Equal(100, Player(game).SmBalance);

            // Approving the next purchase lets the same buy go through. Two waits run before the
            // balance is read, which by then has gone from 100 to 1300 with the 1200 pack.
            UnityPurchasing.ApproveNextPurchase();
            game.Run("call BuyJalvidorMoneyItem[1].OnBuyClick", "wait", "wait");
            Assert.Contains("jalviDorMoneyWidget/currencyAmount: \"1300.00\"", game.Show());
            Assert.Equal(1300, Player(game).SmBalance);
        }
    }
}
