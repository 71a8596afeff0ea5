/*
 * State asset that GameStateSystem.WinGame moves to; WinGame itself schedules the return to the
 * initial state one second later, so its hooks stay empty.
 */
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using UnityEngine;

namespace LanroTra.Systems.GameStates
{
    /// <summary>
    /// Raises GameWonEvent on start, once for each win.
    /// </summary>
    [CreateAssetMenu(fileName = "Game Won State", menuName = "Systems/Game States/Game Won State")]
    public class GameWonState : BaseGameState
    {
        protected override void InvokeStateStartEvent()
        {
            EventManager.Send(new GameWonEvent());
        }

        /// <summary>
        /// No setup is needed on start, since leaving this state is driven by WinGame's coroutine.
        /// </summary>
        protected override void OnStateStart()
        {
        }

        protected override void OnStateStop()
        {
        }
    }
}
