/*
 * While enabled, it listens for level loads; on each one it asks ChestRoomSystem whether the
 * bubble runs this level, and either takes the bubble down or activates, initializes and moves it.
 * A tap sends a rewarded-video request whose completed callback sends the bubble-key event and an
 * event carrying rewardedKeyCount.
 */
using LanroTra.PublisherEvents;
using LanroTra.Systems.ChestSystem;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing.Advertising;
using LanroTra.UI.KeyBubble.Events;
using UnityEngine;

namespace LanroTra.UI.KeyBubble.Bubble
{
    /// <summary>
    /// Starts the key bubble on each level where the chest room system allows it; a tap on the
    /// bubble shows a rewarded ad, which gives its keys.
    /// </summary>
    public class KeyBubbleController : MonoBehaviour
    {
        [SerializeField] private BubbleMovementController bubble;
        [SerializeField] private int rewardedKeyCount = 1;

        private void OnEnable()
        {
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
        }

        private void OnDisable()
        {
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
        }

        private void OnLevelLoaded(LevelLoadedEvent obj)
        {
            if (!ChestRoomSystem.Instance.IsRwBubbleActiveInLevel())
            {
                bubble.DeInitialize(true);
                return;
            }
            // The object is activated before Initialize and MoveBubble, so both run on an active
            // bubble.
            bubble.gameObject.SetActive(true);
            bubble.Initialize();
            bubble.MoveBubble();
        }

        public void OnBubbleTapped()
        {
            // The skipped and failed callbacks are null, so an ad that is not completed gives no
            // keys and sends nothing.
            EventManager.Send(ShowRewardedVideoEvent.Create(RewardedStatus.RewardedType.Other,
                () =>
                {
                    EventManager.Send(RewardedBubbleKeyEvent.Create());
                    EventManager.Send(KeyBubbleRewardedAdCompletedEvent.Create(rewardedKeyCount));
                }, null, null));
        }
    }
}
