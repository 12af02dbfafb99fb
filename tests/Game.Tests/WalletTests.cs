/*
 * Tests the wallet, payouts, history log and delivery list against sales reported to the server
 * directly over HTTP. PlayerWithSales registers the player with building 108 and posts three sales
 * plus one shipment for the first shop, which fixes the balance and withdrawable amount before any
 * UI step. OpenWalletWithPayPal then connects a payout email so that withdrawals can go through.
 * Tests read the shop's Wallet on the server object to confirm what each click saved.
 */
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WalletTests
    {
        /// <summary>
        /// A player on the map with the wallet built, whose web store reported order A1 (a phone
        /// and two cases, delivered: earned 59.70 + 7.50) and order A2 (earbuds, not delivered yet:
        /// earned 14.70). Balance 81.90, withdrawable 67.20.
        /// </summary>
        static GameServer.Shop PlayerWithSales(Game game)
        {
            game.RegisteredPlayerOnMap(setup: (user, shop) => user.Map.Buildings[108] = new GameServer.MapBuilding { Level = 1, CellId = "point_2" });
            // The first shop in server state is taken as the player's shop.
            var shop = game.State.Shops[0];
            using var http = new HttpClient();
            // .Result blocks until each post completes, so the sales exist, in posting order,
            // before the method returns. EnsureSuccessStatusCode throws on a non-success status,
            // which makes a rejected post fail the setup.
            void Post(string path, string json) => http.PostAsync(game.Url + "/api/v1/shops/" + shop.Id + path, new StringContent(json)).Result.EnsureSuccessStatusCode();
            Post("/sales", "{\"order_id\":\"A1\",\"product_id\":\"1101\",\"item_quantity\":1}");
            Post("/sales", "{\"order_id\":\"A1\",\"product_id\":\"1102\",\"item_quantity\":2}");
            Post("/sales", "{\"order_id\":\"A2\",\"product_id\":\"1201\",\"item_quantity\":1}");
            // Only order A1 gets a completed shipment. That is why its 59.70 + 7.50 is
            // withdrawable, while A2's 14.70 counts only toward the balance.
            Post("/shipments", "{\"order_id\":\"A1\",\"delivery_status\":\"wc-completed\",\"sf_delivery_service\":\"DHL\",\"sf_tracking_number\":\"JD0146\","
                + "\"tracking_url\":\"https://track.example.com/JD0146\",\"_billing_first_name\":\"Ana\",\"_billing_last_name\":\"Lopez\","
                + "\"_billing_address\":\"Calle Mayor 5\",\"_billing_city\":\"Madrid\",\"_billing_state\":\"Madrid\",\"_billing_country\":\"ES\"}");
            return shop;
        }

        static string OpenWalletWithPayPal(Game game)
        {
            // The email is typed into the PayPal panel and connected through the same button that
            // later disconnects it.
            game.Run("call CurrencyPanel.OnRealMoneyClick", "wait",
                "set PayPalPanel.paymentMethodEmail payout@example.com", "call PayPalPanel.OnConnectDisconnectClick", "wait");
            return game.Show();
        }

        [Fact]
        public void TheBankShowsTheBalanceAndWithdrawableAmountComputedFromTheSales()
        {
            using var game = new Game();
            PlayerWithSales(game);
            game.Run("call CityBuilding[2].OnBuildingClick", "wait");
            var screen = game.Show();
            Assert.Contains("popups: VirtualWalletPopup", screen);
            // The balance is 59.70 + 7.50 + 14.70 = 81.90; the withdrawable amount, delivered
            // sales only, is 59.70 + 7.50 = 67.20.
            Assert.Contains("balanceText: \"$81.90\"", screen);
            Assert.Contains("withdrawableAmountText: \"$67.20\"", screen);
            Assert.Contains("payPalPanel/statusText: \"title_bank_disconnected\"", screen);
        }

        [Fact]
        public void PayPalRefusesABadEmailThenSavesThePayoutEmail()
        {
            using var game = new Game();
            var shop = PlayerWithSales(game);
            game.Run("call CurrencyPanel.OnRealMoneyClick", "wait",
                "set PayPalPanel.paymentMethodEmail not-an-email", "call PayPalPanel.OnConnectDisconnectClick", "wait");
            Assert.Contains("toast error: popup_login_incorrect_email_format", game.Show());
            Assert.Empty(shop.Wallet.PaymentMethods);

            var screen = OpenWalletWithPayPal(game);
            Assert.Contains("payPalPanel/statusText: \"title_bank_connected\"", screen);
            // The saved method sits under key "1", with the email as its "value".
            Assert.Equal("payout@example.com", (string)shop.Wallet.PaymentMethods["1"]["value"]);

            // Editing the email text alone sets the status back to disconnected.
            game.Run("call PayPalPanel.OnEditEmail x");
            Assert.Contains("payPalPanel/statusText: \"title_bank_disconnected\"", game.Show());
        }

        [Fact]
        public void AStoredPayPalMethodWithAnEmptyEmailShowsDisconnected()
        {
            using var game = new Game();
            var shop = PlayerWithSales(game);
            // A method with an empty value is written straight into the wallet, bypassing the UI.
            shop.Wallet.PaymentMethods["1"] = new System.Text.Json.Nodes.JsonObject { ["payment_method_id"] = "1", ["is_active"] = "1", ["is_by_default"] = "1", ["value"] = "" };
            game.Run("call CurrencyPanel.OnRealMoneyClick", "wait");
            Assert.Contains("payPalPanel/statusText: \"title_bank_disconnected\"", game.Show());
            // A withdrawal then warns that the email is missing and records nothing.
            game.Run("set BankInfoPanel.withdrawInputField 20", "call BankInfoPanel.OnWithdrawClick", "wait");
            Assert.Contains("toast warning: bank_popup_no_email", game.Show());
            Assert.Empty(shop.Wallet.Withdrawals);
        }

        [Fact]
        public void AWithdrawalBeyondTheAmountOrBelowOneIsRefusedAndAPartOneLowersTheBalance()
        {
            using var game = new Game();
            var shop = PlayerWithSales(game);
            OpenWalletWithPayPal(game);
            // 67.21 is one cent above the withdrawable 67.20, and 0.99 below is one cent under the
            // minimum of 1.
            game.Run("set BankInfoPanel.withdrawInputField 67.21", "call BankInfoPanel.OnWithdrawClick", "wait");
            Assert.Contains("toast warning: bank_popup_available_less", game.Show());
            game.Run("set BankInfoPanel.withdrawInputField 0.99", "call BankInfoPanel.OnWithdrawClick", "wait");
            Assert.Contains("toast warning: bank_popup_less_than_1", game.Show());
            Assert.Empty(shop.Wallet.Withdrawals);

            // Withdrawing 20 lowers both figures: 81.90 − 20 = 61.90 and 67.20 − 20 = 47.20.
            game.Run("set BankInfoPanel.withdrawInputField 20", "call BankInfoPanel.OnWithdrawClick", "wait");
            var screen = game.Show();
            Assert.Contains("balanceText: \"$61.90\"", screen);
            Assert.Contains("withdrawableAmountText: \"$47.20\"", screen);
            var withdrawal = Assert.Single(shop.Wallet.Withdrawals);
            Assert.Equal(20m, withdrawal.Amount);
            Assert.Equal("payout@example.com", withdrawal.PayPalEmail);
        }

        [Fact]
        public void TheLogMergesAnOrdersSalesAndExpandsThem()
        {
            using var game = new Game();
            PlayerWithSales(game);
            OpenWalletWithPayPal(game);
            game.Run("set BankInfoPanel.withdrawInputField 20", "call BankInfoPanel.OnWithdrawClick", "wait",
                "call VirtualWalletPopup.OnLogHistoryClick", "wait");
            var screen = game.Show();
            // The total stays at 81.90 while the withdrawal appears as its own −$20.00 row. Order
            // A1's two sales merge into one row counting 3 items, 1 + 2.
            Assert.Contains("totalAmountText: \"$81.90\"", screen);
            Assert.Contains("BankHistoryItem(Clone)/amountText: \"-$20.00\"", screen);
            Assert.Contains("BankHistoryItem(Clone)/productCountText: \"3\"", screen);
            Assert.Contains("BankHistoryItem(Clone)/amountText: \"$291.20\"", screen);
            // The pattern requires the earbuds line to be followed, two lines later, by the
            // processing status, which ties A2's undelivered state to its own row.
            Assert.Matches("productText: \"Wireless earbuds\"(\n.*){2}\n.*statusText: \"bank_log_order_status_processing\"", screen);

            game.Run("call BankHistoryItem[0].OnStatusLabelClick");
            Assert.Contains("toast warning: Your withdrawal request was received", game.Show());

            // Row 2 is order A1, and expanding it lists each of its products with its own amount.
            game.Run("call BankHistoryItem[2].OnItemClick");
            screen = game.Show();
            Assert.Contains("titleText: \"ORDER ID : A1\"", screen);
            Assert.Contains("BankExpandHistoryItem(Clone)/productText: \"Basic smartphone\"", screen);
            Assert.Contains("BankExpandHistoryItem(Clone)/amountText: \"$32.50\"", screen);
        }

        [Fact]
        public void TheAirportListsTheShipmentsAndOpensTheTrackingPage()
        {
            using var game = new Game();
            PlayerWithSales(game);
            game.Run("call CityBuildingClickHandler.OnAirportDeliveryClick", "wait");
            var screen = game.Show();
            Assert.Contains("popups: AirportDeliveryPopup", screen);
            Assert.Contains("trackingNumberTxt: \"JD0146\"", screen);
            // The address is joined from billing address, city, state and country with ", "
            // between them.
            Assert.Contains("shipmentAdressTxt: \"Calle Mayor 5, Madrid, Madrid, ES\"", screen);
            Assert.Contains("deliveryStatusTxt: \"completed\"", screen);
            game.Run("call SalesShipmentItem.OnItemClick");
            // Clicking the shipment opens its tracking URL, which is checked as the most recently
            // opened address.
            Assert.Equal("https://track.example.com/JD0146", Application.OpenedUrls.Last());
        }

        [Fact]
        public void TheServerRefusesAWithdrawalThatNoLongerFitsAndTheBalanceStays()
        {
            using var game = new Game();
            var shop = PlayerWithSales(game);
            OpenWalletWithPayPal(game);
            // A pending withdrawal of 60 is added directly on the server after the client loaded
            // the wallet, leaving 67.20 − 60 = 7.20. The 20 then passes the client's checks but is
            // refused by the server.
            shop.Wallet.Withdrawals.Add(new GameServer.Withdrawal { Amount = 60, StatusId = "1" });
            game.Run("set BankInfoPanel.withdrawInputField 20", "call BankInfoPanel.OnWithdrawClick", "wait");
            Assert.Contains("toast warning: The withdrawal is refused", game.Show());
            // Only the injected withdrawal remains, and the withdrawable amount stays at 7.20.
            Assert.Single(shop.Wallet.Withdrawals);
            Assert.Equal(7.20m, GameServer.WalletEndpoints.Withdrawable(shop));
        }
    }
}
