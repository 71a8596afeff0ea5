/*
 * State asset for active play, entered by StartGame and ResumeGame; it announces play on start and
 * sends GamePlayingEndEvent from its stop hook, while MoveToState calls StopState on the current
 * state before every move.
 */
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using UnityEngine;

namespace LanroTra.Systems.GameStates
{
    [CreateAssetMenu(fileName = "Game Playing State", menuName = "Systems/Game States/Game Playing State")]
    public class GamePlayingState : BaseGameState
    {
        protected override void InvokeStateStartEvent()
        {
            EventManager.Send(new GamePlayingEvent());
        }

        protected override void OnStateStart()
        {
        }

        protected override void OnStateStop()
        {
            EventManager.Send(new GamePlayingEndEvent());
        }
    }
}
