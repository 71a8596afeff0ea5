/*
 * Plays a currency-collect effect on a UI canvas. A burst of sprite icons is spawned around a
 * start point, moved by DOTween to a target RectTransform, and then destroyed before a callback
 * runs. Each public overload picks the start point and starts one MEC coroutine. The RectTransform
 * overloads first convert the source's position with Camera.main.WorldToScreenPoint. The callback
 * receives the shared currencyAmount field, which is read when a flow finishes, not when it
 * starts.
 */
using DG.Tweening;
using MEC;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Systems.Currency
{
    public class CurrencyParticleFlow
    {
        /// <summary>
        /// Seconds used for both the tween and the wait before the icons are destroyed, so the
        /// icons are removed about when their tweens end.
        /// </summary>
        private float time = .2f;
        private float startScale = .75f;
        /// <summary>
        /// Half-width of the random spread around the start point; with a start x of 400, each
        /// icon's x lands between 350 and 450.
        /// </summary>
        private float randomizePosition = 50;
        private int count = 5;
        /// <summary>
        /// Only the overload with an amount writes this, and nothing clears it. Later flows without
        /// an amount still pass the last value set, or null if none was ever set.
        /// </summary>
        private double? currencyAmount;

        public void MoveFromTo(Sprite sprite, RectTransform from, RectTransform to, Transform parent, Action<double?> onComplete = null)
        {
            // The resulting screen-space point is used directly as the icons' transform position.
            var point = Camera.main.WorldToScreenPoint(from.position);

            Timing.RunCoroutine(DestroyAfterTime(sprite, point, to, parent, onComplete));
        }

        public void MoveFromTo(Sprite sprite, Vector3 fromWorldPosition, RectTransform to, Transform parent, Action<double?> onComplete = null, double? amount = null)
        {
            // The amount is handed on to onComplete when the icons arrive.
            currencyAmount = amount;
            Timing.RunCoroutine(DestroyAfterTime(sprite, fromWorldPosition, to, parent, onComplete));
        }

        public void MoveFromToKey(Sprite sprite, RectTransform from, RectTransform to, Transform parent, Action<double?> onComplete = null)
        {
            var point = Camera.main.WorldToScreenPoint(from.position);

            Timing.RunCoroutine(DestroyAfterTimeKey(sprite, point, to, parent, onComplete));
        }

        public void MoveFromToKey(Sprite sprite, Vector3 fromWorldPosition, RectTransform to, Transform parent, Action<double?> onComplete = null)
        {
            Timing.RunCoroutine(DestroyAfterTimeKey(sprite, fromWorldPosition, to, parent, onComplete));
        }

        private IEnumerator<float> DestroyAfterTime(Sprite sprite, Vector3 fromWorldPosition, RectTransform to, Transform parent, Action<double?> onComplete)
        {
            var currencies = new List<Image>();

            for (int i = 0; i < count; ++i)
            {
                var randomPos = new Vector3(fromWorldPosition.x, fromWorldPosition.y, fromWorldPosition.z)
                    + new Vector3(UnityEngine.Random.Range(-randomizePosition, randomizePosition),
                    UnityEngine.Random.Range(-randomizePosition, randomizePosition), 0);

                var currency = new GameObject("Currency", typeof(RectTransform), typeof(Image))
                    .GetComponent<Image>();

                // Parenting happens before position and scale are set, so the position set next
                // wins and the scale is relative to the parent.
                currency.transform.SetParent(parent, false);
                currency.transform.position = randomPos;
                currency.transform.localScale = new Vector3(startScale, startScale, startScale);
                currency.sprite = sprite;

                currency.transform.DOMove(to.position, time);

                currencies.Add(currency);
            }

            yield return Timing.WaitForSeconds(time);

            foreach (var currency in currencies)
            {
                // Unity objects destroyed during the wait, for example along with their parent,
                // compare equal to null and are skipped.
                if (currency != null)
                    UnityEngine.Object.Destroy(currency.gameObject);
            }

            // Updating the canvases and rebuilding the target's layout immediately means
            // onComplete sees an up-to-date layout.
            Canvas.ForceUpdateCanvases();
            LayoutRebuilder.ForceRebuildLayoutImmediate(to);

            onComplete?.Invoke(currencyAmount);
        }

        /// <summary>
        /// Follows the same steps as DestroyAfterTime and also reports currencyAmount.
        /// </summary>
        private IEnumerator<float> DestroyAfterTimeKey(Sprite sprite, Vector3 fromWorldPosition, RectTransform to, Transform parent, Action<double?> onComplete)
        {
            var currencies = new List<Image>();

            for (int i = 0; i < count; ++i)
            {
                var randomPos = new Vector3(fromWorldPosition.x, fromWorldPosition.y, fromWorldPosition.z)
                    + new Vector3(UnityEngine.Random.Range(-randomizePosition, randomizePosition),
                    UnityEngine.Random.Range(-randomizePosition, randomizePosition), 0);

                var currency = new GameObject("Currency", typeof(RectTransform), typeof(Image))
                    .GetComponent<Image>();

                currency.transform.SetParent(parent, false);
                currency.transform.position = randomPos;
                currency.transform.localScale = new Vector3(startScale, startScale, startScale);
                currency.sprite = sprite;

                currency.transform.DOMove(to.position, time);

                currencies.Add(currency);
            }

            yield return Timing.WaitForSeconds(time);

            foreach (var currency in currencies)
            {
                if (currency != null)
                    UnityEngine.Object.Destroy(currency.gameObject);
            }

            Canvas.ForceUpdateCanvases();
            LayoutRebuilder.ForceRebuildLayoutImmediate(to);

            onComplete?.Invoke(currencyAmount);
        }
    }
}
