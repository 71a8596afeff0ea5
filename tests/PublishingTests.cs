/*
 * Tests ad and analytics behaviour: interstitials at level ends with their pacing and the no-ads
 * purchase, the immediate interstitial event and the block right after a level loads, publisher
 * events logged by settings, the shop and a win, and push plus the SDK sample components. Every
 * count rests on lines the run records, such as "Interstitial shown" and "Analytics event ...".
 * The ad and level state is held in singletons, so each assertion sees everything earlier in the
 * same test.
 */
using System.Linq;
using ElephantSDK;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Premium;
using LanroTra.Systems.Publishing.Advertising;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PublishingTests
    {
        /// <summary>
        /// Counts every interstitial since the run began, so each expected value is a running
        /// total.
        /// </summary>
        private static int Interstitials(GameRun run) => run.Log.Count(l => l.StartsWith("Interstitial shown"));

        /// <summary>Wins the level being played, then lets the next one load and play past its first seconds.</summary>
        private static void Win(GameRun run)
        {
            GameStateSystem.Instance.WinGame();
            run.Wait(5);
        }

        [Fact]
        public void LevelEnds_ShowAnInterstitialFromTheThirdLevel_AsOftenAsThePacingAllows_AndNoneWithNoAds()
        {
            using GameRun run = GameRun.Playing();
            Win(run);
            Win(run);
            // The wins ending levels 1 and 2 show no interstitial.
            Assert.Equal(0, Interstitials(run));
            Win(run);
            Assert.Equal(1, Interstitials(run));
            Win(run);
            // A fourth win straight after the third still shows none, because pacing holds it
            // back.
            Assert.Equal(1, Interstitials(run));
            // After a 30-second wait the pacing lets the next win show its interstitial.
            run.Wait(30);
            Win(run);
            Assert.Equal(2, Interstitials(run));
            Assert.Contains(run.Log, l => l.StartsWith("Analytics event Interstitial_Ad1"));

            // Once no-ads is bought, a win shows no interstitial even after a 30-second wait.
            PremiumSystem.Instance.BuyHasNoAd();
            run.Wait(30);
            Win(run);
            Assert.Equal(2, Interstitials(run));
        }

        [Fact]
        public void Pacing_TheImmediateFormSkipsIt_ButNotTheStartLevel_AndTheLevelLoadBlockHoldsTheNormalForm()
        {
            using GameRun run = GameRun.Playing();
            EventManager.Send(new ShowInterstitialAdImmediateEvent());
            // On the start level even the immediate form shows nothing.
            Assert.Equal(0, Interstitials(run));
            LevelSystem.Instance.SetLevelIndex(2);
            Win(run);
            EventManager.Send(new ShowInterstitialAdImmediateEvent());
            EventManager.Send(new ShowInterstitialAdImmediateEvent());
            // By now two have shown, counting the win and both immediate requests sent back to
            // back with no wait between them.
            Assert.Equal(2, Interstitials(run));

            // A level that has just loaded blocks interstitials for three seconds.
            run.Wait(30);
            // Unloading and loading again starts a fresh level load, which starts the block.
            LevelSystem.Instance.LevelUnLoaded();
            LevelSystem.Instance.ConfigureAndLoadLevel();
            run.Wait(1);
            EventManager.Send(ShowInterstitialAdEvent.Create(LanroTra.Systems.Publishing.InterstitialType.LevelEndFridgeClose));
            // One second after the load, the normal form is still blocked.
            Assert.Equal(2, Interstitials(run));
            run.Wait(3);
            EventManager.Send(ShowInterstitialAdEvent.Create(LanroTra.Systems.Publishing.InterstitialType.LevelEndFridgeClose));
            // Four seconds after the load, the block is over and the interstitial shows.
            Assert.Equal(3, Interstitials(run));
        }

        [Fact]
        public void SettingsTheShopAndAWin_LogTheirPublisherEvents()
        {
            using GameRun run = GameRun.Playing();
            run.Tap("SettingsButton");
            run.Tap("SoundToggle");
            run.Tap("VibrationToggle");
            run.Tap("SettingsBackground");
            run.Tap("ShopButton");
            run.Tap("CloseShopButton");
            Win(run);
            run.Wait(4);
            run.Tap("NoThanksButton");
            // Substring(16) strips the 16-character "Analytics event " prefix, and Distinct drops
            // names that were logged more than once.
            string[] logged = run.Log.Where(l => l.StartsWith("Analytics event ")).Select(l => l.Substring(16)).Distinct().ToArray();
            foreach (string name in new[] { "settings_button_tapped", "sound_off", "VibrationOffEvent", "settings_popup_closed",
                         "shop_button_tapped", "claim_5x_rw_offered", "claim_5x_rw_rejected", "money" })
                Assert.Contains(name, logged);
        }

        [Fact]
        public void LevelSeven_LogsItsLevelEvent_PushStartsAndAnOpenedNotificationSendsItsEvent_AndTheElephantSamplesRun()
        {
            using GameRun run = GameRun.Playing();
            Assert.Contains(run.Log, l => l.StartsWith("Push initialized: fridge-game-push"));
            LevelSystem.Instance.SetLevelIndex(6);
            Win(run);
            // Winning from level index 6 logs the Level7 event.
            Assert.Contains(run.Log, l => l == "Analytics event Level7");

            // The notification command with a no-op callback stands for the player opening a
            // notification.
            Host.Player.Command("notification", _ => { });
            Assert.Contains(run.Log, l => l == "Push event OS_NOTIFICATION_OPENED");

            new GameObject("Elephant").AddComponent<ElephantSDKCodeExamples>();
            var levels = new[] { new GameObject("Level A"), new GameObject("Level B") };
            var example = new GameObject("Example").AddComponent<ElephantSDKExample>();
            example.objects = levels;
            // The short wait lets the new components start; the sample then shows only the first
            // of its objects.
            run.Wait(0.1f);
            Assert.Contains(run.Log, l => l == "Elephant initialized");
            Assert.True(levels[0].activeSelf && !levels[1].activeSelf);
            // Key 1 switches to the second object, and key 2 switches back to the first.
            Input.PressKey(KeyCode.Alpha1);
            run.Wait(0.1f);
            Assert.True(!levels[0].activeSelf && levels[1].activeSelf);
            Input.PressKey(KeyCode.Alpha2);
            run.Wait(0.1f);
            Assert.True(levels[0].activeSelf);
        }
    }
}
