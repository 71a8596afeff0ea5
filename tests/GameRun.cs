using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LanroTra.Baskets;
using LanroTra.Fridge.Boxes;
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

        /// <summary>Drags on the nth basket and releases there: it hands a piece to the player.</summary>
        public void Pick(int basket)
        {
            Host.Player.Drag($"Basket(Clone)#{basket}", $"Basket(Clone)#{basket}");
            Wait(0.6f);
        }

        /// <summary>Taps the cell (x, y) of the fridge's box grid.</summary>
        public void Cell(int x, int y)
        {
            Host.Player.TapCell(x, y);
            Wait(0.5f);
        }

        /// <summary>
        /// Fills the fridge by play: at each free cell from the lower left, a piece is taken from the
        /// basket of the largest object that fits there and placed in that cell.
        /// </summary>
        public void FillByPlay()
        {
            BaseBoxGrid slot = UnityEngine.Object.FindObjectOfType<BaseBoxGrid>();
            bool Free(int x, int y) => x < slot.GetXLength() && y < slot.GetYLength() && slot.GetXYIndexValue(0, x, y) == 4;
            BasketController[] baskets = UnityEngine.Object.FindObjectsOfType<BasketController>();
            for (int y = 0; y < slot.GetYLength(); y++)
            for (int x = 0; x < slot.GetXLength(); x++)
            {
                if (!Free(x, y)) continue;
                int n = 1 + Enumerable.Range(0, baskets.Length)
                    .Where(i => baskets[i].BasketObjectData.InLevelCount > 0 && !baskets[i].canWatchRewardedVideo)
                    .Select(i => (i, size: baskets[i].GetBasketObject().GridData.GridSize))
                    .Where(b => Enumerable.Range(0, (int)b.size.x).All(dx => Enumerable.Range(0, (int)b.size.y).All(dy => Free(x + dx, y + dy))))
                    .OrderByDescending(b => b.size.x * b.size.y).First().i;
                Pick(n);
                Cell(x, y);
            }
        }

        public void Dispose()
        {
            Application.logMessageReceived -= Record;
            Engine.Reset();
        }
    }
}
