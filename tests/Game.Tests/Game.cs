// Test helper: the GameServer stand-in in-process on a free loopback port, and the first scene
// loaded as the Player loads it, driven through the Player's commands.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public sealed class Game : IDisposable
    {
        public string Url { get; }
        public WebApplication Server { get; private set; }
        public GameServer.GameState State => GameServer.Server.State(Server);

        public Game(bool serverUp = true)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", Url);
            System.Environment.SetEnvironmentVariable("GAME_OUTSIDE_HOSTS", Url);
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            UnityEngine.Debug.Exceptions.Clear();
            if (serverUp) StartServer();
            Player.FirstScene.Load();
        }

        public void StartServer()
        {
            Server = GameServer.Server.Build(Url);
            Server.StartAsync().Wait();
        }

        public string Run(params string[] commands) =>
            string.Join("\n", commands.Select(Player.Commands.Run).Where(o => o.Length > 0));

        public string Show() => Player.Commands.Run("show");

        /// <summary>
        /// A registered player with a shop, made in the server stand-in's state (with what setup
        /// adds: a returning player's buildings, money, ...), logged in through the game's login
        /// form until MapScreen has loaded. Returns what `show` prints then.
        /// </summary>
        public string RegisteredPlayerOnMap(string email = "player@example.com", string password = "secret1",
            Action<GameServer.User, GameServer.Shop> setup = null)
        {
            lock (State.Gate)
            {
                var user = State.CreateUser();
                user.Email = email;
                user.Password = password;
                user.Username = email.Split('@')[0];
                var shop = new GameServer.Shop { Id = State.NextId(), UserId = user.Id, Name = "My Store", TempDomain = "mystore.example.com" };
                State.Shops.Add(shop);
                setup?.Invoke(user, shop);
            }
            return LogIn(email, password);
        }

        /// <summary>From the WelcomeScreen, through the game's login form, until MapScreen has loaded.</summary>
        public string LogIn(string email, string password = "secret1")
        {
            Run("wait", "call WelcomeScreen.OnLoginClick",
                "set LoginFormScreen.emailInputField " + email, "set LoginFormScreen.passwordInputField " + password,
                "call LoginFormScreen.OnLoginClick", "wait", "wait");
            return Show();
        }

        public void Dispose()
        {
            Engine.Reset();
            Server?.StopAsync().Wait();
            Server?.DisposeAsync().AsTask().Wait();
        }
    }
}
