/*
 * Checks the fridge. Shelf boxes fly into the single slot and back, the door buttons toggle, and
 * filling all 25 cells wins and starts the next level empty. It also checks BaseBoxGrid's rules
 * for index, side, occupancy and nearest free cell. Slot and Boxes look objects up again on each
 * use, so they follow the current run's scene. A rewarded box is checked by reading its private
 * isRewardedWatched field through reflection when the ad's log line arrives.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LanroTra.Fridge.Boxes;
using LanroTra.Fridge.Boxes.RewardedBoxes;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Levels;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FridgeTests
    {
        private static BaseBoxGrid Slot => Object.FindObjectOfType<BaseBoxGrid>();

        private static BoxConroller[] Boxes => Object.FindObjectsOfType<BoxConroller>();

        [Fact]
        public void TappedShelfBox_FliesIntoTheEmptySlot_AndATapSendsItBack()
        {
            using var run = GameRun.Playing();
            BoxConroller first = Boxes[0], second = Boxes[1];
            Vector3 shelf = first.transform.position;

            Host.Player.Tap("Box(Clone)#1");
            run.Wait(1);
            Assert.True(first.IsBoxActive);
            // An active box sits 5.5 across and 2 up from the first cell of the slot.
            Assert.Equal(Slot.grids[0, 0, 0].WorldPosition + new Vector3(5.5f, 2, 0), first.transform.position);

            // The slot is taken, so the other box stays on the shelf.
            Host.Player.Tap("Box(Clone)#2");
            run.Wait(1);
            Assert.False(second.IsBoxActive);

            Host.Player.Tap("Box(Clone)#1");
            run.Wait(1);
            Assert.False(first.IsBoxActive);
            // Sent back, the box returns exactly to the shelf position taken before the first tap.
            Assert.Equal(shelf, first.transform.position);
        }

        [Fact]
        public void Door_OpensAndCloses_AndOpensAgain()
        {
            using var run = GameRun.Playing();
            // Open, close and open again, with a wait of 2 after each. At the end Open is disabled
            // and Close is enabled.
            foreach (string button in new[] { "OpenButton", "CloseButton", "OpenButton" })
            {
                Host.Player.Tap(button);
                run.Wait(2);
            }

            string screen = run.Show();
            Assert.Contains("fridge door open", screen);
            Assert.Contains("button OpenButton (disabled)", screen);
            Assert.DoesNotContain("button CloseButton (disabled)", screen);
        }

        [Fact]
        public void FillingEveryCell_CountsUp_AndWinsTheLevel()
        {
            using var run = GameRun.Playing();
            Assert.Contains("fill FridgeSlot: 0 of 25", run.Show());

            for (int x = 0; x < 5; x++)
            for (int y = 0; y < 5; y++)
            {
                // GamesWon stays 0 through every mark up to the 25th and is 1 straight after it.
                // IsGameWon is checked only after a short wait.
                Assert.Equal(0, GameStateSystem.Instance.GamesWon);
                Slot.OccupySet(x, y, 0, true);
            }
            Assert.Equal(1, GameStateSystem.Instance.GamesWon);
            run.Wait(0.5f);
            Assert.True(GameStateSystem.Instance.IsGameWon);

            // The next level is built with an empty fridge.
            run.Wait(4);
            Assert.Equal(2, LevelSystem.Instance.CurrentLevelNumber);
            Assert.Contains("fill FridgeSlot: 0 of 25", run.Show());
        }

        [Fact]
        public void Cells_IndexSideAndOccupancyRules()
        {
            using var run = GameRun.Playing();
            BaseBoxGrid slot = Slot;

            // Index: the nearest cell of the first layer, x across and y up.
            Assert.Equal((3, 1), slot.GetIndex(0, slot.grids[3, 1, 0].WorldPosition + new Vector3(0.3f, -0.3f, 0)));
            // A point far outside the grid gives the far corner (4, 4).
            Assert.Equal((4, 4), slot.GetIndex(0, new Vector3(9, 20, 0)));

            // Side: the side collider that holds the point, numbered from 2 in order (one behind
            // each cell, row by row), else 0; or the nearest one.
            Assert.Equal(3, slot.GetSide(new Vector3(1.5f, 4.5f, 4.75f)));
            // The same x and y at z 3 lie in no side collider, so 0. GetClosestSide then picks the
            // nearest side for a point in none, here 15.
            Assert.Equal(0, slot.GetSide(new Vector3(1.5f, 4.5f, 3)));
            Assert.Equal(15, slot.GetClosestSide(new Vector3(3.5f, 6.5f, 4)));

            // Occupancy: a cell counts once however often it is marked, and freeing it takes it back.
            Assert.Equal(4, slot.GetXYIndexValue(0, 2, 2));
            slot.SetXYIndex(0, 2, 2, 17);
            Assert.True(slot.GetXYIndexValue(0, 2, 2, 17));
            slot.OccupySet(2, 2, 0, true);
            slot.OccupySet(2, 2, 0, true);
            // The layer sum counts filled layers by their number, so the first layer adds nothing.
            Assert.Equal((1, 0), (slot.FilledGridCount, slot.GetOccupiedZSum(2, 2)));
            slot.OccupySet(2, 2, 0, false);
            Assert.Equal(0, slot.FilledGridCount);
            // Index (2, 2) of layer 0, taken from the slot's local space to world space, lands at
            // (2.5, 6.5, 4.5).
            Assert.Equal(new Vector3(2.5f, 6.5f, 4.5f), slot.transform.TransformPoint(slot.GetPositionFromIndex(0, 2, 2)));
        }

        [Fact]
        public void ABoxSentBack_LandsOnItsShelfSpot_WhereverItsShelfStands()
        {
            using var run = GameRun.Playing();
            BoxConroller box = Boxes[0];
            // The shelf is moved one unit along x before the box leaves, and the box must come
            // back to the moved spot.
            box.transform.parent.position += new Vector3(1, 0, 0);
            Vector3 shelf = box.transform.position;
            for (int n = 0; n < 2; n++)
            {
                Host.Player.Tap("Box(Clone)#1");
                run.Wait(1);
            }
            Assert.Equal(shelf, box.transform.position);
        }

        [Fact]
        public void ARewardedBox_IsUnlockedOnlyOnceItsAdIsWatched()
        {
            using var run = GameRun.Playing();
            // A bare RewardedBoxRenderController on a new GameObject. The log handler reads its
            // private flag at the moment the ad's log line is written.
            var chain = new GameObject("Chain").AddComponent<RewardedBoxRenderController>();
            FieldInfo watched = typeof(RewardedBoxRenderController).GetField("isRewardedWatched", BindingFlags.Instance | BindingFlags.NonPublic);
            bool watchedWhenShown = true;
            void OnShown(string message, string stack, LogType type)
            {
                if (message.StartsWith("Rewarded ad shown")) watchedWhenShown = (bool)watched.GetValue(chain);
            }
            Application.logMessageReceived += OnShown;
            chain.ShowRewardedAd();
            Application.logMessageReceived -= OnShown;
            // False at that moment means the flag is set only after the ad is shown. True after
            // the call means it was set in the end.
            Assert.False(watchedWhenShown);
            Assert.True((bool)watched.GetValue(chain));
        }

        [Fact]
        public void TheNearestFreeCell_IsSoughtOnlyInTheRowsAndColumnsNamed()
        {
            using var run = GameRun.Playing();
            BaseBoxGrid slot = Slot;
            // Searching from cell (0, 0) in the allowed entry (2, 0) only gives (2, 0). An allowed
            // entry outside the 5 by 5 grid gives (-1, -1).
            Assert.Equal((2, 0), slot.GetGridIndexes(slot.grids[0, 0, 0].WorldPosition, new List<(int, int)> { (2, 0) }));
            Assert.Equal((-1, -1), slot.GetGridIndexes(slot.grids[0, 0, 0].WorldPosition, new List<(int, int)> { (9, 9) }));
        }
    }
}
