// The start: loads the first scene, runs the frame loop, and reads typed commands from standard
// input (a script of commands can be piped in). Debug.Log goes to standard error. GAME_DATA_PATH
// sets the device's data folder (PlayerPrefs and the like).
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.Error.WriteLine("game server: " + UnityEngine.Networking.WebLayer.GameServerUrl);
            var dataPath = System.Environment.GetEnvironmentVariable("GAME_DATA_PATH");
            if (!string.IsNullOrEmpty(dataPath)) Application.persistentDataPath = dataPath;
            FirstScene.Load();
            Engine.RunFrame();
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            while (!Application.QuitRequested && !lines.IsCompleted)
            {
                if (lines.TryTake(out var line, 15))
                {
                    var output = Commands.Run(line);
                    if (output.Length > 0) Console.WriteLine(output);
                    Console.Out.Flush();
                }
                else Engine.RunFrame();
            }
            return 0;
        }
    }
}
