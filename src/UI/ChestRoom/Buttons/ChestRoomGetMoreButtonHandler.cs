/*
 * Shows a pulsing button when the chest room reports a lack of keys, and on click asks for a
 * rewarded video through an event. The ad's callbacks decide the outcome. On success the handler
 * sends a more-keys event, adds coins and, in a coroutine, opens the free-chest reward window and
 * hides the button. On failure or skip the button stays shown and clickable. isSelectable gates
 * clicks between ShowUp and ShowOut, and the pulse tween is killed before a new one starts and on
 * disable.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LanroTra.PublisherEvents;
using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Publishing.Advertising;
using LanroTra.Systems.Windows;
using LanroTra.UI.ChestRoom.Events;
using LanroTra.Windows;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace LanroTra.UI.ChestRoom.Buttons
{
    public class ChestRoomGetMoreButtonHandler : MonoBehaviour, IPointerClickHandler
    {
        private bool isSelectable = false;
        private RectTransform rectTransform;
        private Sequence scaleUpDownTween;
        /// <summary>
        /// Set on every ad outcome; RewardCoroutine waits on it, and ShowUp clears it.
        /// </summary>
        private bool isRewardedWatched = false;
        /// <summary>
        /// The keys the ad gives: one more chest's.
        /// </summary>
        [SerializeField] private int rewardedKeyCount = 3;
        private void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
            EventManager.RegisterHandler<ChestLackOfKeysEvent>(OnChestLackOfKeys);
        }
        private void OnEnable()
        {
            EventManager.RegisterHandler<ChestLackOfKeysEvent>(OnChestLackOfKeys);
        }
        private void OnDisable()
        {
            // Killing the looping tween here stops it from running on a hidden button; ShowUp
            // builds a new one.
            if (scaleUpDownTween != null && scaleUpDownTween.IsActive())
            {
                scaleUpDownTween.Kill();
            }
            EventManager.UnregisterHandler<ChestLackOfKeysEvent>(OnChestLackOfKeys);
        }
        private void OnChestLackOfKeys(ChestLackOfKeysEvent obj)
        {
            ShowUp();
        }
        public void OnPointerClick(PointerEventData eventData)
        {
            // Clicks before ShowUp or after ShowOut do nothing.
            if (isSelectable == false)
                return;
            ShowRewardedAd();
        }
        public void ShowUp()
        {
            isRewardedWatched = false;
            rectTransform.localScale = Vector3.one;
            gameObject.SetActive(true);
            SetScaleUpDownAnimation();
            isSelectable = true;
        }
        public void ShowOut()
        {
            isSelectable = false;
            gameObject.SetActive(false);
        }
        private void SetScaleUpDownAnimation()
        {
            if (scaleUpDownTween != null && scaleUpDownTween.IsActive())
            {
                scaleUpDownTween.Kill();
            }
            // One cycle shrinks to 0.95 over 0.5 s, then grows to 1.05 over 0.5 s and restarts; -1
            // loops it until it is killed.
            scaleUpDownTween = DOTween.Sequence().Append(rectTransform.DOScale(0.95f, 0.5f)).Append(rectTransform.DOScale(1.05f, 0.5f)).SetLoops(-1, LoopType.Restart);
        }
        public void ShowRewardedAd()
        {
            // Of the three callbacks, the first counts as success, and the second and third both
            // end in OnRewardedVideoFailOrSkipped.
            EventManager.Send(ShowRewardedVideoEvent.Create(RewardedStatus.RewardedType.Other, () => IsRewardedVideoReady(true),
                OnRewardedVideoFailOrSkipped, () => IsRewardedVideoReady(false)));
        }
        private void IsRewardedVideoReady(bool isReady)
        {
            if (isReady)
            {
                OnRewardedVideoSucess();
            }
            else
            {
                OnRewardedVideoFailOrSkipped();
            }
        }
        protected virtual void OnRewardedVideoSucess()
        {
            // Out of keys, the keys of one chest are given, and 150 coins with them.
            EventManager.Send(ChestRoomGetMoreKeysEvent.Create(rewardedKeyCount));
            CurrencySystem.Instance.GetCurrency("coin").AddCurrency(150);
            // This is set before the coroutine starts, so its wait is already met.
            isRewardedWatched = true;
            StartCoroutine(RewardCoroutine());

        }
        private IEnumerator RewardCoroutine()
        {
            yield return new WaitUntil(() => isRewardedWatched == true);

            // The four actions are passed in order; the first sends the more-keys event.
            WindowSystem.Instance.Get<ChestRoomCanvas>().ShowReward("FreeChestRewardWindow", new List<UnityAction>()
          {
              ()=>{ EventManager.Send(RewardedMoreKeysEvent.Create());},
              ()=>{ },
              ()=>{ },
              ()=>{ }
          });
            // Hides the button and blocks clicks until the next lack-of-keys event.
            ShowOut();
        }
        protected virtual void OnRewardedVideoFailOrSkipped()
        {
            isRewardedWatched = true;
            // ShowUp clears the flag again and restarts the pulse, so the player can retry the ad.
            ShowUp();
        }
    }
}
