using LanroTra.Systems.Currency;
using LanroTra.Systems.Inventory;
using LanroTra.UI.Shop.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        private static CurrencyData Coins => CurrencySystem.Instance.GetCurrency("coin");

        private static GameRun Boot(string dataDir = null)
        {
            var run = new GameRun(dataDir);
            run.Wait(3);
            return run;
        }

        private static string Tap(GameRun run, string name)
        {
            string said = Host.Player.Tap(name);
            run.Wait(0.5f);
            return said;
        }

        [Fact]
        public void ShopButton_OpensTheFirstCategory_AndCategoriesAndTabsChangeTheItems_AndCloseGoesBackToPlay()
        {
            using var run = Boot();
            Tap(run, "ShopButton");
            string screen = run.Show();
            Assert.Contains("window SkinShopWindow", screen);
            Assert.Contains("shop Fridges Fridge1", screen);
            Assert.Contains("item fridge_white: owned, selected", screen);
            Assert.Contains("item fridge_blue: locked, 25 coins", screen);

            Tap(run, "BoxesButton");
            screen = run.Show();
            Assert.Contains("shop Boxes Box1", screen);
            Assert.Contains("item box_wood: locked, 20 coins", screen);
            Assert.DoesNotContain("item fridge_blue", screen);
            Assert.Equal("tap: no active object named Fridge2Tab", Tap(run, "Fridge2Tab"));

            Tap(run, "FridgesButton");
            Tap(run, "Fridge2Tab");
            screen = run.Show();
            Assert.Contains("shop Fridges Fridge2", screen);
            Assert.Contains("item fridge_red: locked, 40 coins", screen);

            Tap(run, "CloseShopButton");
            screen = run.Show();
            Assert.DoesNotContain("SkinShopWindow", screen);
            Assert.Contains("state GamePlayingState", screen);
            Assert.Contains("button SettingsButton", screen);
        }

        [Fact]
        public void BuyingALockedItem_SpendsItsPrice_OwnsAndEquipsIt_TheFridgeWearsIt_AndARestartKeepsBoth()
        {
            string dataDir;
            using (var run = Boot())
            {
                dataDir = run.DataDir;
                Coins.AddCurrency(100);
                Tap(run, "ShopButton");
                Tap(run, "fridge_blue");
                Assert.Equal(75, Coins.Currency);
                Assert.Contains("item fridge_blue: owned, selected", run.Show());
                Tap(run, "CloseShopButton");
                Assert.Contains("skin fridge fridge_blue", run.Show());
                Host.Player.Quit();
            }

            using (var run = Boot(dataDir))
            {
                Assert.Equal(75, Coins.Currency);
                Assert.Contains("skin fridge fridge_blue", run.Show());
                Assert.Equal("fridge_blue", InventorySystem.Instance.FridgeCurrentSkin);
            }
        }

        [Fact]
        public void AnOwnedItem_IsEquippedFree_AndTooFewCoins_ShowTheToastAndBuyNothing()
        {
            using var run = Boot();
            Coins.AddCurrency(15);
            Tap(run, "ShopButton");
            Tap(run, "fridge_blue");
            string screen = run.Show();
            Assert.Contains("text ToastText: Not enough coins", screen);
            Assert.Contains("item fridge_blue: locked, 25 coins", screen);
            Assert.Equal(15, Coins.Currency);

            Tap(run, "MagnetsButton");
            Tap(run, "magnet_star");
            Assert.Equal(5, Coins.Currency);
            Assert.Contains("magnets magnet_star magnet_banana", run.Show());
            Tap(run, "magnet_apple");
            Assert.Equal(5, Coins.Currency);
            screen = run.Show();
            Assert.Contains("magnets magnet_apple magnet_banana", screen);
            Assert.Contains("item magnet_apple: owned, selected", screen);
            Assert.Contains("item magnet_star: owned", screen);
        }

        [Fact]
        public void Inventory_StartsOnTheDefaults_OwnsOnlyUnlockedItems_AndEquipsByType()
        {
            using var run = Boot();
            InventorySystem inventory = InventorySystem.Instance;
            Assert.Equal("fridge_white", inventory.FridgeCurrentSkin);
            Assert.Equal("box_cardboard", inventory.BoxCurrentSkin);
            Assert.Equal("basket_wicker", inventory.BasketCurrentSkin);
            Assert.Equal(new[] { "magnet_apple", "magnet_banana" }, inventory.GetMangnets());
            Assert.True(inventory.IsItemUnlocked("sticker_plain"));
            Assert.False(inventory.IsItemUnlocked("box_wood"));

            // A box also sets the box skin type; a magnet takes its own slot only.
            inventory.SetItemToInventory("box_wood");
            inventory.SetItemToInventory("magnet_heart");
            Assert.Equal("box_wood", inventory.BoxCurrentSkin);
            Assert.Equal(LanroTra.Fridge.Boxes.BoxSkinType.SemiOpen, inventory.BoxCurrentSkinType);
            Assert.Equal(new[] { "magnet_apple", "magnet_heart" }, inventory.GetMangnets());
            Assert.Equal("fridge_white", inventory.FridgeCurrentSkin);
            Assert.Contains("skin Box(Clone) box_wood", run.Show());
        }
    }
}
