// Stand-in for Firebase Cloud Messaging for Unity (Firebase, Firebase.Messaging). Subscribing to a
// topic relates the registration token to it with the push service (its Instance ID API):
//   POST (unsubscribing: DELETE) https://iid.googleapis.com/iid/v1/<token>/rel/topics/<topic>
// The device's push channel is a poll: while topics are subscribed, every 3 seconds (from
// Engine.OnFrame) it
//   GET https://fcm.googleapis.com/__poll?token=<registration token>&topics=<a,b,...>
// (topic names without the "/topics/" prefix)
// which the engine routes to the GameServer stand-in, answered
//   {"messages": [{"message_id", "from", "notification": {"title", "body"}?, "data": {"k": "v"}?}]}
// with the messages sent to those topics after this token subscribed that it has not been given
// yet. Each message is raised as MessageReceived on the main thread; the registration token is
// raised as TokenReceived once a listener is added.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available, UnavailableDisabled, UnavailableInvalid, UnavilableMissing, UnavailablePermission,
        UnavailableUpdaterequired, UnavailableUpdating, UnavailableOther,
    }

    /// <summary>The stand-in device has what Firebase needs (no Google Play services to check).</summary>
    public sealed class FirebaseApp
    {
        public static DependencyStatus CheckDependencies() => DependencyStatus.Available;
        public static Task FixDependenciesAsync() => Task.CompletedTask;
    }
}

namespace Firebase.Messaging
{
    public sealed class FirebaseNotification
    {
        public string Title { get; internal set; }
        public string Body { get; internal set; }
    }

    public sealed class FirebaseMessage
    {
        public string MessageId { get; internal set; }
        public string From { get; internal set; }
        public IDictionary<string, string> Data { get; internal set; } = new Dictionary<string, string>();
        public byte[] RawData { get; internal set; } = new byte[0];
        /// <summary>Null for a data-only message.</summary>
        public FirebaseNotification Notification { get; internal set; }
    }

    public sealed class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(FirebaseMessage msg) { Message = msg; }
        public FirebaseMessage Message { get; }
    }

    public sealed class TokenReceivedEventArgs : EventArgs
    {
        public TokenReceivedEventArgs(string token) { Token = token; }
        public string Token { get; }
    }

    public static class FirebaseMessaging
    {
        const float PollSeconds = 3;
        static readonly string token = "standin-" + Guid.NewGuid().ToString("N");
        static readonly List<string> topics = new List<string>();
        static readonly Queue<FirebaseMessage> undelivered = new Queue<FirebaseMessage>();
        static EventHandler<MessageReceivedEventArgs> messageReceived;
        static float nextPoll, pollStarted;
        static bool polling;
        static int pollGeneration;

        /// <summary>Messages that came before any listener wait for the first one, as the SDK keeps them.</summary>
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived
        {
            add { messageReceived += value; Hook(); Engine.Post(Deliver); }
            remove { messageReceived -= value; }
        }

        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add { Engine.Post(() => value(null, new TokenReceivedEventArgs(token))); }
            remove { }
        }

        /// <summary>A "/topics/" prefix is dropped, as the Android SDK does (the game passes "/topics/name").</summary>
        public static void Subscribe(string topic)
        {
            topic = TopicName(topic);
            if (!string.IsNullOrEmpty(topic) && !topics.Contains(topic)) topics.Add(topic);
            if (topics.Contains(topic)) Relate("POST", topic);
            Hook();
        }

        public static void Unsubscribe(string topic)
        {
            if (topics.Remove(TopicName(topic))) Relate("DELETE", TopicName(topic));
        }

        static void Relate(string method, string topic) =>
            WebLayer.Send(method, "https://iid.googleapis.com/iid/v1/" + token + "/rel/topics/" + Uri.EscapeDataString(topic), null, null, _ => { });

        static string TopicName(string topic) => topic != null && topic.StartsWith("/topics/") ? topic.Substring("/topics/".Length) : topic;

        static void Hook()
        {
            // Hooked again each time: Engine.Reset drops the frame's listeners.
            Engine.OnFrame -= Tick;
            Engine.OnFrame += Tick;
        }

        static void Tick()
        {
            // A poll whose reply was dropped is given up: at once after Engine.Reset, else after a minute.
            if (polling && pollGeneration == Engine.Generation && Time.realtimeSinceStartup - pollStarted < 60) return;
            if (topics.Count == 0 || Time.realtimeSinceStartup < nextPoll) return;
            polling = true;
            pollGeneration = Engine.Generation;
            pollStarted = Time.realtimeSinceStartup;
            var url = "https://fcm.googleapis.com/__poll?token=" + token + "&topics=" + Uri.EscapeDataString(string.Join(",", topics));
            WebLayer.Send("GET", url, null, null, reply =>
            {
                polling = false;
                nextPoll = Time.realtimeSinceStartup + PollSeconds;
                if (reply.error != null) { Debug.LogWarning("push poll failed: " + reply.error); return; }
                try
                {
                    foreach (var m in (JArray)JObject.Parse(reply.text)["messages"] ?? new JArray()) undelivered.Enqueue(Read((JObject)m));
                }
                catch (Exception e) when (e is JsonException || e is InvalidCastException) { Debug.LogWarning("push poll reply unreadable: " + e.Message); }
                Deliver();
            });
        }

        static void Deliver()
        {
            while (messageReceived != null && undelivered.Count > 0)
            {
                var message = undelivered.Dequeue();
                try { messageReceived(null, new MessageReceivedEventArgs(message)); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        static FirebaseMessage Read(JObject m)
        {
            var message = new FirebaseMessage { MessageId = (string)m["message_id"], From = (string)m["from"] };
            if (m["data"] is JObject data)
                message.Data = data.Properties().ToDictionary(p => p.Name, p => p.Value.Type == JTokenType.String ? (string)p.Value : p.Value.ToString(Formatting.None));
            if (m["notification"] is JObject n)
                message.Notification = new FirebaseNotification { Title = (string)n["title"], Body = (string)n["body"] };
            return message;
        }
    }
}
