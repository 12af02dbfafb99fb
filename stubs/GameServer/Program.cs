// Stand-in for the game's backend server: serves it on the loopback address given with
// --urls (else GAME_SERVER_URL, else http://127.0.0.1:5080) until stopped.
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;

namespace GameServer
{
    /// <summary>
    /// Takes the first --urls value, spaced or after '=', else a non-empty GAME_SERVER_URL, then
    /// serves until shutdown.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var app = Server.Build(UrlFrom(args));
            app.Start();
            Console.WriteLine("GameServer listening on " + string.Join(", ", app.Urls));
            app.WaitForShutdown();
        }

        static string UrlFrom(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--urls" && i + 1 < args.Length)
                {
                    return args[i + 1];
                }
                if (args[i].StartsWith("--urls="))
                {
                    return args[i].Substring("--urls=".Length);
                }
            }
            string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            return string.IsNullOrEmpty(url) ? Server.DefaultUrl : url;
        }
    }
}
