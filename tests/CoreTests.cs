/*
 * Checks start-up and the shared systems. It covers the order of the start logs and the loading
 * overlay, saved counters across runs over one data folder, and the welcome shown on first boot
 * only. It also covers EventManager when a handler removes itself, the timing from a win back to
 * the initial state, the scene fallback and camera mapping, and a window being hidden and shown.
 * Some tests use a bare GameRun and others GameRun.Playing. The persistence tests quit Host.Player
 * before starting a second run on the same DataDir.
 */
using System.Linq;
using Host;
using LanroTra.Systems.Cameras;
using LanroTra.Systems.Scenes;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.EventSystem.Example;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.Loading;
using LanroTra.Windows;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CoreTests
    {
        [Fact]
        public void Start_InitializesSystemsInOrder_ClosesLoading_ShowsMainMenu()
        {
            using var run = new GameRun();
            // The long wait of 120 lets start-up and the loading overlay run to their end.
            run.Wait(120);

            // IndexOf gives -1 for a missing line. So save >= 0 checks that SaveSystem logged at
            // all, and app > save checks that AppSystem came after it. The whole log is joined
            // into the failure message.
            int save = run.Log.IndexOf("SaveSystem Initialized"), app = run.Log.IndexOf("[GG] AppSystem Initialized.");
            Assert.True(save >= 0 && app > save, string.Join("\n", run.Log));
            Assert.DoesNotContain(run.Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
            string screen = run.Show();
            Assert.Contains("window MainMenuWindow", screen);
            Assert.DoesNotContain("window LoadingWindow", screen);
            Assert.Contains("state GamePlayingState", screen);
            // The open-loading overlay counted to 100% and closed.
            var bar = Object.FindObjectsOfType<UnityEngine.UI.Slider>(true).Single(s => s.name == "LoadingBar");
            // The bar's value is 1 to two decimal places, and the bar is hidden afterwards.
            Assert.Equal(1f, bar.value, 2);
            Assert.False(bar.gameObject.activeInHierarchy);
        }

        [Fact]
        public void SavedCounter_IsReadBackInTheNextRun_AndAnEmptyFolderStartsFromDefaults()
        {
            string dir;
            using (var first = new GameRun())
            {
                dir = first.DataDir;
                first.Wait(5);
                // The first level's play started by itself.
                Assert.Equal(1, GameStateSystem.Instance.GamesStarted);
                Host.Player.Quit();
            }
            using (var second = new GameRun(dir))
            {
                second.Wait(0.1f);
                // The count from the first run is read back, not reset to zero.
                Assert.Equal(1, GameStateSystem.Instance.GamesStarted);
                Host.Player.Quit();
                Assert.DoesNotContain(second.Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
            }
        }

        [Fact]
        public void TheMainMenu_WelcomesANewPlayer_ShowsTheSpinWithItsHand_AndASecondBootHasNoWelcome()
        {
            string dir;
            using (var first = GameRun.Playing())
            {
                dir = first.DataDir;
                first.Wait(1);
                string screen = first.Show();
                // The welcome text and its success sound come on the first boot only. The free
                // spin label shows on both boots, and its hand on the first.
                Assert.Contains("Welcome to Fridge!", screen);
                Assert.Contains("sound SFX_Success", first.Log);
                Assert.Contains("text SpinIconText: Free spin", screen);
                Assert.NotNull(GameObject.Find("SpinHand(Clone)"));
                Host.Player.Quit();
            }
            using (var second = GameRun.Playing(dir))
            {
                second.Wait(1);
                Assert.DoesNotContain("Welcome", second.Show());
                Assert.DoesNotContain("sound SFX_Success", second.Log);
                Assert.Contains("text SpinIconText: Free spin", second.Show());
            }
        }

        [Fact]
        public void EventExample_ListenerLogsTheInvokersMessage()
        {
            using var run = new GameRun();
            new GameObject("Listener", typeof(EventTestListener));
            new GameObject("Invoker", typeof(EventTestInvoker));
            run.Wait(0.1f);
            Assert.Contains("Message : This message was sent instantly!", run.Log);
        }

        /// <summary>
        /// An empty event type private to these tests, so no game handler receives it.
        /// </summary>
        private class PingEvent : CustomEvent { }

        [Fact]
        public void EventManager_HandlerMayUnregisterItselfDuringTheSend()
        {
            // Once removes itself inside the first send, and Always stays for both sends, so the
            // counts end at 1 and 2. Always still runs in the send where Once was removed.
            int first = 0, second = 0;
            void Once(PingEvent e) { first++; EventManager.UnregisterHandler<PingEvent>(Once); }
            void Always(PingEvent e) => second++;
            EventManager.RegisterHandler<PingEvent>(Once);
            EventManager.RegisterHandler<PingEvent>(Always);
            EventManager.Send(new PingEvent());
            EventManager.Send(new PingEvent());
            EventManager.UnregisterHandler<PingEvent>(Always);
            Assert.Equal((1, 2), (first, second));
        }

        [Fact]
        public void WinGame_ReturnsToTheInitialStateAfterOneSecond()
        {
            using var run = new GameRun();
            run.Wait(2);
            GameStateSystem.Instance.WinGame();
            // After 0.1 seconds the state is still won. By 1.3 seconds in all it has gone back to
            // the initial state, with one win counted.
            run.Wait(0.1f);
            Assert.True(GameStateSystem.Instance.IsGameWon);
            run.Wait(1.2f);
            Assert.True(GameStateSystem.Instance.IsGameInitialState);
            Assert.Equal(1, GameStateSystem.Instance.GamesWon);
        }

        [Fact]
        public void AnEmptyInitialScene_FallsBackToTheGameScene_FoundOpenByName_WhoseCameraMapsAPointOnTheCanvas()
        {
            using var run = new GameRun();
            // An empty SceneReference as the initial scene still ends with level 1 ready and the
            // scene named Game open.
            SceneSystem.Instance.Set("initialScene", new SceneReference());
            run.Wait(3);
            Assert.Contains("level 1 level_1 ready", run.Show());
            Assert.True(SceneSystem.Instance.IsSceneOpen("Game"));

            // A UI camera set 100 units to the side, with a point 10 units straight ahead of the
            // main camera expected to map to the origin of UI world space.
            var uiCamera = new GameObject("UICamera", typeof(Camera));
            uiCamera.transform.position = new Vector3(100, 0, -10);
            CameraSystem.Instance.Set("uiCamera", uiCamera.GetComponent<Camera>());
            Vector3 ahead = CameraSystem.Instance.MainCamera.transform.position + Vector3.forward * 10;
            Assert.Equal(Vector3.zero, CameraSystem.Instance.FromMainWorldPointToUIWorldPoint(ahead));
        }

        [Fact]
        public void AWindowHiddenAndDeactivated_AppearsAgain_AndAnAppearDuringItsHideKeepsItShown()
        {
            using var run = new GameRun();
            run.Wait(2);
            var window = WindowSystem.Instance.Get<WindowsTest>();
            // Hiding with disActivate turns the GameObject off, and Appear must turn it on again.
            // The second pair calls Appear straight after the hide, before it has run, and the
            // window must still end shown.
            window.Disappear(disActivate: true);
            run.Wait(0.1f);
            Assert.False(window.gameObject.activeSelf);
            window.Appear();
            run.Wait(0.1f);
            Assert.True(window.gameObject.activeSelf && window.IsVisible);
            window.Disappear(disActivate: true);
            window.Appear();
            run.Wait(0.1f);
            Assert.True(window.gameObject.activeSelf && window.IsVisible);
        }
    }
}
