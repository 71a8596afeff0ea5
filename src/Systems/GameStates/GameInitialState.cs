using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Levels;
using MEC;
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems.GameStates
{
    /// <summary>
    /// Entry stage; the system enters it instantly at Initialize and again one second after every
    /// win or loss.
    /// </summary>
    [CreateAssetMenu(fileName = "Game Initial State", menuName = "Systems/Game States/Game Initial State")]
    public class GameInitialState : BaseGameState
    {
        protected override void InvokeStateStartEvent()
        {
            EventManager.Send(new GameInitialStateEvent());
        }

        protected override void OnStateStart()
        {
            // Tagged with this asset's instance ID and Abort, like the ready state's start.
            Timing.RunCoroutineSingleton(this.DelayedReady(), this.GetInstanceID(), SingletonBehavior.Abort);
        }

        /// <summary>
        /// After this state's delay, and once the level is built, the game moves on to the ready
        /// state, which starts it.
        /// </summary>
        private IEnumerator<float> DelayedReady()
        {
            yield return Timing.WaitForSeconds(this.DelayForNextState);

            while (!LevelSystem.Instance.IsLevelReady)
            {
                yield return Timing.WaitForOneFrame;
            }

            GameStateSystem.Instance.MoveToState(typeof(GameReadyState));
        }

        protected override void OnStateStop()
        {
        }
    }
}
