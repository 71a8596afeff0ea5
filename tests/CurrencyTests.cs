/*
 * Checks CurrencyData and its coin panel. The text follows a plain add at once and counts up for
 * an animated add. The balance is clamped between 0 and MaxAmount, and enough-checks and spends go
 * through EventManager events. A large balance keeps exact whole units, and a panel hidden during
 * a change shows the new balance when shown again. Coins are kept across a quit and a new run on
 * the same DataDir.
 */
using LanroTra.Systems.Currency;
using LanroTra.Systems.Currency.Events;
using LanroTra.Systems.EventSystem;
using TMPro;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CurrencyTests
    {
        /// <summary>
        /// Finds the Coins object by name on each call and reads its TMP text.
        /// </summary>
        private static string CoinText(GameRun run) => GameObject.Find("Coins").GetComponent<TMP_Text>().text;

        [Fact]
        public void CoinPanel_FollowsTheBalance_CountingUpAnAnimatedAdd_AndTheBalanceIsKept()
        {
            string dir;
            using (var run = new GameRun())
            {
                dir = run.DataDir;
                run.Wait(3);
                CurrencyData coins = CurrencySystem.Instance.GetCurrency("coin");

                coins.AddCurrency(40);
                Assert.Equal("40", CoinText(run));

                // After 0.25 seconds the animated add of 60 is still counting. After 0.75 seconds
                // in all, the text reads 100.
                coins.AddCurrency(60, isAnimated: true);
                run.Wait(0.25f);
                Assert.NotEqual("100", CoinText(run));
                run.Wait(0.5f);
                Assert.Equal("100", CoinText(run));
                Host.Player.Quit();
            }
            using (var again = new GameRun(dir))
            {
                again.Wait(1);
                Assert.Equal(100, CurrencySystem.Instance.GetCurrency("coin").Currency);
            }
        }

        [Fact]
        public void Balance_IsClampedToItsRange_AndASpendNeedsEnough()
        {
            using var run = GameRun.Playing();
            CurrencyData coins = CurrencySystem.Instance.GetCurrency("coin");

            // 5 minus 20 clamps to 0, and an add of MaxAmount + 5 clamps to MaxAmount.
            coins.SetCurrency(5);
            coins.AddCurrency(-20);
            Assert.Equal(0, coins.Currency);
            coins.AddCurrency(coins.MaxAmount + 5.0);
            Assert.Equal(coins.MaxAmount, coins.Currency);

            coins.SetCurrency(30);
            bool? enough = null;
            // The event answers through its callback: 30 is not enough for 50 but exactly enough
            // for 30.
            EventManager.Send(IsCurrencyEnoughEvent.Create(coins, 50, answer => enough = answer));
            Assert.False(enough);
            EventManager.Send(IsCurrencyEnoughEvent.Create(coins, 30, answer => enough = answer));
            Assert.True(enough);

            // Spending 25 of 30 leaves 5.
            EventManager.Send(CurrencySpentEvent.Create(coins, 25));
            Assert.Equal(5, coins.Currency);
        }

        [Fact]
        public void ABalancePastAFloatsWholeUnits_IsKept_AndAPanelHiddenMeanwhileShowsTheNewBalance()
        {
            using var run = GameRun.Playing();
            // 16,777,217 is 2^24 + 1, the first whole number a float cannot hold, so reading it
            // back exactly means the balance did not pass through a float.
            CurrencyData big = ScriptableObject.CreateInstance<CurrencyData>().Set("key", "big").Set("maxAmount", uint.MaxValue);
            big.SetCurrency(16_777_217);
            Assert.Equal(16_777_217, big.Currency);

            CurrencyData coins = CurrencySystem.Instance.GetCurrency("coin");
            GameObject panel = GameObject.Find("CoinPanel");
            panel.SetActive(false);
            coins.AddCurrency(40);
            panel.SetActive(true);
            Assert.Equal("40", CoinText(run));
            bool? enough = null;
            EventManager.Send(IsCurrencyEnoughEvent.Create(coins, 40, answer => enough = answer));
            Assert.True(enough);
        }
    }
}
