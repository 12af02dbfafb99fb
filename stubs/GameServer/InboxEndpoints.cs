// Stand-in for the backend's inbox API, the system-news RSS feed and the push service (Firebase
// Cloud Messaging). The inbox is one thread per player between the player and the support side:
// the support's messages from data.json's inbox_messages are there from the player's first read,
// the support side writes more through POST /__support/inbox/<user id> {subject, message}, and a
// message the player creates goes to the support side in the same thread. Reading a message from
// the support marks it viewed. Replies are shaped as GetInboxPlayerMessagesResponse and
// GetInboxMessageDetailResponse read them; the feed is RSS 2.0 from data.json's system_news.
// Pushes: POST /fcm.googleapis.com/fcm/send {"to": "/topics/<name>", "notification"?: {title, body},
// "data"?: {k: v}} (the push service's send API) keeps the message for that topic; the Firebase
// stand-in (stubs/Plugins/Firebase) subscribes its token to a topic at the Instance ID API,
// POST /iid.googleapis.com/iid/v1/<token>/rel/topics/<name> (DELETE ends it),
// polls GET /fcm.googleapis.com/__poll?token=..&topics=a,b and is given once each message sent to
// those topics after it subscribed to them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    public class InboxMessage
    {
        public int Id;
        public int ShopId;
        public string Subject;
        public string Text;
        /// <summary>The player's id for the player's own messages, else the support's.</summary>
        public string CreatorUserId;
        public string FirstName;
        public string LastName;
        public string Username;
        public string AvatarUrl;
        /// <summary>Unix seconds; ViewedAt is null while unread.</summary>
        public long CreatedAt;
        public long? ViewedAt;
    }

    /// <summary>
    /// What the push service holds: the messages sent per topic, each device token's topics with the
    /// count of messages sent before it subscribed, and which messages a device token was given.
    /// </summary>
    public class PushState
    {
        public readonly List<(string Topic, JsonObject Message)> Sent = new List<(string, JsonObject)>();
        public readonly Dictionary<(string Token, string Topic), int> Subscribed = new Dictionary<(string, string), int>();
        public readonly Dictionary<string, HashSet<string>> Given = new Dictionary<string, HashSet<string>>();
    }

    public static class InboxEndpoints
    {
        public const int MessageNotFound = 2111;
        const int PreviewLength = 100;

        public static void Map(WebApplication app, GameState state)
        {
            app.MapGet("/api/v1/inbox", (HttpContext context, int offset, int count) =>
            {
                lock (state.Gate)
                {
                    var inbox = InboxOf(state, Server.CurrentUser(context));
                    var list = new JsonArray();
                    foreach (var message in inbox.Skip(Math.Max(0, offset)).Take(Math.Max(0, count)))
                    {
                        var item = MessageJson(message, context.Request);
                        string text = message.Text ?? "";
                        item["message_preview"] = text.Length > PreviewLength ? text.Substring(0, PreviewLength) : text;
                        list.Add(item);
                    }
                    return Reply.Ok(new JsonObject { ["messages"] = list, ["paginationTotal"] = inbox.Count.ToString() });
                }
            });

            // Reading a message of the support side marks it viewed.
            app.MapGet("/api/v1/inbox/{id}", (HttpContext context, string id) =>
            {
                lock (state.Gate)
                {
                    var user = Server.CurrentUser(context);
                    var message = InboxOf(state, user).FirstOrDefault(m => m.Id.ToString() == id);
                    if (message == null)
                    {
                        return Reply.Error(MessageNotFound, "Message not found");
                    }
                    if (message.CreatorUserId != user.Id.ToString() && message.ViewedAt == null)
                    {
                        message.ViewedAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    }
                    var row = MessageJson(message, context.Request);
                    row["message"] = message.Text;
                    return Reply.Ok(new JsonObject
                    {
                        ["message"] = new JsonObject { ["rows"] = new JsonArray(row), ["paginationTotal"] = 1 }
                    });
                }
            });

            // Body: CreateMessageRequest {shop_id, subject, message}, from the player to the support side.
            app.MapPut("/api/v1/inbox", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                string subject = Reply.Text(body, "subject");
                string text = Reply.Text(body, "message");
                lock (state.Gate)
                {
                    var user = Server.CurrentUser(context);
                    var shop = state.Shops.FirstOrDefault(s => s.UserId == user.Id && s.Id.ToString() == Reply.Text(body, "shop_id"));
                    if (shop == null)
                    {
                        return Reply.Error(ShopEndpoints.ShopNotFound, "Shop not found");
                    }
                    if (string.IsNullOrWhiteSpace(subject) || string.IsNullOrWhiteSpace(text))
                    {
                        return Reply.Error(Codes.MissingField, "Subject and message are required");
                    }
                    InboxOf(state, user).Add(new InboxMessage
                    {
                        Id = state.NextId(), ShopId = shop.Id, Subject = subject, Text = text,
                        CreatorUserId = user.Id.ToString(), Username = user.Username,
                        CreatedAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds()
                    });
                    return Reply.Ok(new JsonObject());
                }
            });

            // The support side writes to a player: {subject, message}.
            app.MapPost("/__support/inbox/{userId:int}", async (HttpContext context, int userId) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var user = state.Users.FirstOrDefault(u => u.Id == userId);
                    if (user == null)
                    {
                        return Results.NotFound();
                    }
                    var message = SupportMessage(state, Reply.Text(body, "subject"), Reply.Text(body, "message"));
                    InboxOf(state, user).Add(message);
                    return Results.Json(new { id = message.Id });
                }
            });

            app.MapGet("/news/system-updates.rss", () =>
            {
                var channel = new XElement("channel", new XElement("title", "System updates"));
                foreach (var news in state.CopyOf("system_news").AsArray())
                {
                    channel.Add(new XElement("item",
                        new XElement("title", (string)news["title"]),
                        new XElement("description", (string)news["description"]),
                        new XElement("pubDate", (string)news["pubDate"])));
                }
                return Results.Text(new XDocument(new XElement("rss", new XAttribute("version", "2.0"), channel)).ToString(), "application/rss+xml; charset=utf-8");
            });

            app.MapPost("/fcm.googleapis.com/fcm/send", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                string to = Reply.Text(body, "to");
                if (to == null || !to.StartsWith("/topics/"))
                {
                    return Results.BadRequest("\"to\" must name a topic: /topics/<name>");
                }
                lock (state.Gate)
                {
                    string id = state.NextId().ToString();
                    var message = new JsonObject { ["message_id"] = id, ["from"] = to };
                    if (body["notification"] != null) message["notification"] = body["notification"].DeepClone();
                    if (body["data"] != null) message["data"] = body["data"].DeepClone();
                    state.Pushes.Sent.Add((to.Substring("/topics/".Length), message));
                    return Results.Json(new { message_id = long.Parse(id) });
                }
            });

            // A token that subscribes again keeps its first subscription.
            app.MapPost("/iid.googleapis.com/iid/v1/{token}/rel/topics/{topic}", (string token, string topic) =>
            {
                lock (state.Gate)
                {
                    state.Pushes.Subscribed.TryAdd((token, topic), state.Pushes.Sent.Count);
                    return Reply.Json(new JsonObject());
                }
            });
            app.MapDelete("/iid.googleapis.com/iid/v1/{token}/rel/topics/{topic}", (string token, string topic) =>
            {
                lock (state.Gate)
                {
                    state.Pushes.Subscribed.Remove((token, topic));
                    return Reply.Json(new JsonObject());
                }
            });

            app.MapGet("/fcm.googleapis.com/__poll", (string token, string topics) =>
            {
                var subscribed = (topics ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
                lock (state.Gate)
                {
                    if (!state.Pushes.Given.TryGetValue(token ?? "", out var given))
                    {
                        given = state.Pushes.Given[token ?? ""] = new HashSet<string>();
                    }
                    var messages = new JsonArray();
                    var sent = state.Pushes.Sent;
                    for (int i = 0; i < sent.Count; i++)
                    {
                        if (subscribed.Contains(sent[i].Topic) && state.Pushes.Subscribed.TryGetValue((token ?? "", sent[i].Topic), out int before)
                            && i >= before && given.Add((string)sent[i].Message["message_id"]))
                        {
                            messages.Add(sent[i].Message.DeepClone());
                        }
                    }
                    return Reply.Json(new JsonObject { ["messages"] = messages });
                }
            });
        }

        /// <summary>The player's thread; on the first read it starts with data.json's inbox_messages.</summary>
        public static List<InboxMessage> InboxOf(GameState state, User user)
        {
            if (user.Inbox == null)
            {
                user.Inbox = new List<InboxMessage>();
                foreach (var welcome in state.Data["inbox_messages"].AsArray())
                {
                    user.Inbox.Add(SupportMessage(state, (string)welcome["subject"], (string)welcome["message"]));
                }
            }
            return user.Inbox;
        }

        static InboxMessage SupportMessage(GameState state, string subject, string text)
        {
            var support = state.Data["inbox_support"];
            return new InboxMessage
            {
                Id = state.NextId(), Subject = subject, Text = text,
                CreatorUserId = (string)support["user_id"], FirstName = (string)support["first_name"],
                LastName = (string)support["last_name"], Username = (string)support["username"],
                AvatarUrl = (string)support["avatar_url"], CreatedAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds()
            };
        }

        static JsonObject MessageJson(InboxMessage message, HttpRequest request)
        {
            return new JsonObject
            {
                ["id"] = message.Id.ToString(),
                ["shop_id"] = message.ShopId.ToString(),
                ["subject"] = message.Subject,
                ["is_viewed"] = message.ViewedAt == null ? "0" : "1",
                ["viewed_at"] = message.ViewedAt?.ToString(),
                ["creator_user_id"] = message.CreatorUserId,
                ["first_name"] = message.FirstName,
                ["last_name"] = message.LastName,
                ["username"] = message.Username,
                ["avatar_url"] = (string)Reply.WithServer(message.AvatarUrl == null ? null : JsonValue.Create(message.AvatarUrl), request),
                ["created_at"] = message.CreatedAt.ToString()
            };
        }
    }
}
