/*
 * Tests the end of a level: the won window's text and multiplier roulette, coins paid for stars
 * with and without the rewarded ad, the failed window and its retry, the star bar while the fridge
 * fills, and the lighting of won stars over two wins. Coins reads the coin balance from the
 * currency singleton each time it is used.
 */
using System.Linq;
using LanroTra.Systems.Currency;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Stars;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RewardTests
    {
        private static double Coins => CurrencySystem.Instance.GetCurrency("coin").Currency;

        [Fact]
        public void Win_ShowsTheLevelAndStars_PaysThem_AndTheRouletteStopsOnItsBand()
        {
            using var run = new GameRun();
            run.Wait(5);
            // The arrow rests in the band from 18 to 54 degrees.
            GameObject.Find("GameWonWindow").GetComponentsInChildren<Transform>(true).First(t => t.name == "Arrow").localEulerAngles = new Vector3(0, 0, 30);
            GameStateSystem.Instance.WinGame();
            run.Wait(6);

            string screen = run.Show();
            Assert.Contains("window GameWonWindow", screen);
            Assert.Contains("text LevelCompletedText: LEVEL 1 COMPLETED", screen);
            Assert.Contains("text MultiplierText: COINS X3", screen);
            Assert.Contains("level 2 level_2 ready", screen);
            // The win pays one coin per star, so 3 stars give 3 coins.
            Assert.Equal(3, Coins);
            Assert.Equal(3, StarSystem.Instance.Current);
            Assert.DoesNotContain(run.Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
        }

        [Fact]
        public void ClaimWithoutTheAd_PaysTheStarsOnce_ThenNextShowsTheNextLevel()
        {
            using var run = new GameRun();
            run.Wait(5);
            GameStateSystem.Instance.WinGame();
            run.Wait(6);

            // Tap returns the player's reply, which names the button it tapped.
            Assert.Equal("tapped NoThanksButton", run.Tap("NoThanksButton"));
            run.Wait(0.5f);
            // 3 coins paid on the win plus 3 more for the claim without the ad makes 6.
            Assert.Equal(6, Coins);
            run.Tap("NextButton");
            run.Wait(0.5f);
            string screen = run.Show();
            Assert.DoesNotContain("window GameWonWindow", screen);
            Assert.Contains("level 2 level_2 ready", screen);
            Assert.Contains("state GamePlayingState", screen);
        }

        [Fact]
        public void ClaimWithTheAd_PaysTheStarsTimesTheMultiplier()
        {
            using var run = new GameRun();
            run.Wait(5);
            GameStateSystem.Instance.WinGame();
            run.Wait(6);

            run.Tap("GetButton");
            run.Wait(0.5f);
            // 3 stars paid on the win, then 3 times the arrow's X5.
            Assert.Equal(18, Coins);
            Assert.Contains(run.Log, l => l.StartsWith("Rewarded ad shown"));
        }

        [Fact]
        public void Loss_ShowsTheFailedWindow_AndRetryReloadsTheSameLevel()
        {
            using var run = new GameRun();
            run.Wait(5);
            // One second after a loss the failed window is showing.
            GameStateSystem.Instance.FailGame();
            run.Wait(1);
            Assert.Contains("window GameFailedWindow", run.Show());

            run.Tap("RetryButton");
            // 2.5 seconds lets the retried level 1 rebuild and start playing.
            run.Wait(2.5f);
            string screen = run.Show();
            Assert.DoesNotContain("window GameFailedWindow", screen);
            Assert.Contains("level 1 level_1 ready", screen);
            Assert.Contains("state GamePlayingState", screen);
        }

        [Fact]
        public void StarBar_FillsAsTheFridgeFills_AndAStarIsReachedEachThird()
        {
            using var run = GameRun.Playing();
            run.Tap("Box(Clone)#1");
            run.Wait(0.5f);
            for (int i = 0; i < 9; i++)
            {
                run.Pick(1);
                // Nine pieces fill a row of five and then four more cells: i % 5 gives the column
                // and i / 5 the row, so (0,0) through (4,0) and then (0,1) through (3,1).
                run.Cell(i % 5, i / 5);
            }
            run.Wait(2);

            // Nine of the grid's 25 cells gives 0.36, checked to three decimals. That passes the
            // first third (0.333) but not the second, so the level has reached one star.
            Assert.Equal(9 / 25f, StarSystem.Instance.CurrentProgressInLevel, 3);
            Assert.Equal(1, StarSystem.Instance.StarCountInCurrentLevel);
            Assert.Contains("bar StarBar: 0.36", run.Show());
        }

        [Fact]
        public void AWinWithThreeStars_LightsEachStar_AndTheNextWinLightsThemAgain_ItsRouletteGetButtonHidden()
        {
            using var run = new GameRun();
            run.Wait(5);
            // Joins the active flags of the WonStar children in order, so "101" would mean the
            // middle star is dark.
            string Lit() => string.Concat(GameObject.Find("GameWonWindow").GetComponentsInChildren<Transform>(true)
                .Where(t => t.name.StartsWith("WonStar")).Select(t => t.gameObject.activeSelf ? "1" : "0"));
            GameStateSystem.Instance.WinGame();
            // This wait ends before the stars light, so the seed set below drives their picks.
            run.Wait(0.9f);
            // Seeded just before the stars light: picks that differ only from the one before
            // would light one star twice and leave the third dark.
            Random.InitState(5);
            run.Wait(5);
            Assert.Equal("111", Lit());
            run.Tap("NoThanksButton");
            // Claiming and then Next move on to level 2, whose win lights the stars again.
            run.Tap("NextButton");
            run.Wait(3);
            GameStateSystem.Instance.WinGame();
            run.Wait(3.5f);
            // The earlier roulette's get button pulses no more, so this one starts hidden.
            Assert.Equal(Vector3.zero, GameObject.Find("GetButton").transform.localScale);
            run.Wait(2.5f);
            Assert.Equal("111", Lit());
        }
    }
}
