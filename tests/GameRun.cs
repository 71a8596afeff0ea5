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

        public string Show() => Host.Player.Show();

        public void Dispose()
        {
            Application.logMessageReceived -= Record;
            Engine.Reset();
        }
    }
}
