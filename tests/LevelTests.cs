/*
 * Tests level building and progression: the first level's contents, saving and loading the next
 * level on a win, winning three levels by actual play, reopening the saved level after a restart,
 * wrapping past the last level, and the bonus-level counter. Each test boots its own GameRun and
 * checks the text dump from Show along with values saved by SaveSystem. Win forces a win through
 * GameStateSystem and waits four seconds so the next level can load.
 */
using System.Linq;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Save;
using Xunit;

namespace Game.Tests
{
    public class LevelTests
    {
        /// <summary>
        /// Splits the dump into lines and counts those that start with prefix and contain part. An
        /// empty part matches every line with the prefix, so Count(screen, "box ") counts all
        /// boxes.
        /// </summary>
        private static int Count(string screen, string prefix, string part = "") =>
            screen.Split('\n').Count(l => l.StartsWith(prefix) && l.Contains(part));

        private static void Win(GameRun run)
        {
            GameStateSystem.Instance.WinGame();
            run.Wait(4);
        }

        [Fact]
        public void Start_BuildsTheFirstLevel_AndPlays()
        {
            using var run = new GameRun();
            // Five seconds covers the boot and the building of the first level.
            run.Wait(5);

            string screen = run.Show();
            Assert.Contains("level 1 level_1 ready", screen);
            Assert.Contains("state GamePlayingState", screen);
            // Its three baskets and the two row and column bonus baskets, and its two boxes.
            Assert.Equal(3, Count(screen, "basket ", ": Ingredient"));
            Assert.Equal(2, Count(screen, "basket ", ": OneRowColumn"));
            Assert.Equal(2, Count(screen, "box "));
            Assert.True(LevelSystem.Instance.IsLevelReady);
            // GameRun's recorder prefixes non-Log entries with their type, so lines starting with
            // Exception or Error come from failures logged during the run.
            Assert.DoesNotContain(run.Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
        }

        [Fact]
        public void Win_SavesTheNextLevel_ReplacesTheBuiltLevel_AndPlaysAgain()
        {
            using var run = new GameRun();
            run.Wait(5);
            Win(run);

            string screen = run.Show();
            Assert.Contains("level 2 level_2 ready", screen);
            Assert.Contains("state GamePlayingState", screen);
            Assert.Equal(4, Count(screen, "basket ", ": Ingredient"));
            Assert.Equal(3, Count(screen, "box "));
            // The saved level number is 2 after one win; the default 0 would show that nothing was
            // saved.
            Assert.Equal(2, SaveSystem.Instance.Get("currentLevelNumber", 0));
            Assert.DoesNotContain(run.Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
        }

        [Fact]
        public void ANewPlayer_WinsTheFirstThreeLevelsByPlay_AndTheFourthLoadsWithItsLockedRewardedBasket()
        {
            using var run = GameRun.Playing();
            for (int level = 1; level <= 3; level++)
            {
                // Checked at the start of each level, so no interstitial has shown before level 3
                // is played.
                Assert.Equal(0, run.Log.Count(l => l.StartsWith("Interstitial shown")));
                // Opening the first box reveals the grid that FillByPlay fills piece by piece.
                run.Tap("Box(Clone)#1");
                run.FillByPlay();
                run.Wait(1);
                // Only the end of level 2 brings an extra popup, which NoButton dismisses.
                if (level == 2)
                {
                    run.Wait(3);
                    run.Tap("NoButton");
                }
                run.Wait(4);
                // After declining the ad and continuing out of the shop, the wait lets the next
                // level build.
                run.Tap("NoThanksButton");
                run.Wait(3);
                run.Tap("ContinueButton");
                run.Wait(3);
            }

            Assert.Equal((3, 0), (GameStateSystem.Instance.GamesWon, GameStateSystem.Instance.GamesFailed));
            // Across the three wins exactly one interstitial shows, at the end of level 3.
            Assert.Equal(1, run.Log.Count(l => l.StartsWith("Interstitial shown")));
            string screen = run.Show();
            Assert.Contains("level 4 level_4 ready", screen);
            Assert.Contains("Viewer Viewer x4 locked, opens on an ad", screen);
            Assert.DoesNotContain("window GameFailedWindow", screen);
        }

        [Fact]
        public void Restart_OpensTheSavedLevel()
        {
            string dir;
            using (var first = new GameRun())
            {
                dir = first.DataDir;
                first.Wait(5);
                Win(first);
                // The first run quits and is disposed before the second run boots on the same
                // folder.
                Host.Player.Quit();
            }
            using var second = new GameRun(dir);
            second.Wait(5);
            Assert.Contains("level 2 level_2 ready", second.Show());
        }

        [Fact]
        public void WinningTheLastLevel_WrapsBackByTheLoopIndex_AndLoadsIt()
        {
            using var run = new GameRun();
            run.Wait(5);
            LevelSystem.Instance.SetLevelIndex(7);
            Win(run);
            // Seven levels: 8 - 3 is 5, so the fifth level is played again.
            Assert.Contains("level 5 level_5 ready", run.Show());
            Win(run);
            Assert.Contains("level 6 level_6 ready", run.Show());
            // The saved highest number stays 8 even though the second win loaded level 6.
            Assert.Equal(8, SaveSystem.Instance.Get("highestLevelNumber", 0));
            Assert.DoesNotContain(run.Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
        }

        [Fact]
        public void BonusCounter_StartsOverAtTheEndOfTheBonusList_AndAConfiguredBonusLevelIsOneOfTheList()
        {
            using var run = new GameRun();
            run.Wait(5);
            LevelSystem.Instance.SetAllLevels(true);
            LevelSystem.Instance.SetBonusLevelIndex(1);
            LevelSystem.Instance.IncreaseLevel();
            // From bonus number 1, one increase saves 2.
            Assert.Equal(2, SaveSystem.Instance.Get("bonusCurrentLevelNumber", 0));
            // Entry 3 of a three-entry list would be past its end.
            LevelSystem.Instance.IncreaseLevel();
            Assert.Equal(1, SaveSystem.Instance.Get("bonusCurrentLevelNumber", 0));

            // A bonus level configured from no bonus number, or past the last, is one of the list.
            UnityEngine.Random.InitState(1);
            // This loop has no assertion: it passes as long as configuring and loading a bonus
            // level from bonus number 0 throws nothing, five times over.
            for (int i = 0; i < 5; i++)
            {
                LevelSystem.Instance.SetBonusLevelIndex(0);
                LevelSystem.Instance.ConfigureAndLoadBonusLevel();
            }
            // The normal level 2 meets bonus number 2, the last of the three-entry list.
            LevelSystem.Instance.SetLevelIndex(2);
            LevelSystem.Instance.SetBonusLevelIndex(2);
            LevelSystem.Instance.ConfigureAndLoadBonusLevel();
            Assert.StartsWith("bonus", LevelSystem.Instance.CurrentLevelID);
        }
    }
}
