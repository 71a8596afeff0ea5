using System;
using UnityEngine;
using LanroTra.Systems.Currency;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Publishing.RemoteConfig;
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


        /// <summary>
        /// Resolved lazily so the singleton is only looked up when first needed, not during field
        /// initialisation.
        /// </summary>
        private RemoteConfigurationSystem remoteConfigurationSystem =>
            _remoteConfigurationSystem ??= RemoteConfigurationSystem.Instance;

        private RemoteConfigurationSystem _remoteConfigurationSystem;

        private CurrencyData keyData => _keyData ??= Singleton<CurrencySystem>.Instance.GetCurrencyData("key");
        private CurrencyData _keyData;

        private LevelSystem levelSystem => _levelSystem ??= LevelSystem.Instance;
        private LevelSystem _levelSystem;


        private int keyCount => keyData.Ammount;

        // Remote Config -------------
        private int firstKeyLevel => remoteConfigurationSystem.FetchData<int>("firstKeyLevel");

        private int perLevelCountKey => remoteConfigurationSystem.FetchData<int>("perLevelCountKey");
        private int firstRwBubbleLevel => remoteConfigurationSystem.FetchData<int>("firstRwBubbleLevel");
        private int perLevelCountBubble => remoteConfigurationSystem.FetchData<int>("perLevelCountBubble");

        /// <summary>
        /// The keyActive and rwBubbleActive flags are read untyped and converted, so any value
        /// Convert.ToBoolean accepts works; these two read the singleton directly instead of the
        /// cached field.
        /// </summary>
        private bool isChestRoomActive => Convert.ToBoolean(RemoteConfigurationSystem.Instance.FetchData("keyActive"));
        private bool isBubbleActive => Convert.ToBoolean(RemoteConfigurationSystem.Instance.FetchData("rwBubbleActive"));

        public override void Initialize()
        {
            levelSystem.GameEventManager.AddGameEventListener<AddKeyEvent>(OnKeyAdd);
            levelSystem.GameEventManager.AddGameEventListener<KeyPickedEvent>(OnKeyPicked);

            EventSystem.current.GameEventManager.AddGameEventListener<ChestOpenedEvent>(OnChestOpened);
            EventSystem.current.GameEventManager.AddGameEventListener<ChestRoomGetMoreKeysEvent>(
                OnChestRoomGetMoreKeys);
            EventSystem.current.GameEventManager.AddGameEventListener<KeyBubbleRewardedAdCompletedEvent>(
                OnKeyBubbleRewardedVideoCompleted);
        }

        public override void DeInitialize()
        {
            levelSystem.GameEventManager.RemoveGameEventListener<AddKeyEvent>(OnKeyAdd);
            levelSystem.GameEventManager.RemoveGameEventListener<KeyPickedEvent>(OnKeyPicked);

            EventSystem.current.GameEventManager.RemoveGameEventListener<ChestOpenedEvent>(OnChestOpened);
            EventSystem.current.GameEventManager.RemoveGameEventListener<ChestRoomGetMoreKeysEvent>(
                OnChestRoomGetMoreKeys);
            EventSystem.current.GameEventManager.RemoveGameEventListener<KeyBubbleRewardedAdCompletedEvent>(
                OnKeyBubbleRewardedVideoCompleted);
        }

        public bool IsKeyActiveInLevel()
        {
            // Level index is compared against firstKeyLevel - 1, so with firstKeyLevel 5, keys
            // appear from index 5 onward. Both the level threshold and the remote "keyActive" flag
            // must hold.
            return levelSystem.CurrentLevelIndex > (firstKeyLevel - 1) && isChestRoomActive;
        }

        public bool IsRwBubbleActiveInLevel()
        {
            // Bubbles show once past their own remote threshold while enabled, and also on every
            // level where keys are not active, so a level without keys still gets a bubble.
            return (levelSystem.CurrentLevelIndex > (firstRwBubbleLevel - 1) && isBubbleActive) ||
                   !IsKeyActiveInLevel();
        }


        /// <summary>
        /// Three keys are needed to open a chest; this matches the three keys deducted in
        /// OnChestOpened.
        /// </summary>
        public bool IsEnoughKeyCollected()
        {
            return keyCount >= 3;
        }

        private void OnKeyAdd(AddKeyEvent obj)
        {
            keyData.ChangeAmount(1);
        }

        private void OnKeyPicked(KeyPickedEvent obj)
        {
            // Integer division happens before FloorToInt, so the floor only changes the type.
            // Example: index 14, firstKeyLevel 4, perLevelCountKey 5 gives 2. A remote
            // perLevelCountKey of 0 throws DivideByZeroException.
            var gettingKeyCount = Mathf.FloorToInt((levelSystem.CurrentLevelIndex - firstKeyLevel) / perLevelCountKey);

            if (gettingKeyCount >= 2)
            {
                var total = levelSystem.TotalLevelCount;

                // The next key level only moves forward once the player has reached or passed the
                // stored one, so repeated picks on the same level do not push it further.
                if (LastKeyLevelIndex <= levelSystem.CurrentLevelIndex)
                {
                    // Example: current index 10 with 20 total levels gives 10 + 21 * 5 = 115.
                    var newKeyLevelIndex = levelSystem.CurrentLevelIndex + (1 + total) * 5;

                    LastKeyLevelIndex = newKeyLevelIndex;
                }
            }
        }

        private void OnChestOpened(ChestOpenedEvent obj)
        {
            // Spends the three keys required by IsEnoughKeyCollected.
            keyData.ChangeAmount(-3);
        }

        private void OnChestRoomGetMoreKeys(ChestRoomGetMoreKeysEvent obj)
        {
            // Passes false as the second argument, unlike the key-add and bubble reward paths,
            // which use the default.
            keyData.ChangeAmount((float)obj.GetMoreKeys.Currency.Amount, false);
        }

        private void OnKeyBubbleRewardedVideoCompleted(KeyBubbleRewardedAdCompletedEvent obj)
        {
            // Only the first claim entry's currency is granted; an empty list throws here.
            var currencyReward = obj.KeyBubbleData.RwBubbleData.RewardedVideoClaimDataList[0].Currency;
            keyData.ChangeAmount(currencyReward.Amount);
        }

        private void Editor_CollectChestKey(double keyCount = 3d)
        {
            keyData.ChangeAmount((float)keyCount, false);
        }

        private void Editor_RemoveAllKeys()
        {
            // Subtracts the current amount so the balance ends at zero.
            keyData.ChangeAmount(keyCount * -1, false);
        }
    }
}
