/*
 * These tests cover music, sound effects and haptics in a game driven through a GameRun host, and
 * each one checks the "sound X" and "Haptic: X" lines the run collects in its log. Boot clears
 * VibrationSystem's static haptic timestamp by reflection before starting play, because all tests
 * share one process. Status toggles on SoundSystem, MusicSystem and VibrationSystem are checked
 * both by their return values and by handlers that the tests register on EventManager and
 * unregister afterwards. One test restarts on the first run's data folder to show that the sound
 * setting persists.
 */
using System.Linq;
using System.Reflection;
using LanroTra.Systems.AudioSystems.MusicSystem;
using LanroTra.Systems.AudioSystems.MusicSystem.Events;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.AudioSystems.SoundSystem.Components;
using LanroTra.Systems.AudioSystems.SoundSystem.Events;
using LanroTra.Systems.AudioSystems.SoundSystem.Example;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Vibration;
using Host;
using LanroTra.Systems.Vibration.Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AudioTests
    {
        /// <summary>A new process starts the haptics' shared gap afresh; the tests share one process.</summary>
        private static GameRun Boot(string dataDir = null)
        {
            // The field is private and static, so only reflection reaches it. The zero is written
            // as 0d so that the boxed value is a double.
            typeof(VibrationSystem).GetField("lastHapticTime", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0d);
            return GameRun.Playing(dataDir);
        }

        /// <summary>Opens a box into the fridge and places a piece of the first basket in its lower left cell.</summary>
        private static void PlaceAPiece(GameRun run)
        {
            // Pick(1) then takes from the first basket, and Cell(0, 0) puts the piece on column 0,
            // row 0.
            run.Tap("Box(Clone)#1");
            run.Wait(0.5f);
            run.Pick(1);
            run.Cell(0, 0);
        }

        /// <summary>
        /// The filter keeps log order and duplicates, so a count of one sound's lines measures how
        /// many times it played.
        /// </summary>
        private static string[] Sounds(GameRun run) => run.Log.Where(l => l.StartsWith("sound ")).ToArray();

        [Fact]
        public void Play_StartsTheMusic_AndButtonsPiecesTheDoorAndAWinPlayTheirSoundsAndHaptics()
        {
            using var run = Boot();
            // Music is already logged once play has started, before any tap.
            Assert.Contains("sound Music1", run.Log);

            Host.Player.Tap("OpenButton");
            Assert.Contains("sound ButtonClick", run.Log);
            PlaceAPiece(run);
            Assert.Contains("sound box_open", run.Log);
            Assert.Contains("sound ObjectDespawnNew", run.Log);
            Assert.Contains("Haptic: LightImpact", run.Log);
            Host.Player.Tap("CloseButton");
            run.Wait(2);
            Assert.Contains("sound FridgeClose", run.Log);

            // The win is triggered directly rather than by filling the grid, and the six seconds
            // of game time let the coin and restore sounds and the heavy haptic happen.
            GameStateSystem.Instance.WinGame();
            run.Wait(6);
            Assert.Contains("sound SFX_Coins", run.Log);
            Assert.Contains("sound SFX_LevelRestore", run.Log);
            Assert.Contains("Haptic: HeavyImpact", run.Log);

            // A button that hides itself when tapped plays its click too.
            int clicks = Sounds(run).Count(s => s == "sound ButtonClick");
            Host.Player.Tap("NoThanksButton");
            Assert.Equal(clicks + 1, Sounds(run).Count(s => s == "sound ButtonClick"));
        }

        [Fact]
        public void SoundOff_SilencesEverySound_UntilSwitchedOn_AndARestartKeepsIt()
        {
            string dataDir;
            bool? sent = null;
            System.Action<SoundStatusChangedEvent> handler = e => sent = e.SoundStatus;
            EventManager.RegisterHandler(handler);
            using (var run = Boot())
            {
                dataDir = run.DataDir;
                // ChangeSoundStatus flips the setting and returns the new state, so the first call
                // from the default on state returns false.
                Assert.False(SoundSystem.Instance.ChangeSoundStatus());
                Assert.False(sent);
                // Clearing the log leaves only the lines produced after sound was switched off.
                run.Log.Clear();
                Host.Player.Tap("OpenButton");
                PlaceAPiece(run);
                Assert.Empty(Sounds(run));
            }
            // The handler comes off before the second run so that it sees no events from it.
            EventManager.UnregisterHandler(handler);

            // Passing the first run's data folder makes the second run read back the sound setting
            // saved there.
            using (var run = Boot(dataDir))
            {
                Assert.False(SoundSystem.Instance.IsSoundEnabled);
                Host.Player.Tap("OpenButton");
                // Music is not silenced by the sound switch. Distinct allows Music1 to be logged
                // more than once while requiring it to be the only sound.
                Assert.Equal(new[] { "sound Music1" }, Sounds(run).Distinct());

                Assert.True(SoundSystem.Instance.ChangeSoundStatus());
                Host.Player.Tap("CloseButton");
                Assert.Contains("sound ButtonClick", run.Log);
            }
        }

        [Fact]
        public void MusicOff_StopsIt_OnPlaysItAgain_AndVibrationOff_SilencesTheHaptics()
        {
            using var run = Boot();
            bool? music = null, vibration = null;
            System.Action<MusicStatusChangedEvent> onMusic = e => music = e.MusicStatus;
            System.Action<VibrationChangeEvent> onVibration = e => vibration = e.VibrationStatus;
            EventManager.RegisterHandler(onMusic);
            EventManager.RegisterHandler(onVibration);

            // The music toggle works like the sound one: the call returns the new state, stops the
            // AudioSource, and sends MusicStatusChangedEvent with false.
            Assert.False(MusicSystem.Instance.ChangeMusicStatus());
            Assert.False(music);
            Assert.False(MusicSystem.Instance.AudioSource.isPlaying);
            run.Log.Clear();
            // Turning music back on logs Music1 exactly once after the clear and starts the source
            // again.
            Assert.True(MusicSystem.Instance.ChangeMusicStatus());
            Assert.Equal(new[] { "sound Music1" }, Sounds(run));
            Assert.True(MusicSystem.Instance.AudioSource.isPlaying);

            Assert.False(VibrationSystem.Instance.ChangeVibrationStatus());
            Assert.False(vibration);
            PlaceAPiece(run);
            Assert.Contains("sound ObjectDespawnNew", run.Log);
            // With vibration off, the placed piece still plays its despawn sound but logs no
            // haptic of any kind.
            Assert.DoesNotContain(run.Log, l => l.StartsWith("Haptic"));
            EventManager.UnregisterHandler(onMusic);
            EventManager.UnregisterHandler(onVibration);
        }

        [Fact]
        public void Examples_PlayTheirSoundOnAClick_NoneWithSoundOff_AndTheirHapticsWithinTheGap()
        {
            using var run = Boot();
            // Its sounds are set while it is inactive, as the scene file would, before it wakes.
            var example = new GameObject("Example");
            example.SetActive(false);
            example.AddComponent<SoundClickDeneme>();
            // The sound list is set by field name while the object is inactive, so the component
            // has it before it is woken.
            example.GetComponent<SoundComponent>().Set("sounds", Host.Scenes.Sounds("DenemeSound").ToArray());
            example.SetActive(true);
            example.GetComponent<SoundClickDeneme>().OnPointerClick(null);
            Assert.Contains("sound DenemeSound", run.Log);
            // With sound off, its click plays nothing.
            SoundSystem.Instance.ChangeSoundStatus();
            int played = Sounds(run).Length;
            example.GetComponent<SoundClickDeneme>().OnPointerClick(null);
            Assert.Equal(played, Sounds(run).Length);

            var haptics = example.AddComponent<VibrationDeneme>();
            haptics._Heavy();
            // The light haptic comes straight after the heavy one and falls inside the shared gap,
            // so it is dropped. After 0.3 seconds of game time the same call gets through, which
            // shows the gap is shorter than that.
            haptics._Light();
            Assert.Contains("Haptic: HeavyImpact", run.Log);
            Assert.DoesNotContain("Haptic: LightImpact", run.Log);
            run.Wait(0.3f);
            haptics._Light();
            Assert.Contains("Haptic: LightImpact", run.Log);
        }
    }
}
