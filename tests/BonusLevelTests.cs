/*
 * Checks the bonus level offer that appears when the second level's fridge fills: its delayed No
 * button, the ad-backed Play path into a bonus level and on to level 3, and declining with No.
 * Each test starts a fresh GameRun and drives it by winning through GameStateSystem, filling the
 * fridge grid directly or by play, tapping named objects and waiting. It then asserts on the
 * screen text from Show, on the log and on saved values. The bonus counters are read back from
 * SaveSystem after a quit and a new run over the same DataDir.
 */
using LanroTra.Baskets;
using LanroTra.Fridge.Boxes;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Save;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BonusLevelTests
    {
        /// <summary>
        /// Marks every cell of the first layer of the 5 by 5 grid as occupied, on the one
        /// BaseBoxGrid found in the scene. Filling all 25 cells is what counts as finishing a
        /// level.
        /// </summary>
        private static void FillTheFridge()
        {
            BaseBoxGrid slot = Object.FindObjectOfType<BaseBoxGrid>();
            for (int x = 0; x < 5; x++)
            for (int y = 0; y < 5; y++)
                slot.OccupySet(x, y, 0, true);
        }

        /// <summary>Wins the first level, then fills the second one's fridge: its bonus offer shows.</summary>
        private static GameRun Offered()
        {
            // The first level is won outright, and the wait of 5 lets the second level load before
            // its fridge is filled and the offer raised.
            GameRun run = GameRun.Playing();
            GameStateSystem.Instance.WinGame();
            run.Wait(5);
            FillTheFridge();
            run.Wait(0.5f);
            return run;
        }

        /// <summary>
        /// The first fill wins level 1. The second fill, on level 2, raises the offer instead of
        /// counting a win, so GamesWon stays at 1 while the window is up. The No button shows only
        /// after a further wait of 3, while Play is there at once.
        /// </summary>
        [Fact]
        public void TheSecondLevelReached_OffersTheBonus_AndItsNoButtonShowsAfterTheCooldown()
        {
            using GameRun run = GameRun.Playing();
            FillTheFridge();
            run.Wait(5);
            Assert.Equal(1, GameStateSystem.Instance.GamesWon);
            FillTheFridge();
            run.Wait(0.5f);
            string screen = run.Show();
            Assert.Contains("window BonusLevelWindow", screen);
            Assert.Contains("button PlayButton", screen);
            Assert.DoesNotContain("button NoButton", screen);
            Assert.Equal(1, GameStateSystem.Instance.GamesWon);
            run.Wait(3);
            Assert.Contains("button NoButton", run.Show());
        }

        /// <summary>
        /// Play shows a rewarded ad and loads a bonus level with a OneRowColumn piece and no errors
        /// logged. Winning that level moves on to level 3, not back to level 2.
        /// </summary>
        [Fact]
        public void Play_ShowsAnAd_LoadsABonusLevel_WhoseWinReturnsToTheNextLevel_AndTheCountersAreSaved()
        {
            using GameRun run = Offered();
            run.Tap("PlayButton");
            run.Wait(2);
            Assert.Contains(run.Log, l => l.StartsWith("Rewarded ad shown"));
            string screen = run.Show();
            // The bonus level's number and name can vary, so only their shape is matched.
            Assert.Matches("level \\d+ bonus_\\d ready", screen);
            Assert.Contains("OneRowColumn", screen);
            Assert.DoesNotContain(run.Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
            Assert.DoesNotContain("window BonusLevelWindow", screen);

            GameStateSystem.Instance.WinGame();
            run.Wait(5);
            Assert.Contains("level 3 level_3 ready", run.Show());
            // The bonus counter is read before the quit so the next run over the same DataDir can
            // be compared with it. latestBonusShownHighestLevelNumber is expected to hold 2, the
            // level where the offer was shown.
            int bonus = SaveSystem.Instance.Get("bonusCurrentLevelNumber", 0);
            Assert.InRange(bonus, 1, 2);
            Host.Player.Quit();
            using GameRun again = GameRun.Playing(run.DataDir);
            Assert.Equal(bonus, SaveSystem.Instance.Get("bonusCurrentLevelNumber", 0));
            Assert.Equal(2, SaveSystem.Instance.Get("latestBonusShownHighestLevelNumber", 0));
        }

        /// <summary>
        /// Here level 2's fridge is filled by play rather than by marking cells, and one piece of
        /// the bonus level is placed by hand before the rest is filled by play.
        /// </summary>
        [Fact]
        public void ABonusLevelFilledByPlay_IsWon_AndTheNextNormalLevelLoads()
        {
            using GameRun run = GameRun.Playing();
            GameStateSystem.Instance.WinGame();
            run.Wait(5);
            run.Tap("Box(Clone)#1");
            run.FillByPlay();
            run.Tap("PlayButton");
            run.Wait(2);
            BasketController[] baskets = Object.FindObjectsOfType<BasketController>();
            // Pick numbers baskets from 1, so the 0-based index of the first MoneyStack basket is
            // shifted up by one.
            int n = 1 + System.Array.FindIndex(baskets, b => b.GetBasketObject().ObjectType == ObjectType.MoneyStack);
            run.Pick(n);
            run.Cell(0, 0);
            Assert.Contains("placed RowColumn at cell 0 0", run.Show());
            Assert.Equal(9, baskets[n - 1].BasketObjectData.InLevelCount);

            run.FillByPlay();
            // Filling the bonus level counts at once as the second win, before the wait that loads
            // level 3.
            Assert.Equal(2, GameStateSystem.Instance.GamesWon);
            run.Wait(5);
            Assert.Contains("level 3 level_3 ready", run.Show());
        }

        [Fact]
        public void No_ClosesTheOffer_AndWinsTheLevel_SoTheNextNormalLevelPlays()
        {
            using GameRun run = Offered();
            // The wait of 3 lets the No button appear before it is tapped.
            run.Wait(3);
            run.Tap("NoButton");
            // Tapping No counts the offered level as won right away, with no wait, so GamesWon is
            // already 2.
            Assert.Equal(2, GameStateSystem.Instance.GamesWon);
            run.Wait(5);
            string screen = run.Show();
            Assert.DoesNotContain("window BonusLevelWindow", screen);
            Assert.Contains("level 3 level_3 ready", screen);
        }
    }
}
