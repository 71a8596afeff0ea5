/*
 * Rejects the bonus level offer in this order: hides the serialized window, has GameStateSystem
 * win the game, then sends BonusLevelRwRejectedEvent.
 */
using LanroTra.PublisherEvents;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Windows;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace LanroTra.BonusLevel
{
    public class NoButton : MonoBehaviour
    {
        [SerializeField] private BaseWindow bonusWindow;

        public void OnNoButton()
        {
            bonusWindow.Disappear();
            GameStateSystem.Instance.WinGame();
            EventManager.Send(BonusLevelRwRejectedEvent.Create());
        }
    }
}
