using System;
using Firebase;
using LanroTra.Analytics;
using LanroTra.BonusLevel;
using LanroTra.Fridge.Events;
using LanroTra.Inter;
using LanroTra.PublisherEvents;
using LanroTra.RateUs.Events;
using LanroTra.Shop.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.IAP;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Premium;
using LanroTra.Systems.Publishing.Advertising;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Stars;
using LanroTra.UI;
using LanroTra.UI.Events;
using LanroTra.UI.UIGrid.Events;
using LanroTra.Systems.AudioSystems.SoundSystem;
using RennoNia.Advertisements;
using UnityEngine;

namespace LanroTra.Systems.Publishing
{
    public class FrameworkSystem : BaseSystem<FrameworkSystem>
    {
        [SerializeField] private bool editorAdIsReady = false;
        private LevelSystem _levelSystem;
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        private StarSystem _starSystem;
        private SoundSystem _soundSystem;

        private int currentLevelIndex;
        private int highestLevelNumber;
        private string levelName;
        private string applovinAppKey;

        private readonly string[] _bannerAdUnits
#if UNITY_IPHONE
 = {
            "YOUR_IOS_BANNER_AD_UNIT_ID_1", "YOUR_IOS_BANNER_AD_UNIT_ID_2", "YOUR_IOS_BANNER_AD_UNIT_ID_3", "YOUR_IOS_BANNER_AD_UNIT_ID_4"
        };
#else
         = {
            "YOUR_ANDROID_BANNER_AD_UNIT_ID_1", "YOUR_ANDROID_BANNER_AD_UNIT_ID_2", "YOUR_ANDROID_BANNER_AD_UNIT_ID_3", "YOUR_ANDROID_BANNER_AD_UNIT_ID_4"
        };
#endif


        private readonly string[] _interstitialAdUnits
#if UNITY_IPHONE
 = {
            "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID_1", "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID_2", "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID_3", "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID_4"
        };
#else
         = {
            "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID_1", "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID_2", "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID_3", "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID_4"
        };
#endif

        private readonly string[] _rewardedVideoAdUnits
#if UNITY_IPHONE
 = {
            "YOUR_IOS_REWARDED_AD_UNIT_ID_1", "YOUR_IOS_REWARDED_AD_UNIT_ID_2", "YOUR_IOS_REWARDED_AD_UNIT_ID_3", "YOUR_IOS_REWARDED_AD_UNIT_ID_4"
        };
#else
         = {
            "YOUR_ANDROID_REWARDED_AD_UNIT_ID_1", "YOUR_ANDROID_REWARDED_AD_UNIT_ID_2", "YOUR_ANDROID_REWARDED_AD_UNIT_ID_3", "YOUR_ANDROID_REWARDED_AD_UNIT_ID_4"
        };
#endif

        private readonly string[] _rewardedRichMediaAdUnits
#if UNITY_IPHONE
 = {
            "YOUR_IOS_RICH_MEDIA_AD_UNIT_ID_1", "YOUR_IOS_RICH_MEDIA_AD_UNIT_ID_2", "YOUR_IOS_RICH_MEDIA_AD_UNIT_ID_3", "YOUR_IOS_RICH_MEDIA_AD_UNIT_ID_4"
        };
#else
         = {
            "YOUR_ANDROID_RICH_MEDIA_AD_UNIT_ID_1", "YOUR_ANDROID_RICH_MEDIA_AD_UNIT_ID_2", "YOUR_ANDROID_RICH_MEDIA_AD_UNIT_ID_3", "YOUR_ANDROID_RICH_MEDIA_AD_UNIT_ID_4"
        };
#endif

        private int interstitialStartLevel = 3;
        private float lastTimeInterstitialShown = -50;
        private Action rewardedCompletedCallback;
        private Action rewardedSkippedCallback;
        private Action rewardedFailedCompletedCallback;

        private bool showBoxInterstitial;

        [SerializeField] private InterstitialShowValues[] interstitialShowValuesArray;

        private LevelSystem levelSystem
        {
            get
            {
                if (_levelSystem == null)
                {
                    _levelSystem = LevelSystem.Instance;
                }
                return _levelSystem;
            }
        }

        private RemoteConfigurationSystem remoteConfigurationSystem
        {
            get
            {
                if (_remoteConfigurationSystem == null)
                {
                    _remoteConfigurationSystem = RemoteConfigurationSystem.Instance;
                }
                return _remoteConfigurationSystem;
            }
        }

        private StarSystem starSystem
        {
            get
            {
                if (_starSystem == null)
                {
                    _starSystem = StarSystem.Instance;
                }
                return _starSystem;
            }
        }

        private SoundSystem soundSystem
        {
            get
            {
                if (_soundSystem == null)
                {
                    _soundSystem = SoundSystem.Instance;
                }
                return _soundSystem;
            }
        }


        #region base initiliaze
        public override void Initialize()
        {
            EventManager.RegisterHandler<VibrationOnEvent>(OnVibrationOnEvent);
            EventManager.RegisterHandler<VibrationOffEvent>(OnVibrationOffEvent);
            EventManager.RegisterHandler<UndoButtonRwTappedEvent>(OnUndoButtonRwTappedEvent);
            EventManager.RegisterHandler<UndoButtonRwCompletedEvent>(OnUndoButtonRwCompletedEvent);
            EventManager.RegisterHandler<UndoButtonRwAppearedEvent>(OnUndoButtonRwAppearedEvent);
            EventManager.RegisterHandler<UndoButtonClickEvent>(OnUndoButtonClickEvent);
            EventManager.RegisterHandler<SoundOnEvent>(OnSoundOnEvent);
            EventManager.RegisterHandler<SoundOffEvent>(OnSoundOffEvent);
            EventManager.RegisterHandler<SettingsPopupClosedEvent>(OnSettingsPopupClosedEvent);
            EventManager.RegisterHandler<SettingsButtonTappedEvent>(OnSettingsButtonTappedEvent);
            EventManager.RegisterHandler<RestartButtonTappedEvent>(OnRestartButtonTappedEvent);
            EventManager.RegisterHandler<PremiumBasketRwTappedEvent>(OnPremiumBasketRwTappedEvent);
            EventManager.RegisterHandler<PremiumBasketRwCompletedEvent>(OnPremiumBasketRwCompletedEvent);
            EventManager.RegisterHandler<NextLevelTappedEvent>(OnNextLevelTappedEvent);
            EventManager.RegisterHandler<MoneyEvent>(OnMoneyEvent);
            EventManager.RegisterHandler<IAPPaymentFailedEvent>(OnIAPPaymentFailedEvent);
            EventManager.RegisterHandler<IAPItemTappedEvent>(OnIAPItemTappedEvent);
            EventManager.RegisterHandler<IAPItemPurchasedEvent>(OnIAPItemPurchasedEvent);
            EventManager.RegisterHandler<GroceryShopRewardedCompletedEvent>(OnGroceryShopRewardedCompletedEvent);
            EventManager.RegisterHandler<GroceryShopPopupNextLevelTappedEvent>(
                OnGroceryShopPopupNextLevelTappedEvent);
            EventManager.RegisterHandler<GroceryShopOfferedEvent>(OnGroceryShopOfferedEvent);
            EventManager.RegisterHandler<GroceryShopAllUnlockedEvent>(OnGroceryShopAllUnlockedEvent);
            EventManager.RegisterHandler<GroceryShopAllOfferedEvent>(OnGroceryShopAllOfferedEvent);
            EventManager.RegisterHandler<Claim5xRwTappedEvent>(OnClaim5xRwTappedEvent);
            EventManager.RegisterHandler<Claim5xRwRejectedEvent>(OnClaim5xRwRejectedEvent);
            EventManager.RegisterHandler<Claim5xRwOfferedEvent>(OnClaim5xRwOfferedEvent);
            EventManager.RegisterHandler<Claim5xRwCompletedEvent>(OnClaim5xRwCompletedEvent);
            EventManager.RegisterHandler<BonusLevelStartedEvent>(OnBonusLevelStartedEvent);
            EventManager.RegisterHandler<BonusLevelRwTappedEvent>(OnBonusLevelRwTappedEvent);
            EventManager.RegisterHandler<BonusLevelRwRejectedEvent>(OnBonusLevelRwRejectedEvent);
            EventManager.RegisterHandler<BonusLevelRwOfferedEvent>(OnBonusLevelRwOfferedEvent);
            EventManager.RegisterHandler<BonusLevelRwCompletedEvent>(OnBonusLevelRwCompletedEvent);
            EventManager.RegisterHandler<BonusLevelCompletedEvent>(OnBonusLevelCompletedEvent);
            EventManager.RegisterHandler<ShopUnlockRandomEvent>(OnShopUnlockRandomEvent);
            EventManager.RegisterHandler<ShopUnlockRandomButtonTappedEvent>(OnShopUnlockRandomButtonTappedEvent);
            EventManager.RegisterHandler<RewardedShopEvent>(OnRewardedShopEvent);
            EventManager.RegisterHandler<RewardedShopMoneyEvent>(OnRewardedShopMoneyEvent);
            EventManager.RegisterHandler<ShopButtonTappedEvent>(OnShopButtonTappedEvent);
            EventManager.RegisterHandler<RewardedMoreKeysEvent>(OnRewardedMoreKeysButtonEvent);
            EventManager.RegisterHandler<RewardedBubbleKeyEvent>(OnRewardedBubbleKeyEvent);

            ListenEvents();
            InitializeFirebase();
        }

        private void InitializeFirebase()
        {
#if !UNITY_EDITOR
            FirebaseApp.LogLevel = LogLevel.Debug;
            FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
            {
            });
#endif
        }
        public override void DeInitialize()
        {
            RemoveEventListeners();
        }
        #endregion


        #region configs
        private void ListenEvents()
        {
            EventManager.RegisterHandler<GamePlayingEvent>(OnGamePlaying);
            EventManager.RegisterHandler<GameWonEvent>(OnGameWon);
            EventManager.RegisterHandler<GameFailedEvent>(OnGameFailed);
            EventManager.RegisterHandler<IsIAPEligibleEvent>(OnIsIAPEligibality);
            EventManager.RegisterHandler<BonusRewardedEvent>(OnBonusLevelRewarded);
            EventManager.RegisterHandler<RewardedVideoBoxOpenedEvent>(OnRewardedVideoBoxOpenedEvent);
            EventManager.RegisterHandler<GroceryShopItemBoughtEvent>(OnGroceryShopItemBoughtEvent);
            EventManager.RegisterHandler<GetFullCurrencyRewardedVideoSuccessEvent>(
                OnGetFullCurrencyRewardedVideoSuccess);
            EventManager.RegisterHandler<RewardedVideoSuccessEvent>(OnRewardedWatch);
            EventManager.RegisterHandler<UndoButtonRewardedVideoSuccessEvent>(OnUndoButtonRewardedVideoSuccessEvent);
            EventManager.RegisterHandler<ToggleSpawnEvent>(OnToggleSpawnEvent);
            EventManager.RegisterHandler<ShowInterstitialAdEvent>(OnShowInterstitial);
            EventManager.RegisterHandler<ShowInterstitialAdImmediateEvent>(OnShowInterstitialImmediate);
            EventManager.RegisterHandler<ShowRewardedVideoEvent>(OnShowRewardedVideo);
            EventManager.RegisterHandler<IsRewardedAdReadyEvent>(OnRewardedVideoReady);
            MaxSdk.OnRewardedAdCompleted += OnRewardedAdCompleted;
            MaxSdk.OnSdkInitializedEvent += OnAdsInitialized;
            MaxSdk.OnInterstitialDisplayedEvent += OnInsterstitialShown;
            MaxSdk.OnInterstitialHiddenEvent += OnInterstitialDismissed;
            MaxSdk.OnAdRevenuePaidEvent += OnImpressionTrackedEvent;
            MaxSdk.InitializeSdk();
        }

        private void SetRemoteConfigs()
        {
        }

        private void OnAdsInitialized(string obj)
        {
            InitiliazeMonetization();
        }
        #endregion


        #region PublisherEvents
        private void OnVibrationOnEvent(VibrationOnEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnVibrationOffEvent(VibrationOffEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnUndoButtonRwTappedEvent(UndoButtonRwTappedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnUndoButtonRwCompletedEvent(UndoButtonRwCompletedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnUndoButtonRwAppearedEvent(UndoButtonRwAppearedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnUndoButtonClickEvent(UndoButtonClickEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnSoundOnEvent(SoundOnEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnSoundOffEvent(SoundOffEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnSettingsPopupClosedEvent(SettingsPopupClosedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnSettingsButtonTappedEvent(SettingsButtonTappedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnRestartButtonTappedEvent(RestartButtonTappedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnPremiumBasketRwTappedEvent(PremiumBasketRwTappedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnPremiumBasketRwCompletedEvent(PremiumBasketRwCompletedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnNextLevelTappedEvent(NextLevelTappedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnMoneyEvent(MoneyEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnIAPPaymentFailedEvent(IAPPaymentFailedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnIAPItemTappedEvent(IAPItemTappedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnIAPItemPurchasedEvent(IAPItemPurchasedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnGroceryShopRewardedCompletedEvent(GroceryShopRewardedCompletedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnGroceryShopPopupNextLevelTappedEvent(GroceryShopPopupNextLevelTappedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnGroceryShopOfferedEvent(GroceryShopOfferedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnGroceryShopAllUnlockedEvent(GroceryShopAllUnlockedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnGroceryShopAllOfferedEvent(GroceryShopAllOfferedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnClaim5xRwTappedEvent(Claim5xRwTappedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnClaim5xRwRejectedEvent(Claim5xRwRejectedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnClaim5xRwOfferedEvent(Claim5xRwOfferedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnClaim5xRwCompletedEvent(Claim5xRwCompletedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnBonusLevelStartedEvent(BonusLevelStartedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnBonusLevelRwTappedEvent(BonusLevelRwTappedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnBonusLevelRwRejectedEvent(BonusLevelRwRejectedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnBonusLevelRwOfferedEvent(BonusLevelRwOfferedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnBonusLevelRwCompletedEvent(BonusLevelRwCompletedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnBonusLevelCompletedEvent(BonusLevelCompletedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnShopUnlockRandomEvent(ShopUnlockRandomEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnShopUnlockRandomButtonTappedEvent(ShopUnlockRandomButtonTappedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnRewardedShopEvent(RewardedShopEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnRewardedShopMoneyEvent(RewardedShopMoneyEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnShopButtonTappedEvent(ShopButtonTappedEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnRewardedMoreKeysButtonEvent(RewardedMoreKeysEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }

        private void OnRewardedBubbleKeyEvent(RewardedBubbleKeyEvent obj)
        {
            AnalyticSystem.Instance.LogEvent(obj);
        }
        #endregion


        #region GameplayFunctions
        private void SendAdjustLevelEvents()
        {
            if (levelSystem.CurrentLevelNumber == 7)
            {
                AnalyticSystem.Instance.LogCustomEvent(FirebaseAnalysisEvent.Level7);
            }
        }

        private void OnGameWon(GameWonEvent gameWonEvent)
        {
            if (levelSystem.CurrentLevelNumber ==
                (int)remoteConfigurationSystem.GetFloat("rating_level_id", 0))
            {
                EventManager.Send(RequestRateUsEvent.Create());
            }
        }

        private void OnGameFailed(GameFailedEvent gameFailedEvent)
        {
        }

        #endregion
  
        #region Monetization
        private void InitiliazeMonetization()
        {
            EventManager.RegisterHandler<NoAdsBuyEvent>(OnNoAdsBuy);
        }
        
        private void OnNoAdsBuy(NoAdsBuyEvent obj)
        {
            PlayerPrefs.SetInt("NoAds", 1);
            PremiumSystem.Instance.BuyHasNoAd();
        }

        private void OnInterstitialFailed(string arg1, string arg2)
        {
        }

        private void OnInterstitialDismissed(string obj)
        {
            
        }

        private void OnBannerLoaded(string obj)
        {
        }

        private void OnInsterstitialShown(string obj)
        {
            lastTimeInterstitialShown = UnityEngine.Time.time;
        }
        
        private void OnShowRewardedVideo(ShowRewardedVideoEvent showRewardedVideoEvent)
        {
            switch (showRewardedVideoEvent.ID)
            {
                case RewardedStatus.RewardedType.Undo:
                    rewardedCompletedCallback = showRewardedVideoEvent.CompletedCallback;
                    rewardedSkippedCallback = showRewardedVideoEvent.SkippedCallback;
                    rewardedFailedCompletedCallback = showRewardedVideoEvent.FailedCompletedCallback;
                    MaxSdk.ShowRewardedAd(_rewardedVideoAdUnits[0]);
                    break;

                case RewardedStatus.RewardedType.Tap:
                    rewardedCompletedCallback = showRewardedVideoEvent.CompletedCallback;
                    rewardedSkippedCallback = showRewardedVideoEvent.SkippedCallback;
                    rewardedFailedCompletedCallback = showRewardedVideoEvent.FailedCompletedCallback;
                    MaxSdk.ShowRewardedAd(_rewardedVideoAdUnits[1]);
                    break;

                case RewardedStatus.RewardedType.Case:
                    rewardedCompletedCallback = showRewardedVideoEvent.CompletedCallback;
                    rewardedSkippedCallback = showRewardedVideoEvent.SkippedCallback;
                    rewardedFailedCompletedCallback = showRewardedVideoEvent.FailedCompletedCallback;
                    MaxSdk.ShowRewardedAd(_rewardedVideoAdUnits[2]);
                    break;

                case RewardedStatus.RewardedType.Other:
                case RewardedStatus.RewardedType.DailyReward:
                    rewardedCompletedCallback = showRewardedVideoEvent.CompletedCallback;
                    rewardedSkippedCallback = showRewardedVideoEvent.SkippedCallback;
                    rewardedFailedCompletedCallback = showRewardedVideoEvent.FailedCompletedCallback;
                    MaxSdk.ShowRewardedAd(_rewardedVideoAdUnits[3]);
                    break;
            }
        }

        private void OnRewardedVideoReady(IsRewardedAdReadyEvent isRewardedAdReadyEvent)
        {
            if (isRewardedAdReadyEvent.ID == RewardedStatus.RewardedType.Undo)
            {
                isRewardedAdReadyEvent.Result(MaxSdk.IsRewardedAdReady(_rewardedVideoAdUnits[0]));
            }
            else if (isRewardedAdReadyEvent.ID == RewardedStatus.RewardedType.Tap)
            {
                isRewardedAdReadyEvent.Result(MaxSdk.IsRewardedAdReady(_rewardedVideoAdUnits[1]));
            }
            else if (isRewardedAdReadyEvent.ID == RewardedStatus.RewardedType.Case)
            {
                isRewardedAdReadyEvent.Result(MaxSdk.IsRewardedAdReady(_rewardedVideoAdUnits[2]));
            }
            else
            {
                isRewardedAdReadyEvent.Result(MaxSdk.IsRewardedAdReady(_rewardedVideoAdUnits[3]));
            }
        }

        private void ShowAdIsNotReadyToastMessage()
        {
        }

        /// <summary>
        /// The ad SDK reports a rewarded ad watched to its end.
        /// </summary>
        private void OnRewardedAdCompleted(string adUnitId)
        {
            RewardedAdResultCallback(RLRewardedAdResult.Finished);
        }

        private void RewardedAdResultCallback(RLRewardedAdResult rLRewardedAdResult)
        {
            if (rLRewardedAdResult == RLRewardedAdResult.Finished)
            {
                rewardedCompletedCallback();
            }
            else if (rLRewardedAdResult == RLRewardedAdResult.Skipped)
            {
                rewardedSkippedCallback();
            }
            else if (rLRewardedAdResult == RLRewardedAdResult.Failed)
            {
                rewardedFailedCompletedCallback();
            }
        }

        private void OnShowInterstitialImmediate(
            ShowInterstitialAdImmediateEvent showInterstitialAdImmediateEvent)
        {
            // The immediate form skips the pacing only.
            if (!IsNoAdsOwned && currentLevelIndex >= interstitialStartLevel)
                MaxSdk.ShowInterstitial(_interstitialAdUnits[0]);
        }

        /// <summary>
        /// An interstitial shows from interstitialStartLevel on, no sooner after the last one than
        /// the remote cooldown, never while the interstitial manager blocks it, and never once
        /// no-ads is owned.
        /// </summary>
        private void OnShowInterstitial(ShowInterstitialAdEvent showInterstitialAdEvent)
        {
            if (IsNoAdsOwned || currentLevelIndex < interstitialStartLevel
                || UnityEngine.Time.time - lastTimeInterstitialShown < remoteConfigurationSystem.GetFloat(RemoteConfigKeys.InterstitialCooldown, 0)
                || FindObjectOfType<InterstitalManager>()?.IsInterBlocked == true)
                return;
            MaxSdk.ShowInterstitial(_interstitialAdUnits[0]);
        }

        private bool IsNoAdsOwned => IAPSystem.IsNoAds || PremiumSystem.Instance.HasNoAd;

        private void OnImpressionTrackedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo, string adFormat)
        {
            FirebaseAnalysisEvent analysisEvent = adUnitId switch {
                "YOUR_IOS_REWARDED_AD_UNIT_ID_1"  => FirebaseAnalysisEvent.Rewarded_UndoButton,
                "YOUR_ANDROID_REWARDED_AD_UNIT_ID_1"  => FirebaseAnalysisEvent.Rewarded_UndoButton,

                "YOUR_IOS_REWARDED_AD_UNIT_ID_2"  => FirebaseAnalysisEvent.Rewarded_TapToGetMoney,
                "YOUR_ANDROID_REWARDED_AD_UNIT_ID_2"  => FirebaseAnalysisEvent.Rewarded_TapToGetMoney,
                
                "YOUR_IOS_RICH_MEDIA_AD_UNIT_ID_1"  => FirebaseAnalysisEvent.Rewarded_FinishedLevel,
                "YOUR_ANDROID_RICH_MEDIA_AD_UNIT_ID_1"  => FirebaseAnalysisEvent.Rewarded_FinishedLevel,
                
                "YOUR_IOS_REWARDED_AD_UNIT_ID_3"  => FirebaseAnalysisEvent.Rewarded_OpenBoxGift,
                "YOUR_ANDROID_REWARDED_AD_UNIT_ID_3"  => FirebaseAnalysisEvent.Rewarded_OpenBoxGift,
                "YOUR_IOS_RICH_MEDIA_AD_UNIT_ID_2"  => FirebaseAnalysisEvent.Rewarded_OpenBoxGift,
                "YOUR_ANDROID_RICH_MEDIA_AD_UNIT_ID_2"  => FirebaseAnalysisEvent.Rewarded_OpenBoxGift,
                
                "YOUR_IOS_REWARDED_AD_UNIT_ID_4"  => FirebaseAnalysisEvent.Rewarded_WatKitchenGift,
                "YOUR_ANDROID_REWARDED_AD_UNIT_ID_4"  => FirebaseAnalysisEvent.Rewarded_WatKitchenGift,
                "YOUR_IOS_RICH_MEDIA_AD_UNIT_ID_3"  => FirebaseAnalysisEvent.Rewarded_WatKitchenGift,
                "YOUR_ANDROID_RICH_MEDIA_AD_UNIT_ID_3"  => FirebaseAnalysisEvent.Rewarded_WatKitchenGift,
                
                "YOUR_IOS_RICH_MEDIA_AD_UNIT_ID_4"  => FirebaseAnalysisEvent.Rewarded_Other,
                "YOUR_ANDROID_RICH_MEDIA_AD_UNIT_ID_4"  => FirebaseAnalysisEvent.Rewarded_Other,
                
                "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID_1"  => FirebaseAnalysisEvent.Interstitial_Ad1,
                "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID_1"  => FirebaseAnalysisEvent.Interstitial_Ad1,
                
                "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID_2"  => FirebaseAnalysisEvent.Interstitial_Ad2Barbeque,
                "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID_2"  => FirebaseAnalysisEvent.Interstitial_Ad2Barbeque,
                
                "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID_3"  => FirebaseAnalysisEvent.Interstitial_Ad3Fruit,
                "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID_3"  => FirebaseAnalysisEvent.Interstitial_Ad3Fruit,
                
                "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID_4"  => FirebaseAnalysisEvent.Interstitial_Ad4,
                "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID_4"  => FirebaseAnalysisEvent.Interstitial_Ad4,
                
                "YOUR_IOS_BANNER_AD_UNIT_ID_1"  => FirebaseAnalysisEvent.Banner_Ad1,
                "YOUR_ANDROID_BANNER_AD_UNIT_ID_1"  => FirebaseAnalysisEvent.Banner_Ad1,
                
                "YOUR_IOS_BANNER_AD_UNIT_ID_2"  => FirebaseAnalysisEvent.Banner_Ad2,
                "YOUR_ANDROID_BANNER_AD_UNIT_ID_2"  => FirebaseAnalysisEvent.Banner_Ad2,
                
                "YOUR_IOS_BANNER_AD_UNIT_ID_3"  => FirebaseAnalysisEvent.Banner_Ad3,
                "YOUR_ANDROID_BANNER_AD_UNIT_ID_3"  => FirebaseAnalysisEvent.Banner_Ad3,
                
                "YOUR_IOS_BANNER_AD_UNIT_ID_4"  => FirebaseAnalysisEvent.Banner_Ad4,
                "YOUR_ANDROID_BANNER_AD_UNIT_ID_4"  => FirebaseAnalysisEvent.Banner_Ad4,
            };


            AnalyticSystem.Instance.LogAdEventSource(adInfo.Revenue);
            AnalyticSystem.Instance.LogCustomEvent(analysisEvent, AnalyticSystem.Instance.data);
        }
        #endregion


        private void RemoveEventListeners()
        {
            EventManager.UnregisterHandler<GamePlayingEvent>(OnGamePlaying);
            EventManager.UnregisterHandler<GameWonEvent>(OnGameWon);
            EventManager.UnregisterHandler<GameFailedEvent>(OnGameFailed);
            EventManager.UnregisterHandler<IsIAPEligibleEvent>(OnIsIAPEligibality);
            EventManager.UnregisterHandler<BonusRewardedEvent>(OnBonusLevelRewarded);
            EventManager.UnregisterHandler<RewardedVideoBoxOpenedEvent>(OnRewardedVideoBoxOpenedEvent);
            EventManager.UnregisterHandler<GroceryShopItemBoughtEvent>(OnGroceryShopItemBoughtEvent);
            EventManager.UnregisterHandler<GetFullCurrencyRewardedVideoSuccessEvent>(
                OnGetFullCurrencyRewardedVideoSuccess);
            EventManager.UnregisterHandler<RewardedVideoSuccessEvent>(OnRewardedWatch);
            EventManager.UnregisterHandler<UndoButtonRewardedVideoSuccessEvent>(OnUndoButtonRewardedVideoSuccessEvent);
            EventManager.UnregisterHandler<ToggleSpawnEvent>(OnToggleSpawnEvent);
            EventManager.UnregisterHandler<VibrationOnEvent>(OnVibrationOnEvent);
            EventManager.UnregisterHandler<VibrationOffEvent>(OnVibrationOffEvent);
            EventManager.UnregisterHandler<UndoButtonRwTappedEvent>(OnUndoButtonRwTappedEvent);
            EventManager.UnregisterHandler<UndoButtonRwCompletedEvent>(OnUndoButtonRwCompletedEvent);
            EventManager.UnregisterHandler<UndoButtonRwAppearedEvent>(OnUndoButtonRwAppearedEvent);
            EventManager.UnregisterHandler<UndoButtonClickEvent>(OnUndoButtonClickEvent);
            EventManager.UnregisterHandler<SoundOnEvent>(OnSoundOnEvent);
            EventManager.UnregisterHandler<SoundOffEvent>(OnSoundOffEvent);
            EventManager.UnregisterHandler<SettingsPopupClosedEvent>(OnSettingsPopupClosedEvent);
            EventManager.UnregisterHandler<SettingsButtonTappedEvent>(OnSettingsButtonTappedEvent);
            EventManager.UnregisterHandler<RestartButtonTappedEvent>(OnRestartButtonTappedEvent);
            EventManager.UnregisterHandler<PremiumBasketRwTappedEvent>(OnPremiumBasketRwTappedEvent);
            EventManager.UnregisterHandler<PremiumBasketRwCompletedEvent>(OnPremiumBasketRwCompletedEvent);
            EventManager.UnregisterHandler<NextLevelTappedEvent>(OnNextLevelTappedEvent);
            EventManager.UnregisterHandler<MoneyEvent>(OnMoneyEvent);
            EventManager.UnregisterHandler<IAPPaymentFailedEvent>(OnIAPPaymentFailedEvent);
            EventManager.UnregisterHandler<IAPItemTappedEvent>(OnIAPItemTappedEvent);
            EventManager.UnregisterHandler<IAPItemPurchasedEvent>(OnIAPItemPurchasedEvent);
            EventManager.UnregisterHandler<GroceryShopRewardedCompletedEvent>(OnGroceryShopRewardedCompletedEvent);
            EventManager.UnregisterHandler<GroceryShopPopupNextLevelTappedEvent>(
                OnGroceryShopPopupNextLevelTappedEvent);
            EventManager.UnregisterHandler<GroceryShopOfferedEvent>(OnGroceryShopOfferedEvent);
            EventManager.UnregisterHandler<GroceryShopAllUnlockedEvent>(OnGroceryShopAllUnlockedEvent);
            EventManager.UnregisterHandler<GroceryShopAllOfferedEvent>(OnGroceryShopAllOfferedEvent);
            EventManager.UnregisterHandler<Claim5xRwTappedEvent>(OnClaim5xRwTappedEvent);
            EventManager.UnregisterHandler<Claim5xRwRejectedEvent>(OnClaim5xRwRejectedEvent);
            EventManager.UnregisterHandler<Claim5xRwOfferedEvent>(OnClaim5xRwOfferedEvent);
            EventManager.UnregisterHandler<Claim5xRwCompletedEvent>(OnClaim5xRwCompletedEvent);
            EventManager.UnregisterHandler<BonusLevelStartedEvent>(OnBonusLevelStartedEvent);
            EventManager.UnregisterHandler<BonusLevelRwTappedEvent>(OnBonusLevelRwTappedEvent);
            EventManager.UnregisterHandler<BonusLevelRwRejectedEvent>(OnBonusLevelRwRejectedEvent);
            EventManager.UnregisterHandler<BonusLevelRwOfferedEvent>(OnBonusLevelRwOfferedEvent);
            EventManager.UnregisterHandler<BonusLevelRwCompletedEvent>(OnBonusLevelRwCompletedEvent);
            EventManager.UnregisterHandler<BonusLevelCompletedEvent>(OnBonusLevelCompletedEvent);
            EventManager.UnregisterHandler<ShopUnlockRandomEvent>(OnShopUnlockRandomEvent);
            EventManager.UnregisterHandler<ShopUnlockRandomButtonTappedEvent>(OnShopUnlockRandomButtonTappedEvent);
            EventManager.UnregisterHandler<RewardedShopEvent>(OnRewardedShopEvent);
            EventManager.UnregisterHandler<RewardedShopMoneyEvent>(OnRewardedShopMoneyEvent);
            EventManager.UnregisterHandler<ShopButtonTappedEvent>(OnShopButtonTappedEvent);
            EventManager.UnregisterHandler<RewardedMoreKeysEvent>(OnRewardedMoreKeysButtonEvent);
            EventManager.UnregisterHandler<RewardedBubbleKeyEvent>(OnRewardedBubbleKeyEvent);

            EventManager.UnregisterHandler<ShowInterstitialAdEvent>(OnShowInterstitial);
            EventManager.UnregisterHandler<ShowInterstitialAdImmediateEvent>(OnShowInterstitialImmediate);
            EventManager.UnregisterHandler<ShowRewardedVideoEvent>(OnShowRewardedVideo);
            EventManager.UnregisterHandler<IsRewardedAdReadyEvent>(OnRewardedVideoReady);
            EventManager.UnregisterHandler<NoAdsBuyEvent>(OnNoAdsBuy);
            MaxSdk.OnRewardedAdCompleted -= OnRewardedAdCompleted;
            MaxSdk.OnSdkInitializedEvent -= OnAdsInitialized;
            MaxSdk.OnInterstitialDisplayedEvent -= OnInsterstitialShown;
            MaxSdk.OnInterstitialHiddenEvent -= OnInterstitialDismissed;
            MaxSdk.OnAdRevenuePaidEvent -= OnImpressionTrackedEvent;
        }

        /// <summary>
        /// No-ads is bought once: while it is not owned the purchase goes ahead, after that the
        /// warning is shown.
        /// </summary>
        private void OnIsIAPEligibality(IsIAPEligibleEvent obj)
        {
            if (IAPSystem.IsNoAds)
                obj.OnNonEligibleCallback?.Invoke();
            else
                obj.OnEligibleCallback?.Invoke();
        }

        /// <summary>
        /// The bonus offer's ad was watched: the level before it counts as won, and a bonus level
        /// loads from the bonus list.
        /// </summary>
        private void OnBonusLevelRewarded(BonusRewardedEvent obj)
        {
            LevelSystem.Instance.IncreaseLevel();
            LevelSystem.Instance.LevelUnLoaded();
            LevelSystem.Instance.SetAllLevels(true);
            LevelSystem.Instance.ConfigureAndLoadLevel();
            EventManager.Send(BonusLevelStartedEvent.Create());
        }

        private void OnRewardedVideoBoxOpenedEvent(RewardedVideoBoxOpenedEvent obj)
        {
        }

        private void OnGroceryShopItemBoughtEvent(GroceryShopItemBoughtEvent obj)
        {
        }

        private void OnGetFullCurrencyRewardedVideoSuccess(
            GetFullCurrencyRewardedVideoSuccessEvent obj)
        {
        }

        private void OnRewardedWatch(RewardedVideoSuccessEvent rewardedVideoSuccess)
        {
        }

        private void OnUndoButtonRewardedVideoSuccessEvent(
            UndoButtonRewardedVideoSuccessEvent obj)
        {
        }

        private void OnToggleSpawnEvent(ToggleSpawnEvent toggleSpawnEvent)
        {
        }
        
        private void OnLevelLoaded(LevelLoadedEvent levelLoadedEvent)
        {
        }

        private void OnGamePlaying(GamePlayingEvent gamePlayingEvent)
        {
            currentLevelIndex = levelSystem.CurrentLevelNumber;
            SendAdjustLevelEvents();
        }
    }
}
