using System;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>The start's scene on the stand-in's loop, against the server stand-in run in this process.</summary>
    public static class GameScene
    {
        static Server server;

        public static void Start()
        {
            if (server == null)
            {
                Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".json"));
                server = Server.Start(Settings.FromAddrFile());
            }
            PlayerLoop.Reset();
            Program.BuildScene();
            PlayerLoop.Step();
        }

        public static string Do(string command) => GameConsole.Execute(command);

        /// <summary>Runs the loop until what the command path shows contains text.</summary>
        public static bool Shows(string path, string text, float seconds = 5) =>
            PlayerLoop.RunUntil(() => Do("show " + path).Contains(text), seconds);
    }
}
