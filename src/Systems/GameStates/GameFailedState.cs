/*
 * State asset that GameStateSystem.FailGame moves to; it only announces the loss, and FailGame
 * itself schedules the return to the initial state one second later.
 */
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using UnityEngine;

namespace LanroTra.Systems.GameStates
{
    /// <summary>
    /// Raises GameFailedEvent when the state starts, once for each loss.
    /// </summary>
    [CreateAssetMenu(fileName = "Game Failed State", menuName = "Systems/Game States/Game Failed State")]
    public class GameFailedState : BaseGameState
    {
        protected override void InvokeStateStartEvent()
        {
            EventManager.Send(new GameFailedEvent());
        }

        protected override void OnStateStart()
        {
        }

        protected override void OnStateStop()
        {
        }
    }
}
