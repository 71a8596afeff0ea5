/*
 * Tests the settings popup and the UI around it: the sound, vibration and music toggles and how
 * they are kept, the privacy link and purchase restore, the no-ads purchase through the Store
 * stub, the offline popup, the review flow, and the ToggleButton component. Tests that check saved
 * state use two runs on one data folder: the first GameRun is disposed before the second boots
 * from that folder.
 */
using System.Linq;
using LanroTra.RateUs.Events;
using LanroTra.Systems.AudioSystems.MusicSystem;
using LanroTra.Systems.AudioSystems.SoundSystem;
using Host;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.IAP;
using LanroTra.Systems.Premium;
using LanroTra.Systems.Vibration;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests
    {


        [Fact]
        public void SettingsPopUp_ShowsTheSavedStates_EachToggleSwitchesItsSystem_AndARestartKeepsThem()
        {
            string dataDir;
            using (var run = GameRun.Playing())
            {
                dataDir = run.DataDir;
                run.Tap("SettingsButton");
                string screen = run.Show();
                Assert.Contains("window SettingsPopUp(Clone)", screen);
                Assert.Contains("toggle VibrationToggle on", screen);
                Assert.Contains("toggle SoundToggle on", screen);
                // A fresh data folder starts with all three toggles on.
                Assert.Contains("toggle MusicToggle on", screen);

                run.Tap("SoundToggle");
                run.Tap("VibrationToggle");
                run.Tap("MusicToggle");
                // Each tap turns its own system off.
                Assert.False(SoundSystem.Instance.IsSoundEnabled);
                Assert.False(VibrationSystem.Instance.IsVibrationEnabled);
                Assert.False(MusicSystem.Instance.IsMusicEnabled);
                // Clearing the log leaves only what the OpenButton tap records, and with sound off
                // no "sound " line should appear.
                run.Log.Clear();
                run.Tap("OpenButton");
                Assert.DoesNotContain(run.Log, l => l.StartsWith("sound "));
            }

            using (var run = GameRun.Playing(dataDir))
            {
                // Music stays off from the boot of the second run, so its track is never logged.
                Assert.DoesNotContain("sound Music1", run.Log);
                run.Tap("SettingsButton");
                string screen = run.Show();
                Assert.Contains("toggle VibrationToggle off", screen);
                Assert.Contains("toggle SoundToggle off", screen);
                Assert.Contains("toggle MusicToggle off", screen);
                run.Tap("SettingsBackground");
                // Tapping the background closes the popup.
                Assert.DoesNotContain("SettingsPopUp", run.Show());
            }
        }

        [Fact]
        public void PrivacyPolicy_OpensItsUrl_AndRestore_FindsNothingToRestore()
        {
            using var run = GameRun.Playing();
            run.Tap("SettingsButton");
            run.Tap("PrivacyPolicyButton");
            // The privacy button is checked through the OpenURL line that the run records.
            Assert.Contains("OpenURL https://example.com/privacy", run.Log);
            run.Tap("RestorePurchaseButton");
            Assert.Contains(run.Log, l => l.Contains("no purchases available to restore"));
            // Restoring with nothing bought leaves no-ads unset.
            Assert.False(IAPSystem.IsNoAds);
        }

        [Fact]
        public void NoAds_UnpaidKeepsTheButton_PaidHidesItAndIsKeptAfterARestart()
        {
            string dataDir;
            using (var run = GameRun.Playing())
            {
                dataDir = run.DataDir;
                run.Tap("SettingsButton");
                run.Tap("NoAdsButton");
                // The Store stub answers unpaid by default, so the button stays and neither no-ads
                // flag is set.
                Assert.Contains("Store: purchase of com.game.fridge.noads not paid", run.Log);
                Assert.Contains("button NoAdsButton", run.Show());
                Assert.False(IAPSystem.IsNoAds);
                Assert.False(PremiumSystem.Instance.HasNoAd);

                // AnswersPaid is static and would last beyond this test, so finally puts it back
                // even if the tap throws.
                Store.AnswersPaid = true;
                try
                {
                    run.Tap("NoAdsButton");
                }
                finally
                {
                    Store.AnswersPaid = false;
                }
                Assert.DoesNotContain("button NoAdsButton", run.Show());
                Assert.True(IAPSystem.IsNoAds);
                Assert.True(PremiumSystem.Instance.HasNoAd);
            }

            using (var run = GameRun.Playing(dataDir))
            {
                // Both no-ads flags come back from the saved folder, and the button stays hidden.
                Assert.True(IAPSystem.IsNoAds);
                Assert.True(PremiumSystem.Instance.HasNoAd);
                run.Tap("SettingsButton");
                Assert.DoesNotContain("button NoAdsButton", run.Show());
            }
        }

        [Fact]
        public void Offline_ShowsTheNoInternetPopUp_AndTryAgainClosesItOnlyOnceOnline()
        {
            try
            {
                using var run = GameRun.Playing();
                // The offline command holds for five seconds before the no-internet popup is
                // checked.
                Host.Player.Command("offline", _ => { });
                run.Wait(5);
                Assert.Contains("window NoInternetPopup(Clone)", run.Show());
                run.Tap("TryAgainButton");
                // Try again while still offline leaves the popup open.
                Assert.Contains("window NoInternetPopup(Clone)", run.Show());

                Host.Player.Command("online", _ => { });
                run.Tap("TryAgainButton");
                run.Wait(3);
                // Once back online, try again closes it within three seconds.
                Assert.DoesNotContain("NoInternetPopup", run.Show());
            }
            finally
            {
                // Runs even when an assertion fails, so later tests boot reachable over a local
                // network.
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }

        [Fact]
        public void ReachingLevel3_ShowsTheReviewFlowOnce_AndNeverAfterItWasSeen()
        {
            using var run = GameRun.Playing();
            GameStateSystem.Instance.WinGame();
            run.Wait(6);
            run.Tap("NextButton");
            // The first win and Next reach level 2, which shows no review.
            Assert.DoesNotContain("Review flow shown", run.Log);
            GameStateSystem.Instance.WinGame();
            run.Wait(6);
            // The second win reaches level 3 and shows the review flow exactly once.
            Assert.Single(run.Log, l => l == "Review flow shown");

            EventManager.Send(RequestRateUsEvent.Create());
            run.Wait(1);
            // A later rate-us request does not show the flow again.
            Assert.Single(run.Log, l => l == "Review flow shown");
        }

        [Fact]
        public void ToggleButton_InstantiatedWithItsToggle_FlipsItOncePerDrag()
        {
            using var run = GameRun.Playing();
            // Builds a UI object with a Toggle and gives its ToggleButton a "toggle" field
            // pointing at that Toggle.
            GameObject prefab = Host.Scenes.MakeUI("DragToggle", null, typeof(Toggle));
            prefab.AddComponent<ToggleButton>().Set("toggle", prefab.GetComponent<Toggle>());
            Toggle toggle = Object.Instantiate(prefab).GetComponent<Toggle>();
            // Turning the template off leaves only the clone, named DragToggle(Clone), for the
            // drag to find.
            prefab.SetActive(false);
            bool before = toggle.isOn;
            run.Wait(0.1f);

            Host.Player.Drag("DragToggle(Clone)", "DragToggle(Clone)");
            // Pressing and releasing on the same object flips the toggle once, so its state
            // differs from before the drag.
            Assert.NotEqual(before, toggle.isOn);
            Assert.DoesNotContain(run.Log, l => l.StartsWith("Exception"));
        }
    }
}
