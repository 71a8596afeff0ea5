/*
 * Manages chest keys, which are held as the "key" currency of CurrencySystem, and uses remote
 * config to decide whether keys and key bubbles appear in the current level. Initialize registers
 * handlers that add one key per AddKeyEvent, add event-given amounts for rewarded key bubbles and
 * get-more-keys requests, and remove three keys when a chest opens; DeInitialize removes the same
 * handlers. After a won level, CheckIsCanAndProceedToChestRoom opens the chest room window if
 * three keys are held, or sends a closed event otherwise. lastKeyLevelIndex is persisted through
 * its SavedAs key and SaveSystem.
 */
using System;
using UnityEngine;
using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Save;
using LanroTra.Systems.Windows;
using LanroTra.UI.ChestRoom;
using LanroTra.Chest.Events;
using LanroTra.UI.ChestRoom.Events;
using LanroTra.UI.KeyBubble.Events;

namespace LanroTra.Systems.ChestSystem
{
    [DisallowMultipleComponent]
    public class ChestRoomSystem : BaseSystem<ChestRoomSystem>
    {
        [SerializeField] private ChestRoomDataHolder chestRoomDataHolder;

        public ChestRoomDataHolder ChestRoomDataHolder => chestRoomDataHolder;

        [SavedAs("chestRoom/lastKeyLevelIndex")]
        private int lastKeyLevelIndex;

        public int LastKeyLevelIndex
        {
            get => lastKeyLevelIndex;
            set => lastKeyLevelIndex = value;
        }


        public int KeyCount => keyCount;


        private RemoteConfigurationSystem remoteConfigurationSystem =>
            _remoteConfigurationSystem ??= RemoteConfigurationSystem.Instance;

        private RemoteConfigurationSystem _remoteConfigurationSystem;

        /// <summary>
        /// Resolved lazily and cached on first use, so CurrencySystem must be ready by the first
        /// time a key is accessed.
        /// </summary>
        private CurrencyData keyData => _keyData ??= CurrencySystem.Instance.GetCurrency("key");
        private CurrencyData _keyData;

        private LevelSystem levelSystem => _levelSystem ??= LevelSystem.Instance;
        private LevelSystem _levelSystem;


        /// <summary>
        /// Truncates the currency balance to a whole number, so a balance of 2.9 reads as 2.
        /// </summary>
        private int keyCount => (int)keyData.Currency;

        // Remote Config -------------
        private int firstKeyLevel => (int)remoteConfigurationSystem.GetFloat("firstKeyLevel", 0);

        /// <summary>
        /// Each remote value is read as a float on every access, with 0 passed as the default, and
        /// truncated to an int.
        /// </summary>
        private int perLevelCountKey => (int)remoteConfigurationSystem.GetFloat("perLevelCountKey", 0);
        private int firstRwBubbleLevel => (int)remoteConfigurationSystem.GetFloat("firstRwBubbleLevel", 0);
        private int perLevelCountBubble => (int)remoteConfigurationSystem.GetFloat("perLevelCountBubble", 0);

        /// <summary>
        /// The keyActive and rwBubbleActive flags read the singleton directly instead of the cached
        /// field.
        /// </summary>
        private bool isChestRoomActive => RemoteConfigurationSystem.Instance.GetBool("keyActive");
        private bool isBubbleActive => RemoteConfigurationSystem.Instance.GetBool("rwBubbleActive");

        public override void Initialize()
        {
            EventManager.RegisterHandler<AddKeyEvent>(OnKeyAdd);
            EventManager.RegisterHandler<KeyPickedEvent>(OnKeyPicked);

            EventManager.RegisterHandler<ChestOpenedEvent>(OnChestOpened);
            EventManager.RegisterHandler<ChestRoomGetMoreKeysEvent>(
                OnChestRoomGetMoreKeys);
            EventManager.RegisterHandler<KeyBubbleRewardedAdCompletedEvent>(
                OnKeyBubbleRewardedVideoCompleted);
        }

        public override void DeInitialize()
        {
            EventManager.UnregisterHandler<AddKeyEvent>(OnKeyAdd);
            EventManager.UnregisterHandler<KeyPickedEvent>(OnKeyPicked);

            EventManager.UnregisterHandler<ChestOpenedEvent>(OnChestOpened);
            EventManager.UnregisterHandler<ChestRoomGetMoreKeysEvent>(
                OnChestRoomGetMoreKeys);
            EventManager.UnregisterHandler<KeyBubbleRewardedAdCompletedEvent>(
                OnKeyBubbleRewardedVideoCompleted);
        }

        public bool IsKeyActiveInLevel()
        {
            // "Greater than firstKeyLevel - 1" means "from firstKeyLevel on": with a firstKeyLevel
            // of 5, level 5 already gets keys.
            return levelSystem.CurrentLevelNumber > (firstKeyLevel - 1) && isChestRoomActive;
        }

        public bool IsRwBubbleActiveInLevel()
        {
            // Bubbles also show on every level where keys are not active, whatever the value of
            // rwBubbleActive.
            return (levelSystem.CurrentLevelNumber > (firstRwBubbleLevel - 1) && isBubbleActive) ||
                   !IsKeyActiveInLevel();
        }


        public bool IsEnoughKeyCollected()
        {
            // Three keys is the chest price, and OnChestOpened removes the same three.
            return keyCount >= 3;
        }

        /// <summary>
        /// After a won level: with the keys of a chest on a key level, the chest room opens;
        /// otherwise the win goes on at once.
        /// </summary>
        public void CheckIsCanAndProceedToChestRoom(string levelId)
        {
            if (IsKeyActiveInLevel() && IsEnoughKeyCollected())
            {
                Debug.Log("Chest room opens");
                chestRoomDataHolder.PrepareForChestRoom();
                WindowSystem.Instance.Show<ChestRoomCanvas>();
                EventManager.Send(new ChestRoomOpenedEvent());
            }
            else
                EventManager.Send(new ChestRoomClosedEvent());
        }

        private void OnKeyAdd(AddKeyEvent obj)
        {
            keyData.AddCurrency(1);
        }

        private void OnKeyPicked(KeyPickedEvent obj)
        {
            // Both operands are ints, so the division truncates before FloorToInt runs, and a
            // perLevelCountKey of 0 throws. For example, level 10 with firstKeyLevel 4 and
            // perLevelCountKey 3 gives 6 / 3 = 2.
            var gettingKeyCount = Mathf.FloorToInt((levelSystem.CurrentLevelNumber - firstKeyLevel) / perLevelCountKey);

            if (gettingKeyCount >= 2)
            {
                var total = levelSystem.AllLevels.Levels.Count;

                // The index only advances once the stored index has been reached. At level 10 with
                // 20 levels, the new index is 10 + 21 * 5 = 115, and it is saved at once so it
                // survives restarts.
                if (LastKeyLevelIndex <= levelSystem.CurrentLevelNumber)
                {
                    var newKeyLevelIndex = levelSystem.CurrentLevelNumber + (1 + total) * 5;

                    LastKeyLevelIndex = newKeyLevelIndex;
                    SaveSystem.Instance.Save(this);
                }
            }
        }

        private void OnChestOpened(ChestOpenedEvent obj)
        {
            keyData.AddCurrency(-3);
        }

        private void OnChestRoomGetMoreKeys(ChestRoomGetMoreKeysEvent obj)
        {
            // Differs from the rewarded-ad path only in the false passed as the second argument.
            keyData.AddCurrency(obj.Amount, false);
        }

        private void OnKeyBubbleRewardedVideoCompleted(KeyBubbleRewardedAdCompletedEvent obj)
        {
            keyData.AddCurrency(obj.Amount);
        }

        private void Editor_CollectChestKey(double keyCount = 3d)
        {
            keyData.AddCurrency(keyCount, false);
        }

        private void Editor_RemoveAllKeys()
        {
            // Adds the negated whole-key count, which brings the balance to zero apart from any
            // fractional part.
            keyData.AddCurrency(keyCount * -1, false);
        }
    }
}
