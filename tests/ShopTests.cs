/*
 * Drives a playing game run through the shop by tapping named objects and reading back a text dump
 * of the screen from run.Show(), then checks coins, inventory and fridge skins against that dump.
 * Each test opens its own GameRun with using, so the run is disposed when the test ends. Tests
 * that check persistence call Host.Player.Quit() and then pass the first run's DataDir to a second
 * GameRun, which is how a restart is modelled. Item prices are read from the balance before and
 * after a tap, and the asserts depend on fixed screen lines such as "item <id>: owned, selected".
 */
using System.Linq;
using LanroTra.Shop.Preview.Controllers;
using LanroTra.Systems.Currency;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Inventory;
using LanroTra.UI.Shop;
using LanroTra.UI.Shop.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        /// <summary>
        /// An expression-bodied property, so CurrencySystem.Instance is looked up again on every
        /// access and a restarted run reads its own coin currency rather than the first run's.
        /// </summary>
        private static CurrencyData Coins => CurrencySystem.Instance.GetCurrency("coin");



        [Fact]
        public void ShopButton_OpensTheFirstCategory_AndCategoriesAndTabsChangeTheItems_AndCloseGoesBackToPlay()
        {
            using var run = GameRun.Playing();
            run.Tap("ShopButton");
            string screen = run.Show();
            Assert.Contains("window SkinShopWindow", screen);
            Assert.Contains("shop Fridges Fridge1", screen);
            Assert.Contains("item fridge_white: owned, selected", screen);
            Assert.Contains("item fridge_blue: locked, 25 coins", screen);

            run.Tap("BoxesButton");
            screen = run.Show();
            Assert.Contains("shop Boxes Box1", screen);
            Assert.Contains("item box_wood: locked, 20 coins", screen);
            Assert.DoesNotContain("item fridge_blue", screen);
            // Tap returns a message rather than failing when no active object has that name. Here
            // the message shows that the fridge page tabs are inactive while the Boxes category is
            // open.
            Assert.Equal("tap: no active object named Fridge2Tab", run.Tap("Fridge2Tab"));

            // The test must return to Fridges first, because Fridge2Tab is only active under that
            // category, as the previous assert showed.
            run.Tap("FridgesButton");
            run.Tap("Fridge2Tab");
            screen = run.Show();
            Assert.Contains("shop Fridges Fridge2", screen);
            Assert.Contains("item fridge_red: locked, 40 coins", screen);

            run.Tap("CloseShopButton");
            screen = run.Show();
            Assert.DoesNotContain("SkinShopWindow", screen);
            Assert.Contains("state GamePlayingState", screen);
            Assert.Contains("button SettingsButton", screen);
        }

        [Fact]
        public void BuyingALockedItem_SpendsItsPrice_OwnsAndEquipsIt_TheFridgeWearsIt_AndARestartKeepsBoth()
        {
            string dataDir;
            // Worked numbers: 100 coins are added and fridge_blue is listed at 25 coins, so 100 -
            // 25 = 75 is expected after the purchase and again after the restart.
            using (var run = GameRun.Playing())
            {
                dataDir = run.DataDir;
                Coins.AddCurrency(100);
                run.Tap("ShopButton");
                run.Tap("fridge_blue");
                Assert.Equal(75, Coins.Currency);
                Assert.Contains("item fridge_blue: owned, selected", run.Show());
                run.Tap("CloseShopButton");
                // The game fridge wearing fridge_blue after close shows that buying also equips
                // the item on the fridge itself, not only in the shop list.
                Assert.Contains("skin fridge fridge_blue", run.Show());
                // Quit is called inside the first run, before it is disposed, so the second run
                // opened on the same dataDir sees what this session left.
                Host.Player.Quit();
            }

            using (var run = GameRun.Playing(dataDir))
            {
                Assert.Equal(75, Coins.Currency);
                Assert.Contains("skin fridge fridge_blue", run.Show());
                Assert.Equal("fridge_blue", InventorySystem.Instance.FridgeCurrentSkin);
            }
        }

        [Fact]
        public void AnOwnedItem_IsEquippedFree_AndTooFewCoins_ShowTheToastAndBuyNothing()
        {
            using var run = GameRun.Playing();
            // 15 coins is below fridge_blue's price of 25, so the tap may only raise the toast.
            // The balance and the locked state must stay unchanged.
            Coins.AddCurrency(15);
            run.Tap("ShopButton");
            run.Tap("fridge_blue");
            string screen = run.Show();
            Assert.Contains("text ToastText: Not enough coins", screen);
            Assert.Contains("item fridge_blue: locked, 25 coins", screen);
            Assert.Equal(15, Coins.Currency);

            run.Tap("MagnetsButton");
            // The balance drops from 15 to 5, so magnet_star costs 10. The magnet line shows that
            // it replaced magnet_apple in the first slot while magnet_banana kept the second.
            run.Tap("magnet_star");
            Assert.Equal(5, Coins.Currency);
            Assert.Contains("magnets magnet_star magnet_banana", run.Show());
            // magnet_apple is owned from the start, so equipping it again is free (the balance
            // stays 5). It takes the first slot back, and magnet_star stays owned but is no longer
            // selected.
            run.Tap("magnet_apple");
            Assert.Equal(5, Coins.Currency);
            screen = run.Show();
            Assert.Contains("magnets magnet_apple magnet_banana", screen);
            Assert.Contains("item magnet_apple: owned, selected", screen);
            Assert.Contains("item magnet_star: owned", screen);
        }

        [Fact]
        public void Inventory_StartsOnTheDefaults_OwnsOnlyUnlockedItems_AndEquipsByType()
        {
            using var run = GameRun.Playing();
            InventorySystem inventory = InventorySystem.Instance;
            Assert.Equal("fridge_white", inventory.FridgeCurrentSkin);
            Assert.Equal("box_cardboard", inventory.BoxCurrentSkin);
            Assert.Equal("basket_wicker", inventory.BasketCurrentSkin);
            // GetMangnets returns the equipped magnets in slot order, so this is the default pair.
            Assert.Equal(new[] { "magnet_apple", "magnet_banana" }, inventory.GetMangnets());
            Assert.True(inventory.IsItemUnlocked("sticker_plain"));
            Assert.False(inventory.IsItemUnlocked("box_wood"));

            // A box also sets the box skin type; a magnet takes its own slot only.
            inventory.SetItemToInventory("box_wood");
            inventory.SetItemToInventory("magnet_heart");
            Assert.Equal("box_wood", inventory.BoxCurrentSkin);
            Assert.Equal(LanroTra.Fridge.Boxes.BoxSkinType.SemiOpen, inventory.BoxCurrentSkinType);
            // magnet_heart replaced magnet_banana in the second slot, and the first slot is
            // untouched.
            Assert.Equal(new[] { "magnet_apple", "magnet_heart" }, inventory.GetMangnets());
            Assert.Equal("fridge_white", inventory.FridgeCurrentSkin);
            // The box already spawned in the level, Box(Clone), picks up the new skin, so changing
            // the inventory also updates the live scene.
            Assert.Contains("skin Box(Clone) box_wood", run.Show());
        }

        [Fact]
        public void RewardedItem_CountsAnAdPerTap_IsOwnedAndEquippedAtItsCount_AndTheCountSurvivesARestart()
        {
            string dataDir;
            using (var run = GameRun.Playing())
            {
                dataDir = run.DataDir;
                run.Tap("ShopButton");
                run.Tap("Fridge2Tab");
                // fridge_gold is on the second fridge page and is paid for with rewarded ads, not
                // coins. One tap must show exactly one ad and record a count of 1, which
                // AdCountText shows as 1 of 2.
                run.Tap("fridge_gold");
                Assert.Single(run.Log, l => l.StartsWith("Rewarded ad shown"));
                Assert.Equal(1, InventorySystem.Instance.GetRewardedItemAdCount("fridge_gold"));
                Assert.Contains("text AdCountText: 1/2", run.Show());
                Host.Player.Quit();
            }

            using (var run = GameRun.Playing(dataDir))
            {
                // The ad count is read back in the new run before any tap, so it must have been
                // saved by the first session.
                Assert.Equal(1, InventorySystem.Instance.GetRewardedItemAdCount("fridge_gold"));
                run.Tap("ShopButton");
                run.Tap("Fridge2Tab");
                // This second ad brings the count to 2 of 2, so the item becomes owned and is
                // equipped at once.
                run.Tap("fridge_gold");
                Assert.True(InventorySystem.Instance.IsItemUnlocked("fridge_gold"));
                Assert.Equal("fridge_gold", InventorySystem.Instance.FridgeCurrentSkin);
                Assert.Contains("item fridge_gold: owned, selected", run.Show());
            }
        }

        [Fact]
        public void AnOwnedAdItem_IsEquippedFreeWithNoCountOwed_WhetherOwnedByItsAdsOrByUnlockRandom()
        {
            // The same checks run twice, each on a fresh GameRun that the using inside the loop
            // body disposes at the end of that pass. One pass owns fridge_gold through two ad
            // taps, the other through the random unlock.
            foreach (bool byItsAds in new[] { true, false })
            {
                using var run = GameRun.Playing();
                run.Tap("ShopButton");
                run.Tap("Fridge2Tab");
                if (byItsAds)
                {
                    run.Tap("fridge_gold");
                    run.Tap("fridge_gold");
                }
                else
                {
                    // With the page's other item bought, the random unlock can only own this one.
                    Coins.AddCurrency(40);
                    // 40 coins exactly covers fridge_red, which the earlier test listed at 40
                    // coins.
                    run.Tap("fridge_red");
                    run.Tap("UnlockRandomAdButton");
                    // The wait lets the random unlock complete before ownership is checked.
                    run.Wait(2);
                }
                Assert.True(InventorySystem.Instance.IsItemUnlocked("fridge_gold"));
                // Equipping fridge_white first leaves fridge_gold unselected, so the next tap on
                // it is a real re-equip of an owned item.
                run.Tap("Fridge1Tab");
                run.Tap("fridge_white");
                run.Tap("Fridge2Tab");
                // The current number of ad log lines is the baseline, so the later count can show
                // that the re-equip played no ad.
                int ads = run.Log.Count(l => l.StartsWith("Rewarded ad shown"));

                run.Tap("fridge_gold");
                Assert.Equal(ads, run.Log.Count(l => l.StartsWith("Rewarded ad shown")));
                Assert.Contains("item fridge_gold: owned, selected", run.Show());
                Assert.DoesNotContain("text AdCountText", run.Show());
                run.Tap("CloseShopButton");
                Assert.Contains("skin fridge fridge_gold", run.Show());
            }
        }

        [Fact]
        public void UnlockRandom_SpendsCoinsOnce_OrWatchesAnAd_AndOwnsAndEquipsANotOwnedItem_TooFewCoinsShowTheToast()
        {
            using var run = GameRun.Playing();
            // Worked numbers: 20 coins gives the toast and no purchase. After 20 more, one unlock
            // leaves 40 - 30 = 10, so this unlock costs 30.
            Coins.AddCurrency(20);
            run.Tap("ShopButton");
            run.Tap("UnlockRandomButton");
            Assert.Contains("text ToastText: Not enough coins", run.Show());
            Assert.Equal(20, Coins.Currency);

            Coins.AddCurrency(20);
            run.Tap("UnlockRandomButton");
            run.Wait(2);
            Assert.Equal(10, Coins.Currency);
            // The unlock equips the item it picks. The only locked item the first page showed is
            // fridge_blue.
            Assert.Equal("fridge_blue", InventorySystem.Instance.FridgeCurrentSkin);
            Assert.Contains("item fridge_blue: owned, selected", run.Show());

            run.Tap("BoxesButton");
            // The ad variant spends no coins (the balance stays at 10) and plays a rewarded ad
            // instead.
            run.Tap("UnlockRandomAdButton");
            run.Wait(2);
            Assert.Equal(10, Coins.Currency);
            Assert.Contains(run.Log, l => l.StartsWith("Rewarded ad shown"));
            Assert.Equal("box_wood", InventorySystem.Instance.BoxCurrentSkin);

            // Nothing left to unlock in the page: no coins are taken.
            run.Tap("UnlockRandomButton");
            Assert.Equal(10, Coins.Currency);
        }

        [Fact]
        public void SelectingAnItem_ShowsItOnThePreview_AndClosingTheShopEndsIt()
        {
            using var run = GameRun.Playing();
            run.Tap("ShopButton");
            // No coins were added, so this tap only previews fridge_blue and buys nothing. After
            // close, the game fridge still wears fridge_white.
            run.Tap("fridge_blue");
            run.Wait(1);
            var preview = Object.FindObjectOfType<PreviewFridgeController>();
            Assert.Contains("preview fridge_blue", run.Show());
            Assert.True(preview.IsShown);
            // The preview model's first material is named after the selected item.
            Assert.Equal("fridge_blue", GameObject.Find("PreviewFridgeModel").GetComponent<MeshRenderer>().materials[0].name);

            run.Tap("CloseShopButton");
            run.Wait(1);
            string screen = run.Show();
            Assert.DoesNotContain("preview", screen);
            Assert.False(preview.IsShown);
            Assert.Contains("skin fridge fridge_white", screen);
        }

        [Fact]
        public void DraggingThePages_TurnsThePageAndItsDot_AndTheBadgeBouncesOnALevelLoadAndResetsOnOpen()
        {
            using var run = GameRun.Playing();
            run.Tap("ShopButton");
            run.Tap("MagnetsButton");
            // The two dot values swap places when the page turns, marking which of the two magnet
            // pages is current.
            Assert.Contains("page 1 of 2, dots 1.32 1", run.Show());
            Host.Player.Drag("PagesRight", "PagesLeft");
            run.Wait(1);
            Assert.Contains("page 2 of 2, dots 1 1.32", run.Show());
            Assert.True(GameObject.Find("Magnet1Menu").transform.Find("PageRow").localPosition.x < -1000);
            run.Tap("CloseShopButton");

            // Winning triggers the level load that makes the shop badge bounce.
            GameStateSystem.Instance.WinGame();
            Transform badge = Object.FindObjectOfType<NotificationController>().transform;
            bool bounced = false;
            // Polls for up to 60 × 0.1 s = 6 s, stopping as soon as the badge's x scale goes above
            // 1.1.
            for (int i = 0; i < 60 && !bounced; i++)
            {
                run.Wait(0.1f);
                bounced = badge.localScale.x > 1.1f;
            }
            Assert.True(bounced);
            // Opening the shop must reset the badge to unit scale and zero position, even in the
            // middle of a bounce.
            run.Tap("ShopButton");
            Assert.Equal(Vector3.one, badge.localScale);
            Assert.Equal(Vector3.zero, badge.localPosition);
        }

        [Fact]
        public void AnImmediateShowAfterAnAnimatedHide_ShowsThePreviewFridgeAtFullSize()
        {
            using var run = GameRun.Playing();
            run.Tap("ShopButton");
            run.Tap("fridge_blue");
            var preview = Object.FindObjectOfType<PreviewFridgeController>();
            Transform model = GameObject.Find("PreviewFridgeModel").transform;
            run.Tap("CloseShopButton");
            run.Wait(1);
            // Show(true) returns an enumerator. A single MoveNext advances it only once, so the
            // asserts check the state right after an immediate show that follows the animated hide
            // from the close.
            preview.Show(true).MoveNext();
            Assert.True(preview.IsShown);
            Assert.Equal(Vector3.one, model.localScale);
        }
    }
}
