/*
 * These tests play levels through the GameRun host to cover baskets, placing pieces on the opened
 * box's grid, and the tile strip that mirrors the baskets. Play starts a run, advances to the
 * requested level by setting the level index and winning, and then opens a box so that its cells
 * accept pieces. Pieces come from a basket with Pick(n) or straight from Hold, which sends an
 * ObjectPickEvent built from the ObjectDatas resource. Cell(x, y) puts the held piece down or
 * takes back the one already there. Checks read the grid's counters and values, basket counts,
 * game-state totals, events caught by local handlers, and the text that run.Show() renders.
 */
using System.Linq;
using System.Reflection;
using LanroTra.Baskets;
using LanroTra.Baskets.UIBasket;
using LanroTra.Fridge.Boxes;
using LanroTra.Grid.Events;
using LanroTra.Level;
using LanroTra.Level.Events;
using LanroTra.ObjectToFill.Events;
using LanroTra.ObjectToFill.Place;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Publishing.RemoteConfig;
using Host;
using LanroTra.UI.UIGrid;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BasketTests
    {
        /// <summary>
        /// FindObjectOfType returns the first BaseBoxGrid found, which here is the opened box's
        /// grid.
        /// </summary>
        private static BaseBoxGrid Slot => Object.FindObjectOfType<BaseBoxGrid>();

        /// <summary>
        /// n is 1-based and follows the order FindObjectsOfType returns. Basket(1) is element 0.
        /// </summary>
        private static BasketController Basket(int n) => Object.FindObjectsOfType<BasketController>()[n - 1];

        /// <summary>
        /// Starts play on the given level (winning the one before it) with a box opened into the
        /// fridge, so its cells take objects.
        /// </summary>
        private static GameRun Play(int level = 1)
        {
            var run = GameRun.Playing();
            // Play(3), for example, sets the index to 2 and wins, so play moves on to level 3.
            // Four seconds of game time let the next level load before the box is tapped.
            if (level > 1)
            {
                LevelSystem.Instance.SetLevelIndex(level - 1);
                GameStateSystem.Instance.WinGame();
                run.Wait(4);
            }
            Host.Player.Tap("Box(Clone)#1");
            run.Wait(1);
            return run;
        }

        /// <summary>Puts an object of the kind in hand, as a basket hands it out.</summary>
        private static void Hold(ObjectType type)
        {
            // The piece comes from the level data instead of a basket, so no basket count goes
            // down.
            var prefab = Resources.Load<ObjectDatas>("Levels/ObjectDatas").BasketObjects.Find(b => b.ObjectType == type);
            EventManager.Send(ObjectPickEvent.Create(prefab, Vector3.zero));
        }

        [Fact]
        public void ReleasingOnAPickedBasket_HandsItsPieceToThePlayer()
        {
            using var run = Play();
            ObjectType type = Basket(1).GetBasketObject().ObjectType;

            run.Pick(1);

            string screen = run.Show();
            Assert.Contains("in hand: " + type, screen);
            // The first basket starts with 25 pieces, as the strip's x25 shows, and taking one
            // leaves 24.
            Assert.Equal(24, Basket(1).BasketObjectData.InLevelCount);

            // Picking another basket sends the held piece back to its own.
            run.Pick(2);
            Assert.Contains("in hand: " + Basket(2).GetBasketObject().ObjectType, run.Show());
            // The first basket is back to 25 once its piece returns, while the second has lost the
            // one now in hand.
            Assert.Equal((25, 5), (Basket(1).BasketObjectData.InLevelCount, Basket(2).BasketObjectData.InLevelCount));
        }

        [Fact]
        public void TappedCells_TakeTheObjectInHand_AndATappedObjectGoesBackToItsBasket()
        {
            using var run = Play();
            run.Pick(1);
            run.Cell(2, 3);

            Assert.Equal(1, Slot.FilledGridCount);
            Assert.Contains("placed", run.Show());
            Assert.Contains("in hand: nothing", run.Show());

            // Tapping an occupied cell with an empty hand takes the piece off and sends it home.
            // The cell then reads 4, the same value this file expects of free cells elsewhere.
            run.Cell(2, 3);
            Assert.Equal(0, Slot.FilledGridCount);
            Assert.Equal(4, Slot.GetXYIndexValue(0, 2, 3));
            Assert.Equal(25, Basket(1).BasketObjectData.InLevelCount);
        }

        [Fact]
        public void Placing_FillsTheFootprint_BesideOthers_ButNotOverTheEdgeOrAnotherObject()
        {
            using var run = Play();
            BaseBoxGrid slot = Slot;

            // A 2 x 1 object fills its two cells.
            Hold(ObjectType.Eggs6);
            // A 2 x 1 held at (1, 1) covers (1, 1) and (2, 1). Both cells get one value, and (3,
            // 1) stays free.
            run.Cell(1, 1);
            Assert.Equal((2, 4), (slot.FilledGridCount, slot.GetXYIndexValue(0, 3, 1)));
            Assert.Equal(slot.GetXYIndexValue(0, 1, 1), slot.GetXYIndexValue(0, 2, 1));

            // A 2 x 2 object does not fit past the edge or over the 2 x 1: nothing is placed, the
            // footprint flashes and the hand is empty again.
            Hold(ObjectType.Pizza);
            // TapCell is used here in place of Cell so that the 0.3-second wait can catch the
            // flash on (4, 4). A 2 x 2 anchored there would run past the 5 x 5 grid. One more
            // second clears the flash.
            Host.Player.TapCell(4, 4);
            run.Wait(0.3f);
            Assert.True(slot.grids[4, 4, 0].isGridTargetted);
            run.Wait(1);
            Assert.False(slot.grids[4, 4, 0].isGridTargetted);
            Hold(ObjectType.Pizza);
            // At (0, 0) the 2 x 2 would cover (1, 1), which the eggs already fill, so the count
            // stays at 2.
            run.Cell(0, 0);
            Assert.Equal(2, slot.FilledGridCount);
            Assert.Contains("in hand: nothing", run.Show());

            // Right beside it, it fits.
            Hold(ObjectType.Pizza);
            // From (3, 1) it covers (3, 1), (4, 1), (3, 2) and (4, 2): 2 + 4 = 6 filled cells.
            run.Cell(3, 1);
            Assert.Equal(6, slot.FilledGridCount);

            // Taking the 2 x 1 out frees both of its cells.
            run.Cell(1, 1);
            // Removing the 2 x 1 takes the count from 6 to 4 and frees both of its cells.
            Assert.Equal((4, 4, 4), (slot.FilledGridCount, slot.GetXYIndexValue(0, 1, 1), slot.GetXYIndexValue(0, 2, 1)));
        }

        [Fact]
        public void FillingTheFridgeByPlay_WinsAndOpensTheNextLevel()
        {
            using var run = Play();
            // All 25 cells take a piece from the first basket, one per tap, which uses up its 25
            // pieces.
            for (int y = 0; y < 5; y++)
            for (int x = 0; x < 5; x++)
            {
                run.Pick(1);
                run.Cell(x, y);
            }

            Assert.Equal(1, GameStateSystem.Instance.GamesWon);
            run.Wait(4);
            Assert.Contains("level 2 level_2 ready", run.Show());
        }

        [Fact]
        public void RunningOutOfBaskets_IsReportedWinnable_AndWithARewardedBasketTheLevelIsLost()
        {
            // The same scene runs twice in a row, first without and then with the rewarded-basket
            // flag.
            foreach (bool rewarded in new[] { false, true })
            {
                // The third level's five baskets, left one piece each.
                using var run = Play(3);
                // Leaving one piece in each basket lets the five placements below empty every
                // basket.
                for (int n = 1; n <= 5; n++)
                    Basket(n).SetInLevelCount(1);
                int winnable = 0;
                void OnWinnable(LevelWinnableEvent e) => winnable++;
                EventManager.RegisterHandler<LevelWinnableEvent>(OnWinnable);
                if (rewarded)
                    EventManager.Send(IsRewardedBasketEvent.Create(true));

                // These are the cells the five pieces are placed on, one for each basket in order.
                var cells = new[] { (0, 0), (3, 0), (2, 2), (0, 3), (3, 3) };
                for (int n = 1; n <= cells.Length; n++)
                {
                    run.Pick(n);
                    run.Cell(cells[n - 1].Item1, cells[n - 1].Item2);
                }
                run.Wait(0.5f);
                EventManager.UnregisterHandler<LevelWinnableEvent>(OnWinnable);

                // Without a rewarded basket, running out is reported once as winnable and nothing
                // fails. With one, no winnable event comes and the level counts as failed.
                Assert.Equal(rewarded ? 0 : 1, winnable);
                Assert.Equal(rewarded ? 1 : 0, GameStateSystem.Instance.GamesFailed);
            }
        }

        [Fact]
        public void Strip_ShowsATilePerBasket_ATappedTileIsSelected_AndAPlacedPieceLowersItsCount()
        {
            using var run = Play();
            Assert.Equal(Object.FindObjectsOfType<BasketController>().Length, Object.FindObjectsOfType<Tile>().Length);
            ObjectType first = Basket(1).GetBasketObject().ObjectType;
            // The trailing newline requires that the line does not go on to say ", selected".
            Assert.Contains($"tile {first}: x25\n", run.Show());
            Tile selected = null;
            void OnSelected(UIBasketSelectedEvent e) => selected = e.SelectedTile;
            EventManager.RegisterHandler<UIBasketSelectedEvent>(OnSelected);

            run.Tap("UI BASKET#4");
            // Tapping the fourth tile sends no selection event, so the handler's tile stays null.
            Assert.Null(selected);
            run.Tap("UI BASKET#1");
            EventManager.UnregisterHandler<UIBasketSelectedEvent>(OnSelected);
            Assert.Same(Object.FindObjectsOfType<Tile>()[0], selected);
            Assert.Contains($"tile {first}: x25, selected", run.Show());

            run.Pick(1);
            run.Cell(0, 0);
            // Placing one piece from the selected tile's basket takes its count from 25 to 24 and
            // keeps the selection.
            Assert.Contains($"tile {first}: x24, selected", run.Show());
        }

        [Fact]
        public void TwoBasketsOfOneGrocery_KeepTheirOwnCounts_AndATappedTileIsTheOnlyOneSelected()
        {
            // Seed 1 makes the first level's layout repeatable, and in that layout the second and
            // third baskets hold the same grocery.
            Random.InitState(1);
            using var run = Play();
            // The seeded first level: its second and third baskets hold one grocery.
            ObjectType type = Basket(2).GetBasketObject().ObjectType;
            Assert.Equal(type, Basket(3).GetBasketObject().ObjectType);

            run.Pick(2);
            run.Cell(0, 0);
            run.Pick(3);
            run.Cell(2, 0);
            // The third basket's piece goes back to it.
            run.Cell(2, 0);
            Assert.Equal((5, 4), (Basket(2).BasketObjectData.InLevelCount, Basket(3).BasketObjectData.InLevelCount));
            Assert.Contains($"tile {type}: x5, selected\ntile {type}: x4\n", run.Show());

            run.Tap("UI BASKET#3");
            // Exactly one strip line may end in ", selected", which shows that tapping the third
            // tile moved the selection away from the one selected before.
            Assert.Single(run.Show().Split('\n'), l => l.StartsWith("tile ") && l.EndsWith(", selected"));
            Assert.Contains($"tile {type}: x4, selected", run.Show());
        }

        [Fact]
        public void RewardedBasket_OpensOnAnAd_ItsTileFollowsIt_ItsPiecesFillTheLevel_AndWithoutItRunningOutLosesTheLevel()
        {
            // The level plays twice, first with the ad watched and then without it.
            foreach (bool watched in new[] { true, false })
            {
                // The fourth level: one basket of 21 single pieces and a rewarded basket.
                using var run = Play(4);
                Assert.Contains("Viewer Viewer x4 locked, opens on an ad", run.Show());
                if (watched)
                {
                    // Picking the locked basket shows a rewarded ad, and one second of game time
                    // lets the basket open.
                    run.Pick(4);
                    Assert.Contains(run.Log, l => l.StartsWith("Rewarded ad shown"));
                    run.Wait(1);
                    // Its tile follows it open: the object it hosts, and the pieces taken and put back.
                    string tile = $"tile {Basket(4).GetBasketObject().ObjectType}: x";
                    // The tile reads x4 once the basket opens, x3 with one piece in hand, and x4
                    // again after that piece is placed and taken back.
                    Assert.Contains(tile + "4", run.Show());
                    run.Pick(4);
                    string screen = run.Show();
                    Assert.DoesNotContain("locked", screen);
                    Assert.DoesNotContain("in hand: nothing", screen);
                    Assert.Contains(tile + "3", screen);
                    run.Cell(0, 0);
                    run.Cell(0, 0);
                    Assert.Contains(tile + "4", run.Show());
                    run.FillByPlay();
                    Assert.Equal(1, GameStateSystem.Instance.GamesWon);
                    continue;
                }
                // x < 3 || y < 3 selects 25 - 4 = 21 cells, one for each single piece. The 2 x 2
                // block from (3, 3) to (4, 4) stays empty, and with the baskets spent the level is
                // lost.
                for (int y = 0; y < 5; y++)
                for (int x = 0; x < 5; x++)
                    if (x < 3 || y < 3)
                    {
                        run.Pick(1);
                        run.Cell(x, y);
                    }
                run.Wait(1);
                Assert.Equal(1, GameStateSystem.Instance.GamesFailed);
                Assert.Contains("window GameFailedWindow", run.Show());
            }
        }

        [Fact]
        public void PiecesTakenAndPlacedAgain_ReuseThePooledObject()
        {
            using var run = Play();
            // Three rounds of placing and taking back, then one more placement, must all reuse a
            // single pooled object.
            for (int n = 0; n < 3; n++)
            {
                run.Pick(1);
                run.Cell(0, 0);
                run.Cell(0, 0);
            }
            run.Pick(1);
            run.Cell(0, 0);
            Assert.Contains("pool ObjectPool: 1 objects, 1 in use", run.Show());
        }

        [Fact]
        public void AnEmptyBasketsPulseStartedAgain_EndsAtItsSize_AndABasketBuiltWithoutAnObjectLetsItPass()
        {
            using var run = Play();
            BasketController empty = Basket(4);
            Vector3 size = empty.transform.localScale;
            // Its pulse plays again while it still plays.
            EventManager.Send(ObjectNotExistEvent.Create(empty.GetObjectID()));
            run.Wait(0.2f);
            EventManager.Send(ObjectNotExistEvent.Create(empty.GetObjectID()));
            run.Wait(1);
            Assert.Equal(size, empty.transform.localScale);

            // A basket created from null, followed by the same event, passes as long as no
            // exception is thrown.
            BasketController.Create(null);
            EventManager.Send(ObjectNotExistEvent.Create(empty.GetObjectID()));
        }

        [Fact]
        public void WithImprovedInput_AnObjectIsTriedAtTheTappedCell_AndOneThatDoesNotFitThereGoesBack()
        {
            using var run = Play();
            // This changes the ImprovedInput default on the loaded RemoteConfigDefaults asset to
            // "true".
            Resources.Load<RemoteConfigDefaults>("Settings/RemoteConfigDefaults").Values.Find(v => v.key == "ImprovedInput").value = "true";
            Hold(ObjectType.Pizza);
            // A 2 x 2 at (3, 2) fills (3, 2) to (4, 3). The pizza at (2, 1) overlaps its corner,
            // and the eggs at (2, 3) land on one of its cells.
            run.Cell(3, 2);

            // Over a corner of the first (of its kind), then over one of its cells (of another kind).
            Hold(ObjectType.Pizza);
            run.Cell(2, 1);
            Hold(ObjectType.Eggs6);
            run.Cell(2, 3);

            string screen = run.Show();
            // Only the first pizza stays: 4 cells are filled, (0, 0) is still free, exactly one
            // placed line is shown, and the hand is empty again.
            Assert.Equal((4, 4), (Slot.FilledGridCount, Slot.GetXYIndexValue(0, 0, 0)));
            Assert.Single(screen.Split('\n'), l => l.StartsWith("placed "));
            Assert.Contains("in hand: nothing", screen);
        }

        [Fact]
        public void AFootprintThreeCellsWide_OnTheEdgeRow_HasItsNeighboursCheckedInsideTheGrid()
        {
            using var run = Play();
            var manager = Object.FindObjectOfType<ObjectSpawnManager>();
            // IsUnderFilled is private, so it is reached by reflection. Its arguments are the
            // layer 0, the footprint's x and y ranges, its corner, and the grid.
            var isUnderFilled = typeof(ObjectSpawnManager).GetMethod("IsUnderFilled", BindingFlags.Instance | BindingFlags.NonPublic);
            // Along the bottom, top, left and right edges of the empty 5 x 5 grid.
            foreach (var (x0, x1, y0, y1) in new[] { (0, 3, 0, 1), (2, 5, 4, 5), (0, 1, 0, 3), (4, 5, 2, 5) })
                Assert.Equal(false, isUnderFilled.Invoke(manager, new object[] { 0, x0, x1, y0, y1, (x0, y0), Slot }));
        }

        [Fact]
        public void IconPanel_WithFewerVisibleColumnsThanItsGrid_LaysOutTheLevelsIcons()
        {
            using var run = GameRun.Playing();
            var panel = Object.FindObjectOfType<UIGridManager>();
            // Level 1's five icons in a grid of eight with three visible columns: one lands past them.
            panel.Set("gridSize", 8).Set("visibleGridCount", 3);
            GameStateSystem.Instance.FailGame();
            run.Wait(1);
            // Failing and then retrying rebuilds level 1 with the panel's new sizes.
            run.Tap("RetryButton");
            run.Wait(2.5f);
            Assert.Contains("level 1 level_1 ready", run.Show());
            // Level 2's six icons in a grid of five with four visible columns: they wrap to the next rows.
            panel.Set("gridSize", 5).Set("visibleGridCount", 4);
            GameStateSystem.Instance.WinGame();
            run.Wait(4);
            Assert.Contains("level 2 level_2 ready", run.Show());
            // Any exception caught while laying out the icons would show up as a log line
            // beginning "Exception".
            Assert.DoesNotContain(run.Log, l => l.StartsWith("Exception"));
        }
    }
}
