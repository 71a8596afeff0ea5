using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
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
        }

        protected override void OnStateStop()
        {
        }
    }
}
