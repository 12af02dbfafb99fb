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
    }

    public class Shop
    {
        public int Id;
        public int UserId;
        public string Name;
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
