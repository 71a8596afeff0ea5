using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Boots the host's scenes with an empty data folder of its own and records the log.</summary>
    public sealed class GameRun : IDisposable
    {
        public string DataDir { get; }
        public List<string> Log { get; } = new List<string>();

        public GameRun(string dataDir = null)
        {
            DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
            Debug.Output = null;
            Application.logMessageReceived += Record;
            Host.Scenes.Boot();
        }

        private void Record(string message, string stack, LogType type) =>
            Log.Add(type == LogType.Log ? message : type + ": " + message);

        public void Wait(float seconds) => Engine.Run(seconds);

        /// <summary>A run three seconds in: the level built and playing.</summary>
        public static GameRun Playing(string dataDir = null)
        {
            var run = new GameRun(dataDir);
            run.Wait(3);
            return run;
        }

        /// <summary>Taps the named object and lets half a second pass.</summary>
        public string Tap(string name)
        {
            string said = Host.Player.Tap(name);
            Wait(0.5f);
            return said;
        }

        public string Show() => Host.Player.Show();

        public void Dispose()
        {
            Application.logMessageReceived -= Record;
            Engine.Reset();
        }
    }
}
