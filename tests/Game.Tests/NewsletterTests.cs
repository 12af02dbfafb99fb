/*
 * Tests of the newsletter and SMS building. Each builds a Game and logs in a player whose server
 * record was seeded through RegisteredPlayerOnMap, then clicks through the popups by command. It
 * checks both what Show prints and the server user's Newsletter state: campaigns, contacts,
 * confirmation mails and deleted flags. The static helpers build on each other:
 * PlayerWithNewsletter places the building, InTheNewsletterBuilding confirms the e-mail, gives the
 * shop categories and opens the building, WithAnAudioCampaign creates a campaign there, and
 * WithContacts seeds address-book entries. Server objects are changed directly, either in the
 * setup callback before login or afterwards but before the game's next request reads them.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class NewsletterTests
    {
        /// <summary>
        /// Returns the live server object, not a copy. Later changes made through it therefore
        /// change what the server sends on the game's next request.
        /// </summary>
        static GameServer.User Player(Game game) => game.State.FindUserByLogin("player@example.com");

        /// <summary>A registered player on the map with the newsletter building (the map's third building).</summary>
        static GameServer.User PlayerWithNewsletter(Game game)
        {
            // The building is added in the setup callback, which runs under the state lock before
            // login. The map the game loads already contains it.
            game.RegisteredPlayerOnMap(setup: (user, shop) => user.Map.Buildings[104] = new GameServer.MapBuilding { Level = 1, CellId = "point_1" });
            var user = Player(game);
            return user;
        }

        /// <summary>A confirmed player whose shop sells Electronics (Phones, Audio), with the newsletter building open.</summary>
        static GameServer.User InTheNewsletterBuilding(Game game)
        {
            var user = PlayerWithNewsletter(game);
            // This is set after login but before the building is opened, so the confirmation popup
            // from the first test is skipped.
            user.Newsletter.EmailConfirmed = true;
            // Replaces the shop's category entry so that it lists subcategories "11" and "12".
            // Later tests expect the collection list to show Audio and give the campaign
            // CategoryId "12".
            game.State.Shops.First(s => s.UserId == user.Id).Categories["1"] = new Dictionary<string, string> { ["11"] = "1.3", ["12"] = "1.3" };
            game.Run("call CityBuilding[2].OnBuildingClick", "wait", "wait 0.5");
            return user;
        }

        /// <summary>The first template's campaign for the Audio collection, created through the game.</summary>
        static GameServer.User WithAnAudioCampaign(Game game)
        {
            var user = InTheNewsletterBuilding(game);
            // The second collection item is Audio, as the campaign assertions below confirm.
            game.Run("call NewsletterMarketingMessageItem[0].OnItemClick", "wait", "wait 0.5",
                     "call NewsletterCollectionItem[1].OnItemClick", "wait", "wait", "wait 0.5");
            return user;
        }

        /// <summary>Contacts the player imported earlier, one address book each (phone 100, Gmail 2, Yahoo 12).</summary>
        static void WithContacts(GameServer.User user)
        {
            // Four contacts across three networks. Bob has no phone, so the SMS recipient list
            // leaves him out, and only three of the four can receive an SMS.
            foreach (var (name, mail, phone, network) in new[] { ("Ann Lee", "ann@example.com", "+15550001", 100), ("Bob Ray", "bob@example.com", null, 2),
                                                                ("Cy Doe", "cy@example.com", "+15550003", 12), ("Di Fox", "di@example.com", "+15550004", 100) })
            {
                user.Newsletter.Contacts.Add(new GameServer.Contact { NetworkId = network, FullName = name, Email = mail, Phone = phone });
            }
        }

        [Fact]
        public void AnUnconfirmedPlayerIsOfferedTheConfirmationMailWhoseLinkOpensTheBuilding()
        {
            using var game = new Game();
            // The e-mail is not confirmed here, so opening the building offers the confirmation
            // mail instead.
            var user = PlayerWithNewsletter(game);
            game.Run("call CityBuilding[2].OnBuildingClick", "wait");
            Assert.Contains("popups: EmailResendConfirmationPopup", game.Show());

            game.Run("call EmailResendConfirmationPopup.OnResentClick", "wait", "wait 0.5");
            Assert.DoesNotContain("popups: EmailResendConfirmationPopup", game.Show());
            // Resending increments the server's counter once, from zero to one.
            Assert.Equal(1, user.Newsletter.ConfirmationMails);

            using var client = new System.Net.Http.HttpClient();
            // Calls the confirmation link directly with the code the server issued. This flips the
            // state the game reads when the building is next opened.
            client.GetStringAsync(game.Url + "/api/v1/users/confirm-email?code=" + user.Newsletter.ConfirmationCode).Wait();
            game.Run("call CityBuilding[2].OnBuildingClick", "wait", "wait 0.5");
            Assert.Contains("popups: NewsletterSmsPopup", game.Show());
        }

        [Fact]
        public void TheNewsletterBuildingListsTheEmailTemplates()
        {
            using var game = new Game();
            PlayerWithNewsletter(game).Newsletter.EmailConfirmed = true;
            game.Run("call CityBuilding[2].OnBuildingClick", "wait", "wait 0.5");
            var screen = game.Show();
            Assert.Contains("popups: NewsletterSmsPopup", screen);
            // The loader must be hidden, or the list was drawn while a request was still pending.
            Assert.DoesNotContain("loader: shown", screen);
            Assert.Contains("NewsletterMarketingMessageItem(Clone)/_title: \"1. New collection\"", screen);
            Assert.Contains("NewsletterMarketingMessageItem(Clone)/_title: \"2. Weekly picks\"", screen);
        }

        [Fact]
        public void ATemplateOpensTheShopsCollectionsAndOneBecomesACampaignWithProductsPickedUpToTheTemplatesNumber()
        {
            using var game = new Game();
            var user = InTheNewsletterBuilding(game);
            game.Run("call NewsletterMarketingMessageItem[0].OnItemClick", "wait", "wait 0.5");
            var screen = game.Show();
            Assert.DoesNotContain("loader: shown", screen);
            Assert.Contains("NewsletterCollectionItem(Clone)/_categoryNameText: \"Audio\"", screen);
            // The number in the text is the count of the Audio collection's items.
            Assert.Contains("NewsletterCollectionItem(Clone)/_numberOfItemsText: \"3 sms_details_select_category_items\"", screen);

            game.Run("call NewsletterCollectionItem[0].OnInfoClick", "wait", "wait 0.5");
            // The info view of the first collection lists its products.
            Assert.Contains("NewsletterProductItem(Clone)/descritpionText: \"Phone case\"", game.Show());
            game.Run("call NewsletterListOfProductsPopup.OnBackClick", "wait 0.5");

            game.Run("call NewsletterCollectionItem[1].OnItemClick", "wait", "wait", "wait 0.5");
            // Creating the campaign selects products up to the template's number, so the panel
            // reads 2 out of 2.
            Assert.Contains("newsletterNewCampaignCreatedPanel/_numberOfItems: \"2 / 2 sms_details_select_category_items\"", game.Show());
            var campaign = Assert.Single(user.Newsletter.Campaigns);
            Assert.Equal(("12", "Audio campaign", 1), (campaign.CategoryId, campaign.Name, campaign.TemplateId));

            game.Run("call NewsletterNewCampaignCreatedPanel.OnCategoryItemClick", "wait", "wait 0.5",
                     "call NewsletterProductToSelectItem[0].OnItemClick", "call NewsletterProductToSelectItem[2].OnItemClick",
                     "call NewsletterProductToSelectItem[1].OnItemClick");
            // After three clicks on the product items, the count still reads 2 / 2.
            Assert.Contains("listOfProductsToSelectPanel/_numberOfSelectedText: \"2 / 2\"", game.Show());
            // OrderBy makes the check independent of the order in which the selection stores ids.
            Assert.Equal(new[] { 1201, 1203 }, NewsletterAddCollectionPopup.Instance.ListOfProductsId.OrderBy(id => id));
        }

        [Fact]
        public void RecipientsComeFromEveryAddressBookAndTheChosenOnesAreCountedOnTheCampaign()
        {
            using var game = new Game();
            var user = WithAnAudioCampaign(game);
            WithContacts(user);
            game.Run("call NewsletterNewCampaignCreatedPanel.OnListOfContactsClick", "wait", "wait 0.5");
            var screen = game.Show();
            // Every contact appears, whatever its address book.
            foreach (var name in new[] { "Ann Lee", "Bob Ray", "Cy Doe", "Di Fox" })
            {
                Assert.Contains("NewsletterRecipientItem(Clone)/_name: \"" + name + "\"", screen);
            }

            game.Run("call NewsletterRecipientItem[0].OnItemClick", "call NewsletterRecipientItem[1].OnItemClick", "call NewsletterRecipientItem[3].OnItemClick");
            // Three items are chosen, and the count reads 3 / 5.
            Assert.Contains("newsletterAddRecipientsSelectedPanel/_numberOfSelectedContactsText: \"3 / 5\"", game.Show());
            game.Run("call NewsletterAddRecipientsSelectedPanel.OnDoneClick", "wait 0.5");
            screen = game.Show();
            Assert.DoesNotContain("NewsletterAddRecipientsPopup", screen);
            // After Done, the popup closes and the campaign panel shows the same count as the
            // recipient panel did.
            Assert.Contains("newsletterNewCampaignCreatedPanel/_numberOfSelectedContactsText: \"3 / 5\"", screen);
        }

        [Fact]
        public void SendingQueuesTheCampaignWithItsProductsAndRecipientsAndASecondSendWaitsForTheCooldown()
        {
            using var game = new Game();
            var user = WithAnAudioCampaign(game);
            WithContacts(user);
            game.Run("call NewsletterNewCampaignCreatedPanel.OnListOfContactsClick", "wait", "wait 0.5",
                     "call NewsletterRecipientItem[0].OnItemClick", "call NewsletterRecipientItem[1].OnItemClick", "call NewsletterRecipientItem[2].OnItemClick",
                     "call NewsletterAddRecipientsSelectedPanel.OnDoneClick", "wait 0.5",
                     "call NewsletterNewCampaignCreatedPanel.OnSendMessageClick", "wait", "wait", "wait 0.5");
            var screen = game.Show();
            Assert.Contains("popups: NewsletterSmsPopup(Clone) > NewsletterMessagesSentPopup(Clone)", screen);
            Assert.Contains("NewsletterMessagesSentPopup(Clone)/_messagesSentText: \"3 sms_newsletter_messages_str\"", screen);
            var sent = Assert.Single(user.Newsletter.Campaigns);
            // The server marks a queued campaign with status 3.
            Assert.Equal(3, sent.Status);
            Assert.Equal(2, sent.Products.Count);
            // The three chosen items are Ann, Bob and Di, not Cy. The list does not show contacts
            // in the order WithContacts added them, so the e-mails are sorted before comparing.
            Assert.Equal(new[] { "ann@example.com", "bob@example.com", "di@example.com" }, sent.Recipients.Select(r => (string)r["email"]).OrderBy(e => e));

            // A second campaign from the other template is sent after a short wait, to check the
            // cooldown.
            game.Run("wait 2", "call NewsletterMarketingMessageItem[1].OnItemClick", "wait", "wait 0.5",
                     "call NewsletterCollectionItem[0].OnItemClick", "wait", "wait", "wait 0.5",
                     "call NewsletterNewCampaignCreatedPanel.OnListOfContactsClick", "wait", "wait 0.5",
                     "call NewsletterRecipientItem[0].OnItemClick", "call NewsletterAddRecipientsSelectedPanel.OnDoneClick", "wait 0.5",
                     "call NewsletterNewCampaignCreatedPanel.OnSendMessageClick", "wait", "wait 0.5");
            screen = game.Show();
            // The regex accepts any four-digit value from 3500 to 3599, so the check does not
            // depend on exactly how long the steps took.
            Assert.Matches("toast warning: popup_cooldown_newsletter_1_part 35\\d\\d popup_cooldown_newsletter_2_part", screen);
            Assert.DoesNotContain("NewsletterMessagesSentPopup", screen);
            // The second campaign was created but not sent, so it stays at status 1 while the
            // first remains at 3.
            Assert.Equal(new[] { 3, 1 }, user.Newsletter.Campaigns.Select(c => c.Status));
        }

        [Fact]
        public void ACampaignForACollectionWithNoProductsYetIsSentWithoutThem()
        {
            using var game = new Game();
            var user = PlayerWithNewsletter(game);
            user.Newsletter.EmailConfirmed = true;
            // Adds a "Chargers" subcategory to the server data, under the first category.
            game.State.Data["categories"][0]["subcategories"].AsArray().Add(new System.Text.Json.Nodes.JsonObject { ["id"] = "13", ["name"] = "Chargers" });
            // The shop's only subcategory is now "13", so "Chargers" is the sole collection
            // offered.
            game.State.Shops.Single().Categories["1"] = new Dictionary<string, string> { ["13"] = "1.3" };
            WithContacts(user);
            game.Run("call CityBuilding[2].OnBuildingClick", "wait", "wait 0.5", "call NewsletterMarketingMessageItem[0].OnItemClick", "wait", "wait 0.5");
            Assert.Contains("NewsletterCollectionItem(Clone)/_categoryNameText: \"Chargers\"", game.Show());
            game.Run("call NewsletterCollectionItem[0].OnItemClick", "wait", "wait", "wait 0.5",
                     "call NewsletterNewCampaignCreatedPanel.OnListOfContactsClick", "wait", "wait 0.5", "call NewsletterRecipientItem[0].OnItemClick",
                     "call NewsletterAddRecipientsSelectedPanel.OnDoneClick", "wait 0.5", "call NewsletterNewCampaignCreatedPanel.OnSendMessageClick", "wait", "wait", "wait 0.5");
            // With one recipient, the singular message key is used.
            Assert.Contains("NewsletterMessagesSentPopup(Clone)/_messagesSentText: \"1 sms_newsletter_message_str\"", game.Show());
            // The campaign is still sent and stored, with an empty product list.
            Assert.Empty(Assert.Single(user.Newsletter.Campaigns).Products);
        }

        [Fact]
        public void AddressBooksAreImportedFromThePhoneGmailAndYahooAndSavedOnTheServer()
        {
            using var game = new Game();
            var user = InTheNewsletterBuilding(game);
            // The phone import reads this file from the Game's per-test persistentDataPath. The
            // second entry has no e-mail.
            System.IO.File.WriteAllText(System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "contacts.json"),
                "[{\"name\": \"Ann Lee\", \"phones\": [\"+15550100\"], \"emails\": [\"ann@example.com\"]}, {\"name\": \"Pat Kim\", \"phones\": [\"+15550101\"]}]");
            game.Run("call ConnectToPanel.OnPhoneClick", "wait 0.5");
            // Before connecting, the update button is disabled.
            Assert.Contains("NewsletterConnectToPhonePopup(Clone)/_updateContactsButton: Button (disabled)", game.Show());
            game.Run("call ConnectToPhoneController.OnConnectClick", "wait", "wait 0.5");
            // The trailing "\n" matches only a button line with no "(disabled)" after it.
            Assert.Contains("NewsletterConnectToPhonePopup(Clone)/_updateContactsButton: Button\n", game.Show());

            game.Run("call NewsletterConnectToPopup.OnClosePopup", "wait 0.5", "call ConnectToPanel.OnGmailClick", "wait 0.5",
                     "call ConnectToGmailController.OnConnectClick", "wait", "wait", "wait 0.5",
                     "call NewsletterConnectToPopup.OnClosePopup", "wait 0.5", "call ConnectToPanel.OnYahooClick", "wait 0.5",
                     "call ConnectToYahooController.OnConnectClick", "wait", "wait", "wait 0.5");
            // Imports are stored in the order they were added, with each contact's network id. A
            // missing e-mail or phone leaves an empty field, which shows as a double space or a
            // trailing space.
            Assert.Equal(new[] { "100 Ann Lee ann@example.com +15550100", "100 Pat Kim  +15550101", "2 Grace Hall grace@example.com +15550101",
                                 "2 Gary Stone gary@example.com ", "12 Yara  Lopez yara@example.com +15550201" },
                         user.Newsletter.Contacts.Select(c => c.NetworkId + " " + c.FullName + " " + c.Email + " " + c.Phone));

            game.Run("call ConnectToYahooController.OnUpdateContactsClick", "wait", "wait", "wait 0.5");
            Assert.Contains("popups: NewsletterSmsPopup(Clone) > NewsletterConnectToYahooPopup(Clone) > NewsletterSmsContactsUpdatedPopup(Clone)", game.Show());
            // Updating the Yahoo book again shows the updated popup and adds no duplicates, so the
            // count stays at 5.
            Assert.Equal(5, user.Newsletter.Contacts.Count);
        }

        [Fact]
        public void AnUnreadableAddressBookOnThePhoneLeavesNoLoaderUp()
        {
            using var game = new Game();
            InTheNewsletterBuilding(game);
            // The file is not a JSON list, so the phone import cannot read it.
            System.IO.File.WriteAllText(System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "contacts.json"), "not a list");
            game.Run("call ConnectToPanel.OnPhoneClick", "wait 0.5", "call ConnectToPhoneController.OnConnectClick", "wait", "wait 0.5");
            var screen = game.Show();
            // Even when the import fails, the loader is hidden and the update button stays
            // disabled.
            Assert.DoesNotContain("loader: shown", screen);
            Assert.Contains("NewsletterConnectToPhonePopup(Clone)/_updateContactsButton: Button (disabled)", screen);
        }

        [Fact]
        public void AContactFoundBySearchIsUnsubscribedAndRestoredFromTheContactLists()
        {
            using var game = new Game();
            var user = InTheNewsletterBuilding(game);
            WithContacts(user);
            // Searching for "bob" narrows the list to Bob Ray.
            game.Run("call ConnectToPanel.OnListOfContactsClick", "wait", "wait 0.5",
                     "set NewsletterLOCSearchPanel._inputField bob", "call NewsletterLOCSearchPanel.OnSearchClick", "wait", "wait 0.5");
            var screen = game.Show();
            Assert.Contains("ListOfContactsItem(Clone)/_name: \"Bob Ray\"", screen);
            Assert.DoesNotContain("ListOfContactsItem(Clone)/_name: \"Ann Lee\"", screen);

            // Unsubscribing removes the item from the list and sets Deleted on the server contact.
            game.Run("call ListOfContactsItem[0].OnSubscribeChange", "wait", "wait 0.5");
            Assert.DoesNotContain("ListOfContactsItem(Clone)", game.Show());
            Assert.True(user.Newsletter.Contacts.Single(c => c.FullName == "Bob Ray").Deleted);

            game.Run("call NewsletterLOCToSubscribePanel.OnUnsubscribedClick", "wait", "wait 0.5");
            Assert.Contains("ListOfContactsUnsubscribedItem(Clone)/_name: \"Bob Ray\"", game.Show());
            // Restoring from the unsubscribed list clears Deleted, so no contact is flagged.
            game.Run("call ListOfContactsUnsubscribedItem[0].OnSubscribeChange", "wait", "wait 0.5");
            Assert.DoesNotContain("ListOfContactsUnsubscribedItem(Clone)", game.Show());
            Assert.DoesNotContain(user.Newsletter.Contacts, c => c.Deleted);

            game.Run("call NewsletterLOCUnsubscribedPopup.OnBackClick", "wait", "wait 0.5");
            // After going back, the main list shows all four contacts again.
            Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(game.Show(), "ListOfContactsItem\\(Clone\\)/_name").Count);
        }

        [Fact]
        public void AContactFoundBySearchAmongTheUnsubscribedIsTheOneRestored()
        {
            using var game = new Game();
            var user = InTheNewsletterBuilding(game);
            WithContacts(user);
            // Ann and Bob start out unsubscribed.
            user.Newsletter.Contacts.ForEach(c => c.Deleted = c.FullName is "Ann Lee" or "Bob Ray");
            game.Run("call ConnectToPanel.OnListOfContactsClick", "wait", "wait 0.5", "call NewsletterLOCToSubscribePanel.OnUnsubscribedClick", "wait", "wait 0.5",
                     "set NewsletterLOCSearchPanel._inputField bob", "call NewsletterLOCSearchPanel.OnSearchClick", "wait", "wait 0.5",
                     "call ListOfContactsUnsubscribedItem[0].OnSubscribeChange", "wait", "wait 0.5");
            // Index 0 refers to the filtered list, so the search result, Bob, is the one restored,
            // while Ann stays deleted.
            Assert.False(user.Newsletter.Contacts.Single(c => c.FullName == "Bob Ray").Deleted);
            Assert.True(user.Newsletter.Contacts.Single(c => c.FullName == "Ann Lee").Deleted);
        }

        [Fact]
        public void TheArchiveListsTheSentCampaignsAndResendsOneIntoTheQueue()
        {
            using var game = new Game();
            var user = InTheNewsletterBuilding(game);
            // Only this campaign has a sent status and date, and it has two recipients.
            user.Newsletter.Campaigns.Add(new GameServer.Campaign
            {
                Type = "email", Utm = "email_90", TemplateId = 1, CategoryId = "12", Name = "Audio campaign", Status = 10, SentDate = 1797000000,
                Recipients = { new System.Text.Json.Nodes.JsonObject { ["name"] = "Ann Lee", ["email"] = "ann@example.com" },
                               new System.Text.Json.Nodes.JsonObject { ["name"] = "Di Fox", ["email"] = "di@example.com" } }
            });
            // The second campaign keeps default values and must stay out of the archive.
            user.Newsletter.Campaigns.Add(new GameServer.Campaign { Type = "email", Utm = "email_91", TemplateId = 2, CategoryId = "11", Name = "Phones campaign" });
            using var http = new System.Net.Http.HttpClient();
            http.GetAsync(game.Url + "/piwik.shopstats.example/piwik.php?idsite=" + game.State.Shops[0].Id + "&_id=v1&url="
                + System.Uri.EscapeDataString("http://mystore.example.com/?utm_source=newsletter&utm_campaign=email_90")).Result.EnsureSuccessStatusCode();
            game.Run("call NewsletterSmsPopup.OnTabAchiveClick", "wait", "wait", "wait 1");
            var screen = game.Show();
            Assert.DoesNotContain("loader: shown", screen);
            Assert.Contains("emailArchiveBodyPanel/_content/NewsletterArchiveItem(Clone)/_title: \"1. New collection\"", screen);
            Assert.Contains("NewsletterArchiveItem(Clone)/_categoryName: \"Audio\"", screen);
            // "Sent to" is the campaign's two recipients.
            Assert.Contains("NewsletterArchiveItem(Clone)/_sentTo: \"2 title_newsletter_archive_people\"", screen);
            Assert.Contains("NewsletterArchiveItem(Clone)/_cameToTheStore: \"1 title_newsletter_archive_people\"", screen);
            Assert.DoesNotContain("Weekly picks", screen);

            game.Run("call NewsletterArchiveItem[0].OnResendMessageClick", "wait 0.5");
            Assert.Contains("popups: NewsletterSmsPopup(Clone) > NewsletterArchiveResendPopup(Clone)", game.Show());
            game.Run("call NewsletterArchiveResendPopup.OnResendClick", "wait", "wait 0.5");
            Assert.DoesNotContain("NewsletterArchiveResendPopup", game.Show());
            // Resending returns the archived campaign to the queued status 3 and sets a later
            // SentDate.
            Assert.Equal(3, user.Newsletter.Campaigns[0].Status);
            Assert.True(user.Newsletter.Campaigns[0].SentDate > 1797000000);
        }

        [Fact]
        public void TappingTheArchiveTabAgainListsEachCampaignOnce()
        {
            using var game = new Game();
            var user = InTheNewsletterBuilding(game);
            user.Newsletter.Campaigns.Add(new GameServer.Campaign { Type = "email", Utm = "email_90", TemplateId = 1, CategoryId = "12", Name = "Audio campaign", Status = 10, SentDate = 1797000000 });
            // The archive tab is tapped twice, letting each load finish.
            game.Run("call NewsletterSmsPopup.OnTabAchiveClick", "wait", "wait", "wait 1", "call NewsletterSmsPopup.OnTabAchiveClick", "wait", "wait", "wait 1");
            var screen = game.Show();
            Assert.DoesNotContain("loader: shown", screen);
            // A second tap must not add the item again: exactly one archive title is shown.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen, "NewsletterArchiveItem\\(Clone\\)/_title"));
        }

        /// <summary>A confirmed player with contacts, in the SMS building (the map's third building), on the "Sale" template's campaign.</summary>
        static GameServer.User WithAnSmsCampaign(Game game)
        {
            // Everything is set in the setup callback, before login: a building, a confirmed
            // e-mail and the contacts.
            game.RegisteredPlayerOnMap(setup: (user, shop) =>
            {
                user.Map.Buildings[103] = new GameServer.MapBuilding { Level = 1, CellId = "point_2" };
                user.Newsletter.EmailConfirmed = true;
                WithContacts(user);
            });
            // Opening the building, choosing the first SMS template and opening its contact list
            // leaves every test at the recipient picker.
            game.Run("call CityBuilding[2].OnBuildingClick", "wait", "wait 0.5",
                     "call SmsMarketingMessageItem[0].OnItemClick", "wait", "wait 0.5",
                     "call SmsNewCampaignCreatedPanel.OnListOfContactsClick", "wait", "wait 0.5");
            // Returns the server user looked up after login.
            return Player(game);
        }

        [Fact]
        public void AnSmsCampaignGoesToTheChosenPhoneNumbers()
        {
            using var game = new Game();
            var user = WithAnSmsCampaign(game);
            var screen = game.Show();
            Assert.Contains("SmsCreateCampaignPopup(Clone)/smsNewCampaignCreatedPanel/_titleText: \"1. Sale\"", screen);
            Assert.Contains("SmsCreateCampaignPopup(Clone)/smsNewCampaignCreatedPanel/_messageText: \"Tell your customers about a sale\"", screen);
            // Bob has no phone number, so he is not offered as an SMS recipient.
            Assert.DoesNotContain("NewsletterRecipientItem(Clone)/_name: \"Bob Ray\"", screen);

            game.Run("call NewsletterRecipientItem[0].OnItemClick", "call NewsletterRecipientItem[2].OnItemClick",
                     "call NewsletterAddRecipientsSelectedPanel.OnDoneClick", "wait 0.5");
            // Three of the four contacts have a phone, so choosing two reads 2 / 3.
            Assert.Contains("smsNewCampaignCreatedPanel/_numberOfSelectedContactsText: \"2 / 3\"", game.Show());
            game.Run("call SmsNewCampaignCreatedPanel.OnSendMessageClick", "wait", "wait", "wait 0.5");
            Assert.Contains("NewsletterMessagesSentPopup(Clone)/_messagesSentText: \"2 sms_newsletter_sms_messages_str\"", game.Show());
            var sent = Assert.Single(user.Newsletter.Campaigns);
            // The sent campaign is an SMS campaign with template 11, queued with status 3.
            Assert.Equal(("sms", 11, 3), (sent.Type, sent.TemplateId, sent.Status));
            // Recipients are stored by phone number, and the two chosen are Ann and Cy.
            Assert.Equal(new[] { "+15550001", "+15550003" }, sent.Recipients.Select(r => (string)r["phone_number"]).OrderBy(p => p));
        }

        [Fact]
        public void ClosingTheRecipientsLeavesTheSmsCampaignWithNoneToSendTo()
        {
            using var game = new Game();
            var user = WithAnSmsCampaign(game);
            // Closing the picker after choosing a contact discards the choice, so the send has no
            // recipients.
            game.Run("call NewsletterRecipientItem[0].OnItemClick", "call NewsletterAddRecipientsSelectedPanel.OnCloseClick", "wait 0.5",
                     "call SmsNewCampaignCreatedPanel.OnSendMessageClick", "wait", "wait 0.5");
            var screen = game.Show();
            Assert.Contains("toast warning: sms_newsletter_camaign_choose_contact_hint", screen);
            Assert.DoesNotContain("NewsletterMessagesSentPopup", screen);
            // The refused send leaves the campaign unsent, at status 1.
            Assert.Equal(1, Assert.Single(user.Newsletter.Campaigns).Status);
        }
    }
}
