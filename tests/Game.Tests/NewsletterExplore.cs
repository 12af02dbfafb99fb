using System.Linq;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class NewsletterExplore
    {
        readonly ITestOutputHelper output;
        public NewsletterExplore(ITestOutputHelper output) { this.output = output; }

        [Fact]
        public void Explore()
        {
            using var game = new Game();
            game.RegisteredPlayerOnMap();
            var user = game.State.FindUserByLogin("player@example.com");
            user.Map.Buildings[104] = new GameServer.MapBuilding { Level = 1, CellId = "point_1" };
            user.Newsletter.EmailConfirmed = true;
            game.State.Shops[0].Categories["1"] = new System.Collections.Generic.Dictionary<string, string> { ["11"] = "1.3", ["12"] = "1.3" };
            game.Run("call MapScreen.GetMapUserData", "wait");
            game.Run("call CityBuilding[2].OnBuildingClick", "wait", "wait 0.5");
            output.WriteLine(game.Run("call NewsletterMarketingMessageItem[0].OnItemClick", "wait", "wait 0.5"));
            output.WriteLine(game.Show());
            output.WriteLine("=====INFO");
            game.Run("call NewsletterCollectionItem[0].OnInfoClick", "wait", "wait 0.5");
            output.WriteLine(game.Show());
            game.Run("call NewsletterListOfProductsPopup.OnBackClick", "wait 0.5");
            output.WriteLine("=====CREATE");
            game.Run("call NewsletterCollectionItem[1].OnItemClick", "wait", "wait", "wait 0.5");
            output.WriteLine(game.Show());
            output.WriteLine("=====SELECT");
            game.Run("call NewsletterNewCampaignCreatedPanel.OnCategoryItemClick", "wait", "wait 0.5");
            game.Run("call NewsletterProductToSelectItem[0].OnItemClick", "call NewsletterProductToSelectItem[2].OnItemClick", "call NewsletterProductToSelectItem[1].OnItemClick");
            output.WriteLine(game.Show());
            game.Run("call NewsletterListOfProductsToSelectPopup.OnClosePopup", "wait 0.5");
            output.WriteLine("=====RECIPIENTS");
            foreach (var (name, mail, net) in new[] { ("Ann Lee", "ann@example.com", 100), ("Bob Ray", "bob@example.com", 2), ("Cy Doe", "cy@example.com", 12), ("Di Fox", "di@example.com", 100) })
                user.Newsletter.Contacts.Add(new GameServer.Contact { NetworkId = net, FullName = name, Email = mail });
            game.Run("call NewsletterNewCampaignCreatedPanel.OnListOfContactsClick", "wait", "wait 0.5");
            game.Run("call NewsletterRecipientItem[0].OnItemClick", "call NewsletterRecipientItem[1].OnItemClick", "call NewsletterRecipientItem[3].OnItemClick");
            output.WriteLine(game.Show());
            output.WriteLine("=====SEND");
            game.Run("call NewsletterAddRecipientsSelectedPanel.OnDoneClick", "wait 0.5");
            game.Run("call NewsletterNewCampaignCreatedPanel.OnSendMessageClick", "wait", "wait", "wait 0.5");
            output.WriteLine(game.Show());
            output.WriteLine("=====SECOND");
            output.WriteLine(game.Run("wait 2", "call NewsletterMarketingMessageItem[1].OnItemClick", "wait", "wait 0.5",
                     "call NewsletterCollectionItem[0].OnItemClick", "wait", "wait", "wait 0.5",
                     "call NewsletterNewCampaignCreatedPanel.OnListOfContactsClick", "wait", "wait 0.5",
                     "call NewsletterRecipientItem[0].OnItemClick", "call NewsletterAddRecipientsSelectedPanel.OnDoneClick", "wait 0.5",
                     "call NewsletterNewCampaignCreatedPanel.OnSendMessageClick", "wait", "wait 0.5"));
            output.WriteLine(game.Show());
            foreach (var c in user.Newsletter.Campaigns) output.WriteLine(c.Utm + " " + c.Status + " " + string.Join(",", c.Products) + " " + string.Join(",", c.Recipients.Select(r => r.ToJsonString())));
            output.WriteLine(string.Join("\n", UnityEngine.Debug.Exceptions));
        }
    }
}
