/*
 * Checks the key and chest room loop. Key baskets give a key when the first level is finished, a
 * win holding three keys opens the chest room, and each chest takes keys and pays coins or a skin.
 * An ad refills keys, and Continue sends a level win. Keys are the "key" currency of
 * CurrencySystem, usually set directly. The key bubble and ChestRoomSystem's key-level rules are
 * driven by events sent through EventManager and by LevelSystem's level index. A restart over the
 * same DataDir checks that keys are kept.
 */
using System.Linq;
using LanroTra.Chest.Events;
using LanroTra.Systems.ChestSystem;
using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Inventory;
using LanroTra.Systems.Levels;
using LanroTra.UI.KeyBubble.Bubble;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ChestTests
    {
        /// <summary>
        /// Expression-bodied, so it is looked up again on each use and follows the CurrencySystem
        /// of the current run.
        /// </summary>
        private static CurrencyData Keys => CurrencySystem.Instance.GetCurrency("key");

        /// <summary>The skins among the chest room's prizes.</summary>
        private static readonly string[] SkinPrizes = { "fridge_blue", "fridge_red", "box_wood", "basket_metal" };

        /// <summary>Fills the first level's fridge with pieces of its first basket, the key basket.</summary>
        private static void PlayFirstLevel(GameRun run)
        {
            // Opens the first box, then places one piece from basket 1 into each of the 25 cells,
            // row by row. The last placement fills the fridge, and the wait covers the win.
            run.Tap("Box(Clone)#1");
            for (int y = 0; y < 5; y++)
            for (int x = 0; x < 5; x++)
            {
                run.Pick(1);
                run.Cell(x, y);
            }
            run.Wait(3);
        }

        /// <summary>A win with the keys of one chest: the chest room opens.</summary>
        private static GameRun InTheRoom()
        {
            GameRun run = GameRun.Playing();
            // Three keys, the count one chest needs, so the win opens the room.
            Keys.SetCurrency(3);
            GameStateSystem.Instance.WinGame();
            run.Wait(3);
            return run;
        }

        [Fact]
        public void KeyBaskets_GiveKeys_AndAWinWithThreeOpensTheChestRoom_WithFewerPlayGoesOn()
        {
            // Runs once with 0 keys and once with 2. The level's key brings them to 1 and 3, so
            // only the second run opens the room with a closed chest. Both runs go on to level 2.
            foreach (int before in new[] { 0, 2 })
            {
                using GameRun run = GameRun.Playing();
                Keys.SetCurrency(before);
                // Before play, the level's ingredient shows 25 pieces and a key.
                Assert.Matches("Ingredient \\w+ x25 with a key", run.Show());
                PlayFirstLevel(run);
                Assert.Equal(before + 1, Keys.Currency);
                string screen = run.Show();
                Assert.Equal(before + 1 == 3, screen.Contains("window ChestRoomCanvas"));
                Assert.Equal(before + 1 == 3, screen.Contains("chest 1: closed"));
                Assert.Contains("level 2 level_2 ready", screen);
            }
        }

        [Fact]
        public void Chests_OpenWhileKeysLast_PayTheirPrize_GetMoreGivesKeysForAnAd_AndContinueLeaves()
        {
            using GameRun run = InTheRoom();
            // The coin balance before opening, so a coin prize can be told apart from a skin
            // prize.
            double coins = CurrencySystem.Instance.GetCurrency("coin").Currency;
            run.Tap("Chest(Clone)#1");
            run.Wait(1.5f);
            string screen = run.Show();
            // One chest uses all three keys, so a tap on the second chest leaves it closed until
            // more keys are got.
            Assert.Equal(0, Keys.Currency);
            Assert.Matches("chest 1: opened, (\\d+ coins|fridge_\\w+|box_wood|basket_metal)", screen);
            // A prize is either more coins or one of the skins now unlocked, and either one counts
            // as payment.
            bool paid = CurrencySystem.Instance.GetCurrency("coin").Currency > coins
                        || SkinPrizes.Any(InventorySystem.Instance.IsItemUnlocked);
            Assert.True(paid);

            run.Tap("Chest(Clone)#2");
            Assert.Contains("chest 2: closed", run.Show());
            run.Tap("GetMoreKeysButton");
            run.Wait(1);
            Assert.Contains(run.Log, l => l.StartsWith("Rewarded ad shown"));
            // The ad brings the keys back to 3, enough for the second chest.
            Assert.Equal(3, Keys.Currency);
            run.Tap("Chest(Clone)#2");
            run.Wait(1.5f);
            Assert.Contains("chest 2: opened", run.Show());

            int won = 0;
            // A local handler counts LevelWinEvent. It is unregistered right after the tap, so
            // later sends in other tests do not reach it. Exactly one win must come from Continue.
            void OnWin(LanroTra.Level.Events.LevelWinEvent e) => won++;
            EventManager.RegisterHandler<LanroTra.Level.Events.LevelWinEvent>(OnWin);
            run.Tap("ChestContinueButton");
            EventManager.UnregisterHandler<LanroTra.Level.Events.LevelWinEvent>(OnWin);
            Assert.Equal(1, won);
            Assert.DoesNotContain("window ChestRoomCanvas", run.Show());
        }

        [Fact]
        public void AChestsSkinPrize_OpensTheShopOnThatItemsPage_WithItSelectedAndWorn()
        {
            using GameRun run = InTheRoom();
            string prize = null;
            // Opens chests one after another, buying three keys with an ad after each one. The
            // loop ends only once some skin in SkinPrizes is unlocked.
            for (int n = 1; ; n++)
            {
                run.Tap($"Chest(Clone)#{n}");
                run.Wait(1.5f);
                prize = SkinPrizes.FirstOrDefault(InventorySystem.Instance.IsItemUnlocked);
                if (prize != null) break;
                run.Tap("GetMoreKeysButton");
                run.Wait(1);
            }

            string screen = run.Show();
            Assert.Contains("window SkinShopWindow", screen);
            Assert.Contains($"item {prize}: owned, selected", screen);
            // Exactly one item line on the shop screen ends as selected, and it is the prize.
            Assert.Single(screen.Split('\n'), l => l.StartsWith("item ") && l.EndsWith(", selected"));
            Assert.Contains(InventorySystem.Instance.GetPlayerEquippedShopItems(), item => item.ItemID == prize);
        }

        [Fact]
        public void KeyBubble_ShowsFromItsLevel_ItsAdAddsKeys_AndARestartKeepsThem()
        {
            // The bubble is absent at the start. It shows after a win from level index 1 and a
            // wait of 8.
            using (GameRun run = GameRun.Playing())
            {
                Assert.DoesNotContain("key bubble", run.Show());
                LevelSystem.Instance.SetLevelIndex(1);
                GameStateSystem.Instance.WinGame();
                run.Wait(8);
                Assert.Contains("key bubble", run.Show());
                run.Tap("Bubble");
                // Tapping the bubble grants one key, which a quit and a new run over the same
                // DataDir still hold.
                Assert.Equal(1, Keys.Currency);
                Host.Player.Quit();
                using GameRun again = GameRun.Playing(run.DataDir);
                Assert.Equal(1, Keys.Currency);
            }
        }

        [Fact]
        public void KeyRules_FromTheFirstKeyLevel_ThreeAChest_AndThePickThatReachesTheCountMovesTheNextKeyLevel()
        {
            using GameRun run = GameRun.Playing();
            // The first level is already a key level, and three keys are enough for a chest.
            // AddKeyEvent with 1 takes the count from 2 to 3.
            ChestRoomSystem chests = ChestRoomSystem.Instance;
            Assert.True(chests.IsKeyActiveInLevel());
            Keys.SetCurrency(2);
            Assert.False(chests.IsEnoughKeyCollected());
            EventManager.Send(AddKeyEvent.Create(1));
            Assert.True(chests.IsEnoughKeyCollected());

            // Levels 1 and 2 are under two key counts past the first key level; level 3 reaches it.
            LevelSystem.Instance.SetLevelIndex(2);
            EventManager.Send(KeyPickedEvent.Create(Vector3.zero));
            Assert.Equal(0, chests.LastKeyLevelIndex);
            LevelSystem.Instance.SetLevelIndex(3);
            EventManager.Send(KeyPickedEvent.Create(Vector3.zero));
            // Seven levels: 3 + (1 + 7) * 5.
            Assert.Equal(43, chests.LastKeyLevelIndex);

            // Opening a chest spends the keys, bringing the count from 3 back to 0.
            EventManager.Send(new LanroTra.UI.ChestRoom.Events.ChestOpenedEvent());
            Assert.Equal(0, Keys.Currency);
        }

        [Fact]
        public void KeyBubble_MovedAgainWhileMoving_StopsWhenTheLevelEnds()
        {
            using GameRun run = GameRun.Playing();
            LevelSystem.Instance.SetLevelIndex(1);
            GameStateSystem.Instance.WinGame();
            run.Wait(8);
            // A second move while the first runs, as a level built again makes.
            var bubble = Object.FindObjectOfType<BubbleMovementController>();
            bubble.MoveBubble();
            run.Wait(1);
            GameStateSystem.Instance.FailGame();
            // The half second lets the fail take effect before the position is taken.
            run.Wait(0.5f);
            Vector3 at = bubble.transform.position;
            run.Wait(2);
            Assert.Equal(at, bubble.transform.position);
        }
    }
}
