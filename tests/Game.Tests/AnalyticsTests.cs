/*
 * Checks the analytic center against data fed to the server the way outside services would send
 * it: sales posted to the shop's sales endpoint and page views sent to the page-tracker endpoint,
 * each dated in the past. OpenAnalyticCenter adds a level-1 building under key 111 and logs in. It
 * then runs the optional feeder before tapping the third CityBuilding, so the data exists when the
 * charts are fetched. Tests then step through chart items and tap bars, or save tracking ids and
 * read them back after a fresh login.
 */
using System;
using System.Linq;
using System.Net.Http;
using Xunit;

namespace Game.Tests
{
    public class AnalyticsTests
    {
        /// <summary>
        /// This is compared against whole printed lines, so the single-toast check counts exact
        /// matches only.
        /// </summary>
        const string NoData = "toast warning: analytic_data_for_chart_not_found_txt";

        /// <summary>A registered player with the analytic center on the map, tapped open once the shop has what before gives it.</summary>
        static string OpenAnalyticCenter(Game game, Action before = null)
        {
            game.RegisteredPlayerOnMap(setup: (user, shop) => user.Map.Buildings[111] = new GameServer.MapBuilding { Level = 1, CellId = "point_2" });
            before?.Invoke();
            game.Run("call CityBuilding[2].OnBuildingClick", "wait");
            return game.Show();
        }

        /// <summary>A sale as the web store reports it, daysAgo in the past.</summary>
        static void Sell(Game game, string productId, int quantity, int daysAgo = 0)
        {
            using var http = new HttpClient();
            // The order id joins the product id and daysAgo, so two sales of one product on the
            // same day would share an id. created_at is Unix seconds: daysAgo 10 sends now minus
            // 864000.
            string body = "{\"order_id\":\"o" + productId + daysAgo + "\",\"product_id\":\"" + productId + "\",\"item_quantity\":" + quantity
                + ",\"created_at\":" + DateTimeOffset.UtcNow.AddDays(-daysAgo).ToUnixTimeSeconds() + "}";
            // Sales go to the first shop in state, which here is the player's, since it is the
            // only shop made. EnsureSuccessStatusCode fails the test at the post if the server
            // refuses it, rather than later at a chart.
            http.PostAsync(game.Url + "/api/v1/shops/" + game.State.Shops[0].Id + "/sales", new StringContent(body)).Result.EnsureSuccessStatusCode();
        }

        /// <summary>A page view yesterday as the web store's page sends it to Piwik.</summary>
        static void View(Game game, string visitor, string page, string more = "")
        {
            using var http = new HttpClient();
            // Each call records one visit dated yesterday. more appends raw query parameters such
            // as a country or an escaped referrer, and token_auth carries the key held in the
            // server state.
            http.GetAsync(game.Url + "/piwik.shopstats.example/piwik.php?rec=1&idsite=" + game.State.Shops[0].Id + "&_id=" + visitor
                + "&url=" + Uri.EscapeDataString("http://mystore.example.com/" + page) + "&token_auth=" + game.State.Piwik.Key
                + "&cdt=" + DateTimeOffset.UtcNow.AddDays(-1).ToUnixTimeSeconds() + more).Result.EnsureSuccessStatusCode();
        }

        [Fact]
        public void TheAnalyticCenterOpensWithThePiwikRefBookKeptForADay()
        {
            using var game = new Game();
            Assert.Contains("popups: AnalyticCenterPopup", OpenAnalyticCenter(game));
            game.Run("call AnalyticCenterPopup.OnClosePopup", "wait", "call CityBuilding[2].OnBuildingClick", "wait");
            Assert.Contains("popups: AnalyticCenterPopup", game.Show());
            // The center is opened twice but the refbook is requested once: the second opening
            // reuses what the first fetched.
            Assert.Equal(1, game.State.Log.Count("/api/v1/refbooks/piwik"));
        }

        [Fact]
        public void EachChartShowsTheValuesTheStandInsComputedAndATappedBarIsNamed()
        {
            using var game = new Game();
            OpenAnalyticCenter(game, () =>
            {
                Sell(game, "1101", 2);
                Sell(game, "1102", 3, daysAgo: 10);
                Sell(game, "1101", 1, daysAgo: 60);
                View(game, "v1", "product/basic-smartphone?utm_source=newsletter", "&country=de&urlref=" + Uri.EscapeDataString("https://www.facebook.com/page"));
                View(game, "v1", "product/phone-case");
                View(game, "v2", "product/phone-case", "&country=br");
                View(game, "v3", "about", "&country=de");
            });
            // Each row is the chart title, the printed chart line, the bar-click arguments and the
            // name the tap should show. Worked from the feed: v1, v2 and v3 give three unique
            // visitors, 1=3. Product 1101 sold 2 plus 1 and 1102 sold 3, giving the two 3s of the
            // top sales chart. Country de twice against br once gives 1=2 2=1, with bar 2 named
            // Brazil. Three views without a referrer against one with a referrer give 1=3 2=1 for
            // traffic sources.
            var expected = new[]
            {
                ("analytic_number_of_unique_title_above_report", "BarChart 1=3", "1,Chart,3", "\"" + DateTime.UtcNow.AddDays(-1).ToString("yyyy-MM-dd") + "\""),
                ("analytic_salse_amount_title_above_report", "BarChart 1=517.4 2=566.15 3=824.85 4=824.85", "3,Chart,824.85", "\"90 days\""),
                ("analytic_most_view_title_above_report", "GraphChart Player 1: 2 1", null, null),
                ("analytic_top_visiting_title_above_report", "BarChart 1=2 2=1", "2,Chart,1", "\"Brazil\""),
                ("analytic_best_marketing_title_above_report", "BarChart 1=1", "1,Chart,1", "\"newsletter\""),
                ("analytic_traffic_source_title_above_report", "BarChart 1=3 2=1", "1,Chart,3", "\"Direct linking\""),
                ("analytic_top_sales_title_above_report", "BarChart 1=3 2=3", "2,Chart,3", "\"Phone case\""),
            };
            for (int i = 0; i < expected.Length; i++)
            {
                var (title, chart, bar, name) = expected[i];
                game.Run("call ChartItem[" + i + "].OnChartClick", "wait");
                var screen = game.Show();
                Assert.Contains("AnalyticCenterBarDetailPopup(Clone)/title: \"" + title + "\"", screen);
                Assert.Contains(chart, screen);
                // The graph chart has no bar to tap, so its row carries nulls and only its printed
                // values are checked.
                if (bar != null)
                {
                    game.Run("call BarChartClick.OnBarClicked " + bar);
                    Assert.Contains("clickDescritpion: " + name, game.Show());
                }
                // Closing the detail popup and waiting before the next item is tapped means each
                // pass reads only that chart's detail.
                game.Run("call AnalyticCenterBarDetailPopup.OnClosePopup", "wait 0.5");
            }
        }

        [Fact]
        public void AChartWithoutDataShowsTheNoDataToastOnce()
        {
            using var game = new Game();
            OpenAnalyticCenter(game);
            // With nothing sold, the top sales chart has no data. The toast must appear exactly
            // once, and no detail popup may open.
            game.Run("call ChartItem[6].OnChartClick", "wait");
            var screen = game.Show();
            Assert.Single(screen.Split('\n'), l => l == NoData);
            Assert.DoesNotContain("AnalyticCenterBarDetailPopup", screen);
        }

        [Fact]
        public void TrackingIdsAreCheckedSavedAndShownOnTheNextOpening()
        {
            using var game = new Game();
            OpenAnalyticCenter(game);
            // The tracking id field is saved empty and the pixel field with a letter in it. Both
            // are refused with different toasts, and nothing reaches the shop's fields.
            game.Run("call AnalyticCenterPopup.OnAnalyticsConnect", "call AnalyticTrackKeysPopup.OnGASaveClick",
                "set AnalyticTrackKeysPopup.fbInputField 12a", "call AnalyticTrackKeysPopup.OnFBSaveClick");
            var refused = game.Show();
            Assert.Contains("toast error: analytics_track_key_field_validation", refused);
            Assert.Contains("toast warning: analytics_track_key_field_facebook_validation", refused);
            Assert.Empty(game.State.Shops[0].Fields);

            game.Run("set AnalyticTrackKeysPopup.gaInputField UA-1", "call AnalyticTrackKeysPopup.OnGASaveClick", "wait",
                "set AnalyticTrackKeysPopup.fbInputField 123", "call AnalyticTrackKeysPopup.OnFBSaveClick", "wait",
                "set AnalyticTrackKeysPopup.awInputField AW-9", "call AnalyticTrackKeysPopup.OnAWSaveClick", "wait");
            // One success toast appears per saved id, and the fields serialize in the order they
            // were saved.
            Assert.Equal(3, game.Show().Split('\n').Count(l => l == "toast info: analytics_track_key_save_success"));
            Assert.Equal("{\"ga_tracking_id\":\"UA-1\",\"fb_pixel_id\":\"123\",\"gadw_customer_id\":\"AW-9\"}", game.State.Shops[0].Fields.ToJsonString());

            // Logging out clears the stored data, so the values shown after the fresh login must
            // come from the shop record on the server.
            game.Run("call MapScreen.OnLogoutClick", "wait");
            game.LogIn("player@example.com");
            game.Run("call CityBuilding[2].OnBuildingClick", "wait", "call AnalyticCenterPopup.OnAnalyticsConnect");
            var shown = game.Show();
            Assert.Contains("gaInputField: InputField \"UA-1\"", shown);
            Assert.Contains("fbInputField: InputField \"123\"", shown);
            Assert.Contains("awInputField: InputField \"AW-9\"", shown);
        }
    }
}
