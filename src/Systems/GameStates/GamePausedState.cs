/*
 * Pause state asset that GameStateSystem.PauseGame moves to; it supplies only the start event and
 * leaves the start and stop hooks to BaseGameState.
 */
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using UnityEngine;

namespace LanroTra.Systems.GameStates
{
    [CreateAssetMenu(fileName = "Game Paused State", menuName = "Systems/Game States/Game Paused State")]
    public class GamePausedState : BaseGameState
    {
        protected override void InvokeStateStartEvent()
        {
            EventManager.Send(new GamePausedEvent());
        }
    }
}
