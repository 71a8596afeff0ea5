using System;
using Firebase;
using LanroTra.Anaytics;
using LanroTra.Analytics;
using LanroTra.BonusLevel;
using LanroTra.Fridge.Events;
using LanroTra.Gameplay;
using LanroTra.Network;
using LanroTra.PublisherEvents;
using LanroTra.Ratings;
using LanroTra.Ratings.Events;
using LanroTra.Shop.Events;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.IAP;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Monetization.DailyRewards;
using LanroTra.Systems.Publishing.Advertising;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.SaveLoad;
using LanroTra.Systems.Stars;
using LanroTra.UI;
using LanroTra.UI.Events;
using LanroTra.UI.UIGrid.Events;
using LanroTra.Systems.AudioSystems.SoundSystem;
using RennoNia.Advertisements;
using UnityEngine;
using UnityEngine.Purchasing;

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
                    _levelSystem = ServiceLocator.Instance.GetSystem<LevelSystem>();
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
                    _remoteConfigurationSystem = ServiceLocator.Instance.GetSystem<RemoteConfigurationSystem>();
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
                    _starSystem = ServiceLocator.Instance.GetSystem<StarSystem>();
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
                    _soundSystem = ServiceLocator.Instance.GetSystem<SoundSystem>();
                }
                return _soundSystem;
            }
        }


        #region base initiliaze
        public override void Initialize()
        {
            EventManager.StartListening<VibrationOnEvent>(OnVibrationOnEvent);
            EventManager.StartListening<VibrationOffEvent>(OnVibrationOffEvent);
            EventManager.StartListening<UndoButtonRwTappedEvent>(OnUndoButtonRwTappedEvent);
            EventManager.StartListening<UndoButtonRwCompletedEvent>(OnUndoButtonRwCompletedEvent);
            EventManager.StartListening<UndoButtonRwAppearedEvent>(OnUndoButtonRwAppearedEvent);
            EventManager.StartListening<UndoButtonClickEvent>(OnUndoButtonClickEvent);
            EventManager.StartListening<SoundOnEvent>(OnSoundOnEvent);
            EventManager.StartListening<SoundOffEvent>(OnSoundOffEvent);
            EventManager.StartListening<SettingsPopupClosedEvent>(OnSettingsPopupClosedEvent);
            EventManager.StartListening<SettingsButtonTappedEvent>(OnSettingsButtonTappedEvent);
            EventManager.StartListening<RestartButtonTappedEvent>(OnRestartButtonTappedEvent);
            EventManager.StartListening<PremiumBasketRwTappedEvent>(OnPremiumBasketRwTappedEvent);
            EventManager.StartListening<PremiumBasketRwCompletedEvent>(OnPremiumBasketRwCompletedEvent);
            EventManager.StartListening<NextLevelTappedEvent>(OnNextLevelTappedEvent);
            EventManager.StartListening<MoneyEvent>(OnMoneyEvent);
            EventManager.StartListening<IAPPaymentFailedEvent>(OnIAPPaymentFailedEvent);
            EventManager.StartListening<IAPItemTappedEvent>(OnIAPItemTappedEvent);
            EventManager.StartListening<IAPItemPurchasedEvent>(OnIAPItemPurchasedEvent);
            EventManager.StartListening<GroceryShopRewardedCompletedEvent>(OnGroceryShopRewardedCompletedEvent);
            EventManager.StartListening<GroceryShopPopupNextLevelTappedEvent>(
                OnGroceryShopPopupNextLevelTappedEvent);
            EventManager.StartListening<GroceryShopOfferedEvent>(OnGroceryShopOfferedEvent);
            EventManager.StartListening<GroceryShopAllUnlockedEvent>(OnGroceryShopAllUnlockedEvent);
            EventManager.StartListening<GroceryShopAllOfferedEvent>(OnGroceryShopAllOfferedEvent);
            EventManager.StartListening<Claim5xRwTappedEvent>(OnClaim5xRwTappedEvent);
            EventManager.StartListening<Claim5xRwRejectedEvent>(OnClaim5xRwRejectedEvent);
            EventManager.StartListening<Claim5xRwOfferedEvent>(OnClaim5xRwOfferedEvent);
            EventManager.StartListening<Claim5xRwCompletedEvent>(OnClaim5xRwCompletedEvent);
            EventManager.StartListening<BonusLevelStartedEvent>(OnBonusLevelStartedEvent);
            EventManager.StartListening<BonusLevelRwTappedEvent>(OnBonusLevelRwTappedEvent);
            EventManager.StartListening<BonusLevelRwRejectedEvent>(OnBonusLevelRwRejectedEvent);
            EventManager.StartListening<BonusLevelRwOfferedEvent>(OnBonusLevelRwOfferedEvent);
            EventManager.StartListening<BonusLevelRwCompletedEvent>(OnBonusLevelRwCompletedEvent);
            EventManager.StartListening<BonusLevelCompletedEvent>(OnBonusLevelCompletedEvent);
            EventManager.StartListening<ShopUnlockRandomEvent>(OnShopUnlockRandomEvent);
            EventManager.StartListening<ShopUnlockRandomButtonTappedEvent>(OnShopUnlockRandomButtonTappedEvent);
            EventManager.StartListening<RewardedShopEvent>(OnRewardedShopEvent);
            EventManager.StartListening<RewardedShopMoneyEvent>(OnRewardedShopMoneyEvent);
            EventManager.StartListening<ShopButtonTappedEvent>(OnShopButtonTappedEvent);
            EventManager.StartListening<RewardedMoreKeysEvent>(OnRewardedMoreKeysButtonEvent);
            EventManager.StartListening<RewardedBubbleKeyEvent>(OnRewardedBubbleKeyEvent);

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
            EventManager.StartListening<GamePlayingEvent>(OnGamePlaying);
            EventManager.StartListening<GameWonEvent>(OnGameWon);
            EventManager.StartListening<GameFailedEvent>(OnGameFailed);
            EventManager.StartListening<IsIAPEligibleEvent>(OnIsIAPEligibality);
            EventManager.StartListening<BonusRewardedEvent>(OnBonusLevelRewarded);
            EventManager.StartListening<RewardedVideoBoxOpenedEvent>(OnRewardedVideoBoxOpenedEvent);
            EventManager.StartListening<GroceryShopItemBoughtEvent>(OnGroceryShopItemBoughtEvent);
            EventManager.StartListening<GetFullCurrencyRewardedVideoSuccessEvent>(
                OnGetFullCurrencyRewardedVideoSuccess);
            EventManager.StartListening<RewardedVideoSuccessEvent>(OnRewardedWatch);
            EventManager.StartListening<UndoButtonRewardedVideoSuccessEvent>(OnUndoButtonRewardedVideoSuccessEvent);
            EventManager.StartListening<ToggleSpawnEvent>(OnToggleSpawnEvent);
            EventManager.StartListening<ShowInterstitialAdEvent>(OnShowInterstitial);
            EventManager.StartListening<ShowInterstitialAdImmediateEvent>(OnShowInterstitialImmediate);
            EventManager.StartListening<ShowRewardedVideoEvent>(OnShowRewardedVideo);
            EventManager.StartListening<IsRewardedAdReadyEvent>(OnRewardedVideoReady);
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
        }

        private void OnVibrationOffEvent(VibrationOffEvent obj)
        {
        }

        private void OnUndoButtonRwTappedEvent(UndoButtonRwTappedEvent obj)
        {
        }

        private void OnUndoButtonRwCompletedEvent(UndoButtonRwCompletedEvent obj)
        {
        }

        private void OnUndoButtonRwAppearedEvent(UndoButtonRwAppearedEvent obj)
        {
        }

        private void OnUndoButtonClickEvent(UndoButtonClickEvent obj)
        {
        }

        private void OnSoundOnEvent(SoundOnEvent obj)
        {
        }

        private void OnSoundOffEvent(SoundOffEvent obj)
        {
        }

        private void OnSettingsPopupClosedEvent(SettingsPopupClosedEvent obj)
        {
        }

        private void OnSettingsButtonTappedEvent(SettingsButtonTappedEvent obj)
        {
        }

        private void OnRestartButtonTappedEvent(RestartButtonTappedEvent obj)
        {
        }

        private void OnPremiumBasketRwTappedEvent(PremiumBasketRwTappedEvent obj)
        {
        }

        private void OnPremiumBasketRwCompletedEvent(PremiumBasketRwCompletedEvent obj)
        {
        }

        private void OnNextLevelTappedEvent(NextLevelTappedEvent obj)
        {
        }

        private void OnMoneyEvent(MoneyEvent obj)
        {
        }

        private void OnIAPPaymentFailedEvent(IAPPaymentFailedEvent obj)
        {
        }

        private void OnIAPItemTappedEvent(IAPItemTappedEvent obj)
        {
        }

        private void OnIAPItemPurchasedEvent(IAPItemPurchasedEvent obj)
        {
        }

        private void OnGroceryShopRewardedCompletedEvent(GroceryShopRewardedCompletedEvent obj)
        {
        }

        private void OnGroceryShopPopupNextLevelTappedEvent(GroceryShopPopupNextLevelTappedEvent obj)
        {
        }

        private void OnGroceryShopOfferedEvent(GroceryShopOfferedEvent obj)
        {
        }

        private void OnGroceryShopAllUnlockedEvent(GroceryShopAllUnlockedEvent obj)
        {
        }

        private void OnGroceryShopAllOfferedEvent(GroceryShopAllOfferedEvent obj)
        {
        }

        private void OnClaim5xRwTappedEvent(Claim5xRwTappedEvent obj)
        {
        }

        private void OnClaim5xRwRejectedEvent(Claim5xRwRejectedEvent obj)
        {
        }

        private void OnClaim5xRwOfferedEvent(Claim5xRwOfferedEvent obj)
        {
        }

        private void OnClaim5xRwCompletedEvent(Claim5xRwCompletedEvent obj)
        {
        }

        private void OnBonusLevelStartedEvent(BonusLevelStartedEvent obj)
        {
        }

        private void OnBonusLevelRwTappedEvent(BonusLevelRwTappedEvent obj)
        {
        }

        private void OnBonusLevelRwRejectedEvent(BonusLevelRwRejectedEvent obj)
        {
        }

        private void OnBonusLevelRwOfferedEvent(BonusLevelRwOfferedEvent obj)
        {
        }

        private void OnBonusLevelRwCompletedEvent(BonusLevelRwCompletedEvent obj)
        {
        }

        private void OnBonusLevelCompletedEvent(BonusLevelCompletedEvent obj)
        {
        }

        private void OnShopUnlockRandomEvent(ShopUnlockRandomEvent obj)
        {
        }

        private void OnShopUnlockRandomButtonTappedEvent(ShopUnlockRandomButtonTappedEvent obj)
        {
        }

        private void OnRewardedShopEvent(RewardedShopEvent obj)
        {
        }

        private void OnRewardedShopMoneyEvent(RewardedShopMoneyEvent obj)
        {
        }

        private void OnShopButtonTappedEvent(ShopButtonTappedEvent obj)
        {
        }

        private void OnRewardedMoreKeysButtonEvent(RewardedMoreKeysEvent obj)
        {
        }

        private void OnRewardedBubbleKeyEvent(RewardedBubbleKeyEvent obj)
        {
        }
        #endregion


        #region GameplayFunctions
        private void SendAdjustLevelEvents()
        {
            if (UserData.Instance.SaveData.GetFridgeLevelNumber() == 7)
            {
                AnalyticSystem.Instance.LogCustomEvent(FirebaseAnalysisEvent.Level7);
            }
        }

        private void OnGameWon(GameWonEvent gameWonEvent)
        {
            if (UserData.Instance.SaveData.GetFridgeLevelNumber() ==
                NetworkManager.Instance.PlayerSupplier.GetRatingLevelId())
            {
                ServiceLocator.Instance.GetSystem<IRatingSystem>()
                    .SetCustomState(RatingState.LevelPopup, RatingPopupType.Default);
            }
        }

        private void OnGameFailed(GameFailedEvent gameFailedEvent)
        {
        }

        #endregion
  
        #region Monetization
        private void InitiliazeMonetization()
        {
            EventManager.StartListening<NoAdsBuyEvent>(OnNoAdsBuy);
        }
        
        private void OnNoAdsBuy(NoAdsBuyEvent obj)
        {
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

        private void RewardedAdResultCallback(RLRewardedAdResult rLRewardedAdResult)
        {
            if (rLRewardedAdResult.Result == AdResult.Completed)
            {
                rewardedCompletedCallback();
            }
            else if (rLRewardedAdResult.Result == AdResult.Skipped)
            {
                rewardedSkippedCallback();
            }
            else if (rLRewardedAdResult.Result == AdResult.Failure)
            {
                rewardedFailedCompletedCallback();
            }
        }

        private void OnShowInterstitialImmediate(
            ShowInterstitialAdImmediateEvent showInterstitialAdImmediateEvent)
        {
        }

        private void OnShowInterstitial(ShowInterstitialAdEvent showInterstitialAdEvent)
        {
        }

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
            EventManager.StopListening<GamePlayingEvent>(OnGamePlaying);
            EventManager.StopListening<GameWonEvent>(OnGameWon);
            EventManager.StopListening<GameFailedEvent>(OnGameFailed);
            EventManager.StopListening<IsIAPEligibleEvent>(OnIsIAPEligibality);
            EventManager.StopListening<BonusRewardedEvent>(OnBonusLevelRewarded);
            EventManager.StopListening<RewardedVideoBoxOpenedEvent>(OnRewardedVideoBoxOpenedEvent);
            EventManager.StopListening<GroceryShopItemBoughtEvent>(OnGroceryShopItemBoughtEvent);
            EventManager.StopListening<GetFullCurrencyRewardedVideoSuccessEvent>(
                OnGetFullCurrencyRewardedVideoSuccess);
            EventManager.StopListening<RewardedVideoSuccessEvent>(OnRewardedWatch);
            EventManager.StopListening<UndoButtonRewardedVideoSuccessEvent>(OnUndoButtonRewardedVideoSuccessEvent);
            EventManager.StopListening<ToggleSpawnEvent>(OnToggleSpawnEvent);
            EventManager.StopListening<VibrationOnEvent>(OnVibrationOnEvent);
            EventManager.StopListening<VibrationOffEvent>(OnVibrationOffEvent);
            EventManager.StopListening<UndoButtonRwTappedEvent>(OnUndoButtonRwTappedEvent);
            EventManager.StopListening<UndoButtonRwCompletedEvent>(OnUndoButtonRwCompletedEvent);
            EventManager.StopListening<UndoButtonRwAppearedEvent>(OnUndoButtonRwAppearedEvent);
            EventManager.StopListening<UndoButtonClickEvent>(OnUndoButtonClickEvent);
            EventManager.StopListening<SoundOnEvent>(OnSoundOnEvent);
            EventManager.StopListening<SoundOffEvent>(OnSoundOffEvent);
            EventManager.StopListening<SettingsPopupClosedEvent>(OnSettingsPopupClosedEvent);
            EventManager.StopListening<SettingsButtonTappedEvent>(OnSettingsButtonTappedEvent);
            EventManager.StopListening<RestartButtonTappedEvent>(OnRestartButtonTappedEvent);
            EventManager.StopListening<PremiumBasketRwTappedEvent>(OnPremiumBasketRwTappedEvent);
            EventManager.StopListening<PremiumBasketRwCompletedEvent>(OnPremiumBasketRwCompletedEvent);
            EventManager.StopListening<NextLevelTappedEvent>(OnNextLevelTappedEvent);
            EventManager.StopListening<MoneyEvent>(OnMoneyEvent);
            EventManager.StopListening<IAPPaymentFailedEvent>(OnIAPPaymentFailedEvent);
            EventManager.StopListening<IAPItemTappedEvent>(OnIAPItemTappedEvent);
            EventManager.StopListening<IAPItemPurchasedEvent>(OnIAPItemPurchasedEvent);
            EventManager.StopListening<GroceryShopRewardedCompletedEvent>(OnGroceryShopRewardedCompletedEvent);
            EventManager.StopListening<GroceryShopPopupNextLevelTappedEvent>(
                OnGroceryShopPopupNextLevelTappedEvent);
            EventManager.StopListening<GroceryShopOfferedEvent>(OnGroceryShopOfferedEvent);
            EventManager.StopListening<GroceryShopAllUnlockedEvent>(OnGroceryShopAllUnlockedEvent);
            EventManager.StopListening<GroceryShopAllOfferedEvent>(OnGroceryShopAllOfferedEvent);
            EventManager.StopListening<Claim5xRwTappedEvent>(OnClaim5xRwTappedEvent);
            EventManager.StopListening<Claim5xRwRejectedEvent>(OnClaim5xRwRejectedEvent);
            EventManager.StopListening<Claim5xRwOfferedEvent>(OnClaim5xRwOfferedEvent);
            EventManager.StopListening<Claim5xRwCompletedEvent>(OnClaim5xRwCompletedEvent);
            EventManager.StopListening<BonusLevelStartedEvent>(OnBonusLevelStartedEvent);
            EventManager.StopListening<BonusLevelRwTappedEvent>(OnBonusLevelRwTappedEvent);
            EventManager.StopListening<BonusLevelRwRejectedEvent>(OnBonusLevelRwRejectedEvent);
            EventManager.StopListening<BonusLevelRwOfferedEvent>(OnBonusLevelRwOfferedEvent);
            EventManager.StopListening<BonusLevelRwCompletedEvent>(OnBonusLevelRwCompletedEvent);
            EventManager.StopListening<BonusLevelCompletedEvent>(OnBonusLevelCompletedEvent);
            EventManager.StopListening<ShopUnlockRandomEvent>(OnShopUnlockRandomEvent);
            EventManager.StopListening<ShopUnlockRandomButtonTappedEvent>(OnShopUnlockRandomButtonTappedEvent);
            EventManager.StopListening<RewardedShopEvent>(OnRewardedShopEvent);
            EventManager.StopListening<RewardedShopMoneyEvent>(OnRewardedShopMoneyEvent);
            EventManager.StopListening<ShopButtonTappedEvent>(OnShopButtonTappedEvent);
            EventManager.StopListening<RewardedMoreKeysEvent>(OnRewardedMoreKeysButtonEvent);
            EventManager.StopListening<RewardedBubbleKeyEvent>(OnRewardedBubbleKeyEvent);

            EventManager.StopListening<ShowInterstitialAdEvent>(OnShowInterstitial);
            EventManager.StopListening<ShowInterstitialAdImmediateEvent>(OnShowInterstitialImmediate);
            EventManager.StopListening<ShowRewardedVideoEvent>(OnShowRewardedVideo);
            EventManager.StopListening<IsRewardedAdReadyEvent>(OnRewardedVideoReady);
            EventManager.StopListening<NoAdsBuyEvent>(OnNoAdsBuy);
        }

        private void OnIsIAPEligibality(IsIAPEligibleEvent obj)
        {
        }

        private void OnBonusLevelRewarded(BonusRewardedEvent obj)
        {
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
            SendAdjustLevelEvents();
        }
    }
}
