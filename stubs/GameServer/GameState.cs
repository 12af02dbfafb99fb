// Stand-in for the game backend's storage: what the server stand-in holds for one run, in memory.
// Catalog and reference data come from data.json; users, tokens and shops are made by requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class User
    {
        public int Id;
        /// <summary>Null while the user is anonymous.</summary>
        public string Email;
        public string Password;
        public string Username;
        /// <summary>Linked social accounts: network name (SocialNetworkType) to the id there.</summary>
        public Dictionary<string, string> SocialIds = new Dictionary<string, string>();
        public int LevelId;
        public int XpBalance;
        public int SmBalance;

        public bool IsAnonymous => Email == null;
        /// <summary>The city map: buildings, seen level, daily bonus, tracked actions (MapEndpoints).</summary>
        public MapState Map = new MapState();
        /// <summary>Achievements, missions, tutorials seen, profile and avatar (ProgressEndpoints).</summary>
        public ProgressState Progress = new ProgressState();
        /// <summary>E-mail confirmation, contacts and campaigns (NewsletterEndpoints).</summary>
        public NewsletterState Newsletter = new NewsletterState();
        /// <summary>The inbox thread with the support side (InboxEndpoints); null until first read.</summary>
        public List<InboxMessage> Inbox;
        /// <summary>Social towers' follower counts and tokens, academy videos watched (SocialEndpoints).</summary>
        public SocialState Social = new SocialState();
    }

    /// <summary>A token a sign-in stand-in issued: the network (SocialNetworkType name), the user's id there.</summary>
    public class SocialToken
    {
        public string Network;
        public string UserId;
        /// <summary>Twitter's token secret; null for the others.</summary>
        public string Secret;
        /// <summary>The e-mail the network gives with this token, or null (Facebook without the email permission).</summary>
        public string Email;
        public List<string> Permissions = new List<string>();
    }

    public class Shop
    {
        public int Id;
        public int UserId;
        public string Name;
        public string TempDomain;
        /// <summary>The other fields the game sent for the shop (font, logo, theme...), as last sent.</summary>
        public JsonObject Fields = new JsonObject();
        /// <summary>The chosen categories: category id to its chosen subcategories' ids and margin coefficients.</summary>
        public Dictionary<string, Dictionary<string, string>> Categories = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>Ids of the products the player took out of the store.</summary>
        public HashSet<string> DisabledProducts = new HashSet<string>();
        /// <summary>The sales the shop's web store reported, oldest first (AnalyticsEndpoints).</summary>
        public List<Sale> Sales = new List<Sale>();
        /// <summary>Its payment methods, withdrawals and order shipments (WalletEndpoints).</summary>
        public Wallet Wallet = new Wallet();
    }

    /// <summary>Counts the requests received per path, and keeps them in order.</summary>
    public class RequestLog
    {
        readonly object gate = new object();
        readonly Dictionary<string, int> counts = new Dictionary<string, int>();
        readonly List<string> entries = new List<string>();

        public void Add(string method, string path)
        {
            lock (gate)
            {
                counts[path] = Count(path) + 1;
                entries.Add(method + " " + path);
            }
        }

        public int Count(string path)
        {
            lock (gate)
            {
                return counts.TryGetValue(path, out int n) ? n : 0;
            }
        }

        public Dictionary<string, int> Counts()
        {
            lock (gate)
            {
                return new Dictionary<string, int>(counts);
            }
        }

        /// <summary>"METHOD /path" for each request, oldest first.</summary>
        public List<string> Entries()
        {
            lock (gate)
            {
                return new List<string>(entries);
            }
        }
    }

    /// <summary>
    /// Handlers lock Gate while they read or change users, tokens or shops.
    /// </summary>
    public class GameState
    {
        public readonly object Gate = new object();
        public readonly RequestLog Log = new RequestLog();
        /// <summary>The parsed data.json; handlers send clones of its parts.</summary>
        public readonly JsonObject Data;

        public readonly List<User> Users = new List<User>();
        public readonly List<Shop> Shops = new List<Shop>();
        readonly Dictionary<string, User> tokens = new Dictionary<string, User>();
        /// <summary>Access tokens the sign-in stand-ins issued, by token.</summary>
        public readonly Dictionary<string, SocialToken> SocialTokens = new Dictionary<string, SocialToken>();
        /// <summary>The e-mails a reset-password link was sent to, in order (the mail service's part).</summary>
        public readonly List<string> PasswordResetMails = new List<string>();
        /// <summary>The push service's messages per topic (InboxEndpoints).</summary>
        public readonly PushState Pushes = new PushState();
        /// <summary>The Piwik stand-in's key and the visits it tracked (AnalyticsEndpoints).</summary>
        public readonly PiwikState Piwik = new PiwikState();
        /// <summary>The posts the outside social networks received, and the share links' short codes (SocialEndpoints).</summary>
        public readonly List<SocialPost> SocialPosts = new List<SocialPost>();
        public readonly Dictionary<string, string> ShortLinks = new Dictionary<string, string>();
        int lastId;

        public GameState(JsonObject data)
        {
            Data = data;
        }

        /// <summary>A copy of one top-level part of data.json, or null.</summary>
        public JsonNode CopyOf(string key)
        {
            lock (Gate)
            {
                return Data[key]?.DeepClone();
            }
        }

        public static GameState Load(string dataPath)
        {
            return new GameState(JsonNode.Parse(File.ReadAllText(dataPath)).AsObject());
        }

        public int NextId()
        {
            return ++lastId;
        }

        /// <summary>A new anonymous user with the level and balances data.json gives new users.</summary>
        public User CreateUser()
        {
            var start = Data["new_user"];
            var user = new User
            {
                Id = NextId(),
                LevelId = (int)start["level_id"],
                XpBalance = (int)start["xp_balance"],
                SmBalance = (int)start["sm_balance"]
            };
            Users.Add(user);
            return user;
        }

        /// <summary>A new token for the user; the user's earlier tokens stay valid.</summary>
        public string IssueToken(User user)
        {
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = user;
            return token;
        }

        public User FindUserByToken(string token)
        {
            return token != null && tokens.TryGetValue(token, out User user) ? user : null;
        }

        /// <summary>By e-mail (any case) or user name.</summary>
        public User FindUserByLogin(string login)
        {
            if (string.IsNullOrEmpty(login))
            {
                return null;
            }
            return Users.FirstOrDefault(u => string.Equals(u.Email, login, StringComparison.OrdinalIgnoreCase))
                ?? Users.FirstOrDefault(u => u.Email != null && u.Username == login);
        }
    }
}
