/*
 * Turns gameplay events from the EventManager into haptic feedback. Handlers are registered in
 * OnEnable and removed in OnDisable, so a disabled component reacts to nothing. Of the four
 * subscribed events, only an object spawn plays a vibration (a light impact); the win, fail and
 * reset-to-inventory handlers do nothing. The VibrationSystem singleton is fetched on first use.
 */
using UnityEngine;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Vibration;
using LanroTra.Systems.GameStates.Events;
using LanroTra.ObjectToFill.Events;

namespace LanroTra.Systems.Vibration
{
    public class HapticManager : MonoBehaviour
    {
        private VibrationSystem _vibrationSystem;
        private VibrationSystem vibrationSystem
        {
            get
            {
                // Uses Unity's null comparison, so a missing or destroyed instance is looked up
                // again on the next access instead of staying cached.
                if (_vibrationSystem == null)
                {
                    _vibrationSystem = VibrationSystem.Instance;
                }

                return _vibrationSystem;
            }
        }

        private float lastFailHapticTime = 0f;

        private void OnEnable()
        {
            ListenEvents();
        }

        private void OnDisable()
        {
            RemoveEventListeners();
        }

        private void ListenEvents()
        {
            EventManager.RegisterHandler<GameWonEvent>(OnGameWon);
            EventManager.RegisterHandler<GameFailedEvent>(OnGameFailed);

            EventManager.RegisterHandler<ObjectSpawnEvent>(OnObjectPlaced);
            EventManager.RegisterHandler<ResetToInventoryEvent>(OnCantObjectPlaced);
        }

        private void RemoveEventListeners()
        {
            EventManager.UnregisterHandler<GameWonEvent>(OnGameWon);
            EventManager.UnregisterHandler<GameFailedEvent>(OnGameFailed);

            EventManager.UnregisterHandler<ObjectSpawnEvent>(OnObjectPlaced);
            EventManager.UnregisterHandler<ResetToInventoryEvent>(OnCantObjectPlaced);
        }

        private void OnGameWon(GameWonEvent gameWonEvent)
        {
        }
        private void OnGameFailed(GameFailedEvent gameFailedEvent)
        {
        }

        /// <summary>
        /// Routed through TriggerLight, so spawns closer together than 0.2 s produce a single
        /// pulse.
        /// </summary>
        private void OnObjectPlaced(ObjectSpawnEvent objectPlaceHapticEvent)
        {
            vibrationSystem.TriggerLight();
        }
        private void OnCantObjectPlaced(ResetToInventoryEvent objectNonPlacableHpaticEvent)
        {

        }
    }
}
