/*
 * Tests the grocery shop that opens once the first level is won and its stars are claimed without
 * the ad. The tests cover the offers drawn from the cheap, expensive and rewarded pools, buying
 * them with coins or an ad, the next level gaining a basket for each bought grocery, and that
 * purchase surviving a restart. Most tests start from WinAndClaim. Status and pool checks go
 * straight to the GroceryShopSystem and CurrencySystem singletons, so they read whatever state the
 * booted scenes left.
 */
using LanroTra.Baskets;
using LanroTra.Shop.Grocery;
using LanroTra.Systems;
using LanroTra.Systems.Currency;
using LanroTra.Systems.GameStates;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GroceryTests
    {
        /// <summary>
        /// Read fresh from the singleton on each use, so every assertion sees the balance left by
        /// the latest tap.
        /// </summary>
        private static CurrencyData Coins => CurrencySystem.Instance.GetCurrency("coin");

        /// <summary>Wins the first level and claims the stars without the ad: the grocery shop opens.</summary>
        private static GameRun WinAndClaim(string dataDir = null)
        {
            GameRun run = GameRun.Playing(dataDir);
            GameStateSystem.Instance.WinGame();
            // Eight seconds lets the won window appear before its NoThanksButton is tapped, and
            // the last wait lets the shop open.
            run.Wait(8);
            run.Tap("NoThanksButton");
            run.Wait(1);
            return run;
        }

        [Fact]
        public void AClaimAfterAWin_OpensTheGroceryShop_WithAnOfferOfEachPoolAndItsPrice()
        {
            using GameRun run = WinAndClaim();
            string screen = run.Show();
            Assert.Contains("window GroceryShopWindow", screen);
            Assert.Contains("level 2 level_2 ready", screen);
            // Cheap is affordable but expensive is not, because a claimed first win leaves 6
            // coins: 6 covers 5 but not 20.
            Assert.Matches("offer CheapOffer: (Banana|Pringles), 5 coins, available", screen);
            Assert.Matches("offer ExpensiveOffer: (Pizza|Eggs6), 20 coins, too few coins", screen);
            Assert.Contains("offer AdOffer: BigSoda, 0 coins, for an ad", screen);
        }

        [Fact]
        public void BuyingAnOffer_SpendsItsPriceAndShowsItBought_TooFewCoinsBuyNothing_AndTheAdOfferPassesForAnAd()
        {
            using GameRun run = WinAndClaim();
            Assert.Equal(6, Coins.Currency);
            run.Tap("CheapOffer");
            // 6 coins less the cheap offer's 5 leaves 1.
            Assert.Equal(1, Coins.Currency);
            Assert.Matches("offer CheapOffer: .*, bought", run.Show());

            run.Tap("ExpensiveOffer");
            // With 1 coin the 20-coin offer buys nothing and the balance stays at 1.
            Assert.Equal(1, Coins.Currency);
            Assert.Matches("offer ExpensiveOffer: .*, too few coins", run.Show());

            run.Tap("AdOffer");
            Assert.Contains(run.Log, l => l.StartsWith("Rewarded ad shown"));
            Assert.Contains("offer AdOffer: BigSoda, 0 coins, bought", run.Show());
        }

        [Fact]
        public void Continue_BuildsTheNextLevelWithABasketOfEachBoughtGrocery_WhosePiecesArePlayed_AndARestartKeepsIt()
        {
            // Kept outside the first run so the second run boots on the same saved data folder.
            string dataDir;
            using (GameRun run = WinAndClaim())
            {
                dataDir = run.DataDir;
                run.Tap("AdOffer");
                run.Tap("ContinueButton");
                run.Wait(3);
                string screen = run.Show();
                Assert.DoesNotContain("GroceryShopWindow", screen);
                Assert.DoesNotContain("GameWonWindow", screen);
                Assert.Contains("level 2 level_2 ready", screen);
                Assert.Contains("basket Basket(Clone): Resource BigSoda x1", screen);
                // Assert.Single also proves the Continue event is logged no more than once.
                Assert.Single(run.Log, l => l == "Analytics event grocery_shop_popup_nextlevel_tapped");

                run.Tap("Box(Clone)#1");
                // Pick counts baskets from 1, so the zero-based index of the first Resource basket
                // gets 1 added.
                int n = 1 + System.Array.FindIndex(Object.FindObjectsOfType<BasketController>(), b => b.GetBasketObject().BasketObjectType == EBasketObjectType.Resource);
                run.Pick(n);
                run.Cell(0, 0);
                Assert.Contains("placed BigSoda at cell 0 0", run.Show());
                // Placing the piece uses up the basket, so its count drops from x1 to x0.
                Assert.Contains("basket Basket(Clone): Resource BigSoda x0", run.Show());
                Host.Player.Quit();
            }

            using (GameRun run = GameRun.Playing(dataDir))
            {
                // The purchase is still saved after the restart, and the rebuilt level's basket
                // holds x1 again even though the piece was played before quitting.
                Assert.Equal(GroceryShopStatus.Bought, GroceryShopSystem.Instance.GetShopStatus("GroceryBigSoda"));
                Assert.Contains("basket Basket(Clone): Resource BigSoda x1", run.Show());
            }
        }

        [Fact]
        public void Offers_ComeFromTheirPools_ForceShownIdsJoinThem_AndWithNothingShownTheRewardedPoolIsShownAgain()
        {
            using GameRun run = GameRun.Playing();
            GroceryShopSystem groceries = GroceryShopSystem.Instance;

            // Nothing is shown yet on the level: the rewarded pool is shown again.
            groceries.CheckAllItemsOffered();
            Assert.Equal(GroceryShopStatus.Shown, groceries.GetShopStatus("GroceryBigSoda"));

            // Each forced pick returns an item whose ID is in its own pool, cheap or expensive.
            Assert.Contains(groceries.ForceGetCheapItemByCurrentLevel().GroceryShopID, groceries.GroceryItems.CheapItems);
            Assert.Contains(groceries.ForceGetExpensiveItemByCurrentLevel().GroceryShopID, groceries.GroceryItems.ExpensiveItems);

            // On the next level a force-shown grocery joins the pool that is shown.
            GameStateSystem.Instance.WinGame();
            run.Wait(8);
            // Registering the ID before the forced cheap pick makes GroceryPizza part of
            // CheapItems and marks it Shown.
            groceries.AddForceShownObject("GroceryPizza");
            groceries.ForceGetCheapItemByCurrentLevel();
            Assert.Contains("GroceryPizza", groceries.GroceryItems.CheapItems);
            Assert.Equal(GroceryShopStatus.Shown, groceries.GetShopStatus("GroceryPizza"));
        }
    }
}
