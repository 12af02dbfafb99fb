// Stand-in for the backend's newsletter and SMS API: the e-mail confirmation (resend, and the
// confirm link the mail carries), campaign templates (data.json "campaign_templates"), campaigns
// (create, add products, add recipients, put into the queue, the list with status and counts),
// the player's contacts per address book (saved on import, listed in pages with a keyword,
// unsubscribed and restored). It also answers, under their host names, the address books the game
// imports from: Google's contacts feed (for a token the Google sign-in stand-in issued) and Yahoo's
// sign-in, token and contacts API; both give the signed-in test user's address book from data.json
// "address_books". Replies are shaped as GetTemplatesEmailsSmsResponse, NewCampaignEmailSmsResponse,
// GetListOfCampaignsResponse, GetContactsResponse, ContactGmailResponse and YahooExchangeResponse read them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    /// <summary>What the server holds of one player's newsletter and SMS buildings.</summary>
    public class NewsletterState
    {
        public bool EmailConfirmed;
        /// <summary>The code of the last confirmation mail sent, and how many were sent.</summary>
        public string ConfirmationCode;
        public int ConfirmationMails;
        public List<Contact> Contacts = new List<Contact>();
        public List<Campaign> Campaigns = new List<Campaign>();
    }

    /// <summary>A contact of one address book (social network id: 2 Gmail, 12 Yahoo, 100 phone).</summary>
    public class Contact
    {
        public int NetworkId;
        public string FullName;
        public string Email;
        public string Phone;
        /// <summary>Unsubscribed by the player; kept through later imports.</summary>
        public bool Deleted;
    }

    public class Campaign
    {
        /// <summary>"email" or "sms".</summary>
        public string Type;
        public string Utm;
        public int TemplateId;
        public string CategoryId;
        public string Name;
        public List<int> Products = new List<int>();
        /// <summary>name with email or phone_number, as sent.</summary>
        public List<JsonObject> Recipients = new List<JsonObject>();
        /// <summary>1 new, 3 to be sent (queued).</summary>
        public int Status = 1;
        public long SentDate;
    }

    public static class NewsletterEndpoints
    {
        public const int CampaignNotFound = 2070;
        const string YahooGuidKey = "yahoo_guid";

        public static void Map(WebApplication app, GameState state)
        {
            // The mail service's part: a mail with the confirm link (printed, as the mail would be read).
            app.MapGet("/api/v1/users/me/resend-confirmation/{type}", (HttpContext context, string type) =>
            {
                lock (state.Gate)
                {
                    var user = Server.CurrentUser(context);
                    if (type != "email" || user.Email == null)
                    {
                        return Reply.Error(Codes.MissingField, "No e-mail to confirm");
                    }
                    user.Newsletter.ConfirmationCode = Guid.NewGuid().ToString("N");
                    user.Newsletter.ConfirmationMails++;
                    Console.Error.WriteLine("GameServer: confirmation mail to " + user.Email + ": " + context.Request.Scheme + "://" + context.Request.Host
                                            + "/api/v1/users/confirm-email?code=" + user.Newsletter.ConfirmationCode);
                    return Reply.Ok(new JsonObject());
                }
            });

            // The link of the confirmation mail.
            app.MapGet("/api/v1/users/confirm-email", (string code) =>
            {
                lock (state.Gate)
                {
                    var user = state.Users.FirstOrDefault(u => code != null && u.Newsletter.ConfirmationCode == code);
                    if (user == null)
                    {
                        return Reply.Error(Codes.MissingField, "The confirmation link is not valid");
                    }
                    user.Newsletter.EmailConfirmed = true;
                    return Reply.Ok(new JsonObject());
                }
            });

            app.MapGet("/api/v1/campaigns/{type}/templates", (string type) =>
            {
                var templates = Templates(state, type);
                return Reply.Ok(new JsonObject { ["templates"] = templates, ["paginationTotal"] = templates.Count });
            });

            app.MapGet("/api/v1/campaigns/{type}/templates/{id:int}", (string type, int id) =>
                Reply.Ok(new JsonObject { ["templates"] = new JsonArray(Templates(state, type).Where(t => (int)t["id"] == id).Select(t => t.DeepClone()).ToArray()) }));

            // The player's campaigns; nof_users_come counts the visitors the Piwik stand-in tracked at
            // the shop's site landing with the campaign's utm_campaign.
            app.MapGet("/api/v1/campaigns/{type}", (HttpContext context, string type) =>
            {
                lock (state.Gate)
                {
                    var user = Server.CurrentUser(context);
                    var shop = ShopEndpoints.FindShop(state, user);
                    var campaigns = new JsonArray();
                    foreach (var campaign in user.Newsletter.Campaigns.Where(c => c.Type == type))
                    {
                        campaigns.Add(new JsonObject
                        {
                            ["user_id"] = user.Id,
                            ["shop_id"] = shop?.Id ?? 0,
                            ["category_id"] = int.TryParse(campaign.CategoryId, out int categoryId) ? categoryId : 0,
                            ["category_name"] = CategoryName(state, campaign.CategoryId),
                            ["name_en"] = campaign.Name,
                            ["template_id"] = campaign.TemplateId,
                            ["utm_campaign"] = campaign.Utm,
                            ["recipients"] = new JsonArray(campaign.Recipients.Select(r => r.DeepClone()).ToArray()),
                            ["nof_products_attached"] = campaign.Products.Count,
                            ["nof_users_come"] = state.Piwik.Visits.Where(v => v.SiteId == shop?.Id && v.Campaign == campaign.Utm).Select(v => v.VisitorId).Distinct().Count(),
                            ["status"] = campaign.Status,
                            ["sent_date"] = campaign.SentDate,
                            ["status_message"] = campaign.Status == 3 ? "to be sent" : "new",
                            ["nof_recipients"] = campaign.Recipients.Count
                        });
                    }
                    return Reply.Ok(new JsonObject { ["campaigns"] = campaigns });
                }
            });

            // Body: NewCampaignEmailSmsRequest.
            app.MapPut("/api/v1/campaigns/{type}", async (HttpContext context, string type) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    int.TryParse(Reply.Text(body, "template_id"), out int templateId);
                    var template = Templates(state, type).FirstOrDefault(t => (int)t["id"] == templateId);
                    if (template == null)
                    {
                        return Reply.Error(Codes.MissingField, "No such template");
                    }
                    var campaign = new Campaign
                    {
                        Type = type,
                        Utm = type + "_" + state.NextId(),
                        TemplateId = templateId,
                        CategoryId = Reply.Text(body, "category_id"),
                        Name = Reply.Text(body, "name_en")
                    };
                    Server.CurrentUser(context).Newsletter.Campaigns.Add(campaign);
                    return Reply.Ok(new JsonObject { ["utm_campaign"] = campaign.Utm, ["nof_selected_products"] = (int?)template["nof_products"] ?? 0 });
                }
            });

            // Form: utm_campaign and one of products ({"product_ids": [..]} or [..]), recipients
            // ([{name, email|phone_number}]) or status (3: into the queue).
            app.MapPost("/api/v1/campaigns/{type}/update", async (HttpContext context, string type) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    string utm = Reply.Text(body, "utm_campaign");
                    var campaign = Server.CurrentUser(context).Newsletter.Campaigns.FirstOrDefault(c => c.Type == type && c.Utm == utm);
                    if (campaign == null)
                    {
                        return Reply.Error(CampaignNotFound, "The campaign was not found");
                    }
                    if (body["products"] != null)
                    {
                        var products = JsonNode.Parse(Reply.Text(body, "products"));
                        var ids = products is JsonObject wrapped ? wrapped["product_ids"] as JsonArray : products as JsonArray;
                        if (ids == null)
                        {
                            return Reply.Error(Codes.MissingField, "No product ids");
                        }
                        campaign.Products = ids.Select(id => (int)id).ToList();
                    }
                    else if (body["recipients"] != null)
                    {
                        campaign.Recipients = (JsonNode.Parse(Reply.Text(body, "recipients")) as JsonArray ?? new JsonArray())
                            .OfType<JsonObject>().Select(r => (JsonObject)r.DeepClone()).ToList();
                    }
                    else if (body["status"] != null)
                    {
                        campaign.Status = int.Parse(Reply.Text(body, "status"));
                        if (campaign.Status == 3)
                        {
                            campaign.SentDate = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                        }
                    }
                    return Reply.Ok(new JsonObject { ["utm_campaign"] = campaign.Utm });
                }
            });

            // channel: "email" or "phone_number"; the network's contacts with an address there
            // whose name or address holds kw, paged by limit/offset, unsubscribed ones apart.
            app.MapGet("/api/v1/contacts/{channel}", (HttpContext context, string channel, int social_network_id, string kw, int? limit, int? offset) =>
            {
                lock (state.Gate)
                {
                    var user = Server.CurrentUser(context);
                    int shopId = ShopEndpoints.FindShop(state, user)?.Id ?? 0;
                    var page = user.Newsletter.Contacts
                        .Where(c => c.NetworkId == social_network_id && !string.IsNullOrEmpty(channel == "email" ? c.Email : c.Phone))
                        .Where(c => string.IsNullOrEmpty(kw) || c.FullName.Contains(kw, StringComparison.OrdinalIgnoreCase)
                                    || (channel == "email" ? c.Email : c.Phone).Contains(kw, StringComparison.OrdinalIgnoreCase))
                        .Skip(offset ?? 0).Take(limit ?? 100).ToList();
                    return Reply.Ok(new JsonObject
                    {
                        ["contacts"] = ContactsJson(page.Where(c => !c.Deleted), shopId),
                        ["contacts_deleted"] = ContactsJson(page.Where(c => c.Deleted), shopId)
                    });
                }
            });

            // Body: SaveContactsFromDeviceRequest. The import replaces that address book; a contact
            // the player unsubscribed stays unsubscribed.
            app.MapPost("/api/v1/contacts/social-networks/{networkId:int}", async (HttpContext context, int networkId) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var newsletter = Server.CurrentUser(context).Newsletter;
                    var unsubscribed = newsletter.Contacts.Where(c => c.NetworkId == networkId && c.Deleted).Select(c => c.FullName).ToHashSet();
                    newsletter.Contacts.RemoveAll(c => c.NetworkId == networkId);
                    foreach (var item in (body["contacts"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                    {
                        string name = (string)item["full_name"] ?? "";
                        newsletter.Contacts.Add(new Contact
                        {
                            NetworkId = networkId,
                            FullName = name,
                            Email = (string)item["email"],
                            Phone = (string)item["phone_number"],
                            Deleted = unsubscribed.Contains(name)
                        });
                    }
                    return Reply.Ok(new JsonObject());
                }
            });

            // Body: DeleteContactRequest; is_deleted 1 unsubscribes the contact, 0 restores it.
            app.MapDelete("/api/v1/shops/{shopId:int}/contacts/{networkId:int}/{fullName}", async (HttpContext context, int shopId, int networkId, string fullName) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var user = Server.CurrentUser(context);
                    bool ownShop = state.Shops.Any(s => s.Id == shopId && s.UserId == user.Id);
                    var contacts = user.Newsletter.Contacts.Where(c => ownShop && c.NetworkId == networkId && c.FullName == fullName).ToList();
                    if (contacts.Count == 0)
                    {
                        return Reply.Error(Codes.MissingField, "The contact was not found");
                    }
                    contacts.ForEach(c => c.Deleted = Reply.Text(body, "is_deleted") == "1");
                    return Reply.Ok(new JsonObject());
                }
            });

            // Google Contacts API (v3 feed, alt=json) of the signed-in test user.
            app.MapGet("/www.google.com/m8/feeds/contacts/default/full", (HttpRequest request) =>
            {
                lock (state.Gate)
                {
                    // Any query parameter, such as alt, max-results or start-index, is ignored.
                    if (SignInEndpoints.Find(state, Bearer(request), "google") == null)
                    {
                        return Results.Text("Token invalid", "text/plain", null, 401);
                    }
                    var entries = new JsonArray();
                    foreach (var contact in AddressBook(state, "google"))
                    {
                        var entry = new JsonObject { ["title"] = new JsonObject { ["$t"] = (string)contact["name"] } };
                        if (contact["email"] != null)
                        {
                            entry["gd$email"] = new JsonArray(new JsonObject { ["address"] = (string)contact["email"], ["primary"] = "true" });
                        }
                        if (contact["phone"] != null)
                        {
                            entry["gd$phoneNumber"] = new JsonArray(new JsonObject { ["$t"] = (string)contact["phone"], ["uri"] = "tel:" + (string)contact["phone"] });
                        }
                        entries.Add(entry);
                    }
                    // The whole address book comes back as JSON in one feed, unlike the Google
                    // Contacts feed, which answers Atom XML unless alt=json is asked and pages its
                    // entries by max-results and start-index.
                    return Reply.Json(new JsonObject { ["version"] = "1.0", ["encoding"] = "UTF-8", ["feed"] = new JsonObject { ["entry"] = entries } });
                }
            });

            // Yahoo OAuth 2.0 sign-in page: the test user signs in and the page redirects back with a code.
            var yahooCodes = new Dictionary<string, string>();
            var yahooRefreshTokens = new Dictionary<string, string>();
            // This stub issues a code at once for any client_id and any redirect_uri, with no
            // sign-in, no consent page and no check of the redirect address against a registered
            // one, unlike Yahoo, which has the user sign in and approve first.
            app.MapGet("/api.login.yahoo.com/oauth2/request_auth", (HttpRequest request) =>
            {
                string clientId = request.Query["client_id"];
                string redirect = request.Query["redirect_uri"];
                if (string.IsNullOrEmpty(clientId) || string.IsNullOrEmpty(redirect) || request.Query["response_type"] != "code")
                {
                    return Results.Content("<html><body>Invalid request.</body></html>", "text/html; charset=utf-8", null, 400);
                }
                string code;
                lock (state.Gate)
                {
                    // Codes stay valid until exchanged; nothing here expires them, unlike a real
                    // authorization server, which gives codes a short lifetime.
                    code = Guid.NewGuid().ToString("N");
                    yahooCodes[code] = clientId;
                }
                // A state query parameter is not carried back on the redirect, unlike OAuth 2.0,
                // where the server returns the client's state value unchanged.
                string target = redirect + (redirect.Contains('?') ? "&" : "?") + "code=" + code;
                // The redirect is an HTML page with a meta refresh and status 200, where Yahoo
                // sends the browser back with an HTTP redirect.
                return Results.Content("<html><head><meta http-equiv=\"refresh\" content=\"0; url=" + WebUtility.HtmlEncode(target)
                                       + "\"></head><body>Redirecting to the application.</body></html>", "text/html; charset=utf-8");
            });

            // Yahoo token endpoint: a code (once) or a refresh token, for the client it was issued to.
            app.MapPost("/api.login.yahoo.com/oauth2/get_token", async (HttpRequest request) =>
            {
                // Only grant_type, client_id and the code or refresh token are read, so
                // client_secret and redirect_uri are ignored, unlike Yahoo, which refuses a token
                // request without valid client credentials.
                var form = await Reply.ReadBody(request);
                string grantType = Reply.Text(form, "grant_type");
                string clientId = Reply.Text(form, "client_id");
                lock (state.Gate)
                {
                    var grants = grantType == "authorization_code" ? yahooCodes : grantType == "refresh_token" ? yahooRefreshTokens : null;
                    string key = Reply.Text(form, grantType == "authorization_code" ? "code" : "refresh_token") ?? "";
                    if (grants == null || !grants.TryGetValue(key, out string grantClient) || grantClient != clientId)
                    {
                        return Results.Json(new { error = "invalid_grant" }, statusCode: 400);
                    }
                    if (grantType == "authorization_code")
                    {
                        yahooCodes.Remove(key);
                    }
                    string refreshToken = grantType == "refresh_token" ? key : Guid.NewGuid().ToString("N");
                    yahooRefreshTokens[refreshToken] = clientId;
                    string guid = (string)state.Data["signin_user"][YahooGuidKey];
                    string accessToken = Guid.NewGuid().ToString("N");
                    // The access token always belongs to the data.json signin_user, whoever
                    // started the sign-in.
                    state.SocialTokens[accessToken] = new SocialToken { Network = "yahoo", UserId = guid, Email = (string)state.Data["signin_user"]["email"] };
                    return Reply.Json(new JsonObject
                    {
                        ["access_token"] = accessToken,
                        ["token_type"] = "bearer",
                        ["expires_in"] = 3600,
                        ["refresh_token"] = refreshToken,
                        ["xoauth_yahoo_guid"] = guid
                    });
                }
            });

            // Yahoo Contacts API of the token's user.
            app.MapGet("/social.yahooapis.com/v1/user/{guid}/contacts", (HttpRequest request, string guid) =>
            {
                lock (state.Gate)
                {
                    var token = SignInEndpoints.Find(state, Bearer(request), "yahoo");
                    if (token == null || token.UserId != guid)
                    {
                        return Results.Json(new { error = new { description = "Please provide valid credentials" } }, statusCode: 401);
                    }
                    var contacts = new JsonArray();
                    foreach (var contact in AddressBook(state, "yahoo"))
                    {
                        var names = ((string)contact["name"]).Split(' ');
                        var fields = new JsonArray(new JsonObject
                        {
                            ["type"] = "name",
                            ["value"] = new JsonObject { ["givenName"] = names[0], ["middleName"] = "", ["familyName"] = names.Length > 1 ? names[names.Length - 1] : "" }
                        });
                        if (contact["email"] != null)
                        {
                            fields.Add(new JsonObject { ["type"] = "email", ["value"] = (string)contact["email"] });
                        }
                        if (contact["phone"] != null)
                        {
                            fields.Add(new JsonObject { ["type"] = "phone", ["value"] = (string)contact["phone"] });
                        }
                        contacts.Add(new JsonObject { ["fields"] = fields });
                    }
                    return Reply.Json(new JsonObject { ["contacts"] = new JsonObject { ["contact"] = contacts, ["count"] = contacts.Count } });
                }
            });
        }

        static JsonArray Templates(GameState state, string type)
        {
            return state.CopyOf("campaign_templates")?[type]?.DeepClone() as JsonArray ?? new JsonArray();
        }

        static IEnumerable<JsonObject> AddressBook(GameState state, string network)
        {
            return (state.Data["address_books"]?[network] as JsonArray ?? new JsonArray()).OfType<JsonObject>();
        }

        static string CategoryName(GameState state, string id)
        {
            foreach (var category in state.Data["categories"].AsArray())
            {
                foreach (var sub in category["subcategories"].AsArray())
                {
                    if ((string)sub["id"] == id)
                    {
                        return (string)sub["name"];
                    }
                }
            }
            return "";
        }

        static JsonArray ContactsJson(IEnumerable<Contact> contacts, int shopId)
        {
            return new JsonArray(contacts.Select(c => (JsonNode)new JsonObject
            {
                ["shop_id"] = shopId,
                ["social_network_id"] = c.NetworkId,
                ["full_name"] = c.FullName,
                ["email"] = c.Email,
                ["phone_number"] = c.Phone
            }).ToArray());
        }

        static string Bearer(HttpRequest request)
        {
            string authorization = request.Headers.Authorization;
            // Only the exact prefix "Bearer " is taken, unlike HTTP authorization, where the
            // scheme name is case-insensitive.
            return authorization != null && authorization.StartsWith("Bearer ") ? authorization.Substring("Bearer ".Length) : null;
        }
    }
}
