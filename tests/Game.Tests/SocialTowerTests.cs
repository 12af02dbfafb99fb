using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class SocialTowerTests
    {
        static GameServer.User Player(Game game) => game.State.FindUserByLogin("player@example.com");

        [Fact]
        public void Explore()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap();
            var log = new System.Text.StringBuilder();
            void Step(params string[] c) { log.Append(game.Run(c)).Append("\n=====\n").Append(string.Join("\n", game.Show().Split('\n').Where(l => l.StartsWith("popups") || l.StartsWith("toast") || l.Contains("Marketing") || l.Contains("Share") || l.Contains("followerCountTxt") || l.Contains("FollowerCount") || l.Contains("socialNetworkTitle")|| l.Contains("connectedText")))).Append("\n=====\n"); }
            lock (game.State.Gate) game.State.Shops.First(x => x.UserId == Player(game).Id).Categories["1"] = new System.Collections.Generic.Dictionary<string, string> { ["11"] = "1.3" };
            game.Run("call MapScreen.GetMapUserData", "wait", "call DailyBonusPopup.OnRedeemClick", "wait");
            Step("call SocialBuilding[1].OnBuildingClick", "wait", "wait 0.5", "call SocialMediaBuldingPopup.OnYesClick", "wait", "wait", "wait", "wait 0.5");
            Step("call SocialMediaBuldingPopup.OnMarketingActionsClick", "wait", "wait 0.5", "call MarketingActionsPopup.OnShareWebSiteClick", "wait", "wait", "wait 0.5");
            Step("call MarketingActionsPopup.OnShareWebSiteClick", "wait", "wait", "wait 0.5");
            Step("call MarketingActionsPopup.OnClosePopup", "call SocialMediaBuldingPopup.OnClosePopup", "wait 0.5", "call SocialBuilding[2].OnBuildingClick", "wait", "wait 0.5", "call SocialMediaBuldingPopup.OnYesClick", "wait", "wait", "wait", "wait 0.5");
            Step("call SocialMediaBuldingPopup.OnClosePopup", "wait 0.5", "call SocialBuilding[3].OnBuildingClick", "wait", "wait 0.5", "call SocialMediaBuldingPopup.OnYesClick", "wait 0.5");
            log.Append(string.Join("\n", game.State.SocialPosts.Select(p => p.Network + " " + p.Target + " " + p.Text)));
            log.Append(string.Join("\n", UnityEngine.Debug.Exceptions));
            log.Append(string.Join("\n", game.State.Log.Entries()));
            System.IO.File.WriteAllText("/tmp/dev12/out1.txt", log.ToString());
        }
    }
}
