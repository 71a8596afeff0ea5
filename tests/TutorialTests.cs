/*
 * Plays a game run and checks the tutorial hints, the zoning panel, the finger cursor and several
 * supporting systems by reading the run's screen dump, its log, PlayerPrefs and scene objects. The
 * level-two tutorial records each finished step as a PlayerPrefs int set to 1. The first test
 * depends on these flags: the steps show again when the level is rebuilt in the same session, but
 * not in a new GameRun reopened on the same DataDir. Waits in seconds give animations, level loads
 * and async loads time to finish before each assert.
 */
using LanroTra.Systems.AddressableSystem;
using LanroTra.Systems.Currency;
using LanroTra.Systems.Feedback.Emoji;
using LanroTra.Systems.Feedback.Text;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Input;
using LanroTra.Systems.Levels;
using LanroTra.Systems.TimeScale;
using LanroTra.Systems.Tutorial;
using LanroTra.Systems.Windows;
using LanroTra.UI.Cursors.Finger;
using LanroTra.Utility.TypeReferences;
using LanroTra.Utility.TypeReferences.Example;
using LanroTra.Windows;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests
    {
        [Fact]
        public void FirstLevel_ShowsTheTapHint_UntilTheFirstInput_AndOnceItIsWonLevelTwoShowsEachStepOnce()
        {
            using GameRun run = GameRun.Playing();
            Assert.Contains("window TapHandTutorial(Clone)", run.Show());
            // The first input on the first level must hide the tap hint.
            run.Tap("Box(Clone)#1");
            Assert.DoesNotContain("window TapHandTutorial(Clone)", run.Show());

            // FillByPlay completes level 1, and the five-second wait covers the win and the load
            // of level 2.
            run.FillByPlay();
            run.Wait(5);
            Assert.Contains("level 2 level_2 ready", run.Show());
            Assert.Contains("tutorial hand at", run.Show());
            // Each step flag is read right after its step, which shows that the steps are recorded
            // in order: box pick, slide, then basket pick.
            Assert.Equal(1, PlayerPrefs.GetInt("SecondLevelTutorialStateBoxPickSequence", 0));
            run.Tap("Box(Clone)#1");
            Assert.Equal(1, PlayerPrefs.GetInt("SecondLevelTutorialStateSlideSequece", 0));
            run.Wait(1);
            run.Pick(1);
            Assert.Equal(1, PlayerPrefs.GetInt("SecondLevelTutorialStateBasketPickSequence", 0));

            // Built again in the same visit, as the grocery shop's continue does, the level shows its steps again.
            LevelSystem.Instance.LevelUnLoaded();
            LevelSystem.Instance.ConfigureAndLoadLevel();
            run.Wait(1);
            Assert.Contains("tutorial hand at", run.Show());
            // A later session plays the level again without them.
            Host.Player.Quit();
            using GameRun again = GameRun.Playing(run.DataDir);
            Assert.Contains("level 2 level_2 ready", again.Show());
            Assert.DoesNotContain("tutorial hand at", again.Show());
        }

        [Fact]
        public void PastLevelTwo_NoTutorialHandShows_AsPiecesArePlaced()
        {
            using GameRun run = GameRun.Playing();
            // Index 1 followed by a win lands on level 2, where the hand still shows. The second
            // win reaches level 3.
            LevelSystem.Instance.SetLevelIndex(1);
            GameStateSystem.Instance.WinGame();
            run.Wait(5);
            Assert.Contains("tutorial hand at", run.Show());
            GameStateSystem.Instance.WinGame();
            run.Wait(5);
            Assert.Contains("level 3 level_3 ready", run.Show());

            run.Tap("Box(Clone)#1");
            // Places two pieces, at cells (0,0) and (2,0), after one box tap.
            for (int x = 0; x < 4; x += 2)
            {
                run.Pick(1);
                run.Cell(x, 0);
            }
            Assert.Contains("placed", run.Show());
            Assert.DoesNotContain("tutorial hand at", run.Show());
            // The log must not hold any HandAppear sound entry, so the hand did not appear even
            // briefly.
            Assert.DoesNotContain("sound HandAppear", run.Log);
        }

        [Fact]
        public void EachLevelLoad_ShowsTheZoningPanel_WithTheCurrentLevelMarked()
        {
            using GameRun run = GameRun.Playing();
            Assert.Contains("zone Kitchen, level 1 marked", run.Show());
            GameStateSystem.Instance.WinGame();
            run.Wait(5);
            Assert.Contains("zone Kitchen, level 2 marked", run.Show());
        }

        [Fact]
        public void APress_ShowsTheFingerCursorAtThePress_AndTheReleaseHidesIt()
        {
            using GameRun run = GameRun.Playing();
            // The true argument includes inactive children, which is needed because the cursor is
            // inactive while nothing is pressed.
            FingerCursor cursor = Object.FindObjectOfType<FingerCursorController>().GetComponentInChildren<FingerCursor>(true);
            bool shownOnPress = false;
            Vector3 shownAt = default, pressedAt = default;
            // The handler captures the cursor state at the moment of the press, because once Tap
            // returns the release has already hidden it.
            InputSystem.Instance.OnDown += point =>
            {
                shownOnPress = cursor.gameObject.activeSelf;
                shownAt = cursor.transform.position;
                pressedAt = point;
            };
            run.Tap("Box(Clone)#1");
            Assert.True(shownOnPress);
            // The cursor sits at the press point with z set to 0.
            Assert.Equal(new Vector3(pressedAt.x, pressedAt.y, 0), shownAt);
            Assert.False(cursor.gameObject.activeSelf);
        }

        [Fact]
        public void FeedbackTimeScaleAddressablesTypeReferencesAndTheTestWindow_WorkWhenCalled()
        {
            using GameRun run = GameRun.Playing();
            TextFeedback text = WindowSystem.Instance.Get<TextFeedback>();
            text.Text = "Great!";
            text.Appear();
            run.Wait(0.1f);
            Assert.Contains("window TextFeedback", run.Show());
            Assert.Contains("text FeedbackText: Great!", run.Show());
            WindowSystem.Instance.Get<EmojiFeedback>().SetEmojiType(EmojiType.HeartEyes).Appear();
            run.Wait(0.1f);
            Assert.Equal("HeartEyes", Object.FindObjectOfType<EmojiFeedback>().GetComponent<UnityEngine.UI.Image>().sprite.name);
            // In total 1.6 s after they appear, both feedback windows must be gone again.
            run.Wait(1.5f);
            Assert.DoesNotContain("window TextFeedback", run.Show());
            Assert.DoesNotContain("window EmojiFeedback", run.Show());

            // The test expects a time scale of 0.1 right after the call and 1 again once 1.5 s
            // have passed.
            TimeScaleSystem.Instance.SetSlower(0.25f, 1f);
            Assert.Equal(0.1f, Time.timeScale);
            run.Wait(1.5f);
            Assert.Equal(1f, Time.timeScale);

            // A holder for CurrencyData is registered before any CurrencyData load through the
            // system.
            AddressablesSystem.Instance.AddNewHolder(typeof(CurrencyData), AsyncOperationHandleHolder<CurrencyData>.Instance);
            var coinReference = new AssetReference("Currencies/Coin");
            CurrencyData coin = null;
            GameObject basket = null;
            AddressablesSystem.Instance.LoadAssetAsync<CurrencyData>(coinReference, loaded => coin = loaded);
            AddressablesSystem.Instance.InstantiateAssetAsync(new AssetReference("Baskets/Basket"), made => basket = made);
            run.Wait(0.1f);
            // The loaded asset must be the same instance that Resources.Load returns for that
            // path.
            Assert.Same(Resources.Load<CurrencyData>("Currencies/Coin"), coin);
            Assert.NotNull(basket);
            AddressablesSystem.Instance.ReleaseLoadedTargetAsset(coin);
            AddressablesSystem.Instance.ReleaseTargetGameObject(basket);
            run.Wait(0.1f);
            Assert.False(coinReference.IsValid());
            // Uses == rather than Assert.Null, because Unity's overloaded equality reports a
            // destroyed object as null while the C# reference still exists.
            Assert.True(basket == null);

            // Converts implicitly from a Type. The callbacks are invoked by hand around a JSON
            // round trip into a new instance, so resolved.Type must come back from the serialized
            // data alone.
            ClassTypeReference reference = typeof(IGreetingLogger);
            ((ISerializationCallbackReceiver)reference).OnBeforeSerialize();
            var resolved = new ClassTypeReference();
            JsonUtility.FromJsonOverwrite(JsonUtility.ToJson(reference), resolved);
            ((ISerializationCallbackReceiver)resolved).OnAfterDeserialize();
            Assert.Equal(typeof(IGreetingLogger), resolved.Type);

            WindowSystem.Instance.Show<WindowsTest>();
            run.Wait(0.1f);
            Assert.True(WindowSystem.Instance.IsVisible<WindowsTest>());
            WindowSystem.Instance.Hide<WindowsTest>();
            run.Wait(0.1f);
            Assert.False(WindowSystem.Instance.IsVisible<WindowsTest>());
        }

        [Fact]
        public void ForceGet_ReusesTheTutorialOfItsPrefab_AndASecondLoadOfAReferenceInFlightGetsTheAsset()
        {
            using GameRun run = GameRun.Playing();
            BaseHandTutorial prefab = TutorialSystem.Instance.HandTutorialPrefabs[0];
            TapHandTutorial hand = TutorialSystem.Instance.ForceGet<TapHandTutorial>(prefab);
            // A second ForceGet with the same prefab returns the same instance. The true argument
            // makes FindObjectsOfType count inactive objects too, so exactly one exists.
            Assert.Same(hand, TutorialSystem.Instance.ForceGet<TapHandTutorial>(prefab));
            Assert.Single(Object.FindObjectsOfType<TapHandTutorial>(true));

            // The holder is registered again because this test runs on its own fresh GameRun.
            AddressablesSystem.Instance.AddNewHolder(typeof(CurrencyData), AsyncOperationHandleHolder<CurrencyData>.Instance);
            var coinReference = new AssetReference("Currencies/Coin");
            CurrencyData first = null, second = null;
            AddressablesSystem.Instance.LoadAssetAsync<CurrencyData>(coinReference, loaded => first = loaded);
            // The second load is issued before the first completes. Both callbacks must still
            // receive the same asset.
            AddressablesSystem.Instance.LoadAssetAsync<CurrencyData>(coinReference, loaded => second = loaded);
            run.Wait(0.1f);
            Assert.NotNull(first);
            Assert.Same(first, second);
        }
    }
}
