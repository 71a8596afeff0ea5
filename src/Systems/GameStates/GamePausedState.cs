using LanroTra.Core;
using LanroTra.Systems.Levels.Events;
using UnityEngine;

namespace LanroTra.Systems.GameStates
{
    /// <summary>
    /// Adds only the start event; start and stop hooks stay with the base class.
    /// </summary>
    [CreateAssetMenu(fileName = "Game Paused State", menuName = "Systems/Game States/Game Paused State")]
    public class GamePausedState : BaseGameState
    {
        protected override void InvokeStateStartEvent()
        {
            this.RaiseEvent(new GamePausedEvent());
        }
    }
}
