/*
 * State asset between the initial state and play: its start hook schedules
 * GameStateSystem.StartGame one frame later, which counts the game and moves on to the playing
 * state.
 */
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using MEC;
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems.GameStates
{
    [CreateAssetMenu(fileName = "Game Ready State", menuName = "Systems/Game States/Game Ready State")]
    public class GameReadyState : BaseGameState
    {
        protected override void InvokeStateStartEvent()
        {
            EventManager.Send(new GameReadyEvent());
        }

        protected override void OnStateStart()
        {
            // With this asset's ID as tag and Abort, a second start while one is pending does not
            // queue a second StartGame.
            Timing.RunCoroutineSingleton(this.DelayedStart(), this.GetInstanceID(), SingletonBehavior.Abort);
        }

        private IEnumerator<float> DelayedStart()
        {
            // StartGame then does not run while the move into this state is still in progress.
            yield return Timing.WaitForOneFrame;
            GameStateSystem.Instance.StartGame();
        }

        protected override void OnStateStop()
        {
        }
    }
}
