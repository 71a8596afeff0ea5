/*
 * Animates one star. PlayCompletedAnimation shows the star and pops its scale, and ResetUI hides
 * it at scale one. Vibrate punches a separate rect and plays a light haptic preset, at most once
 * per 0.12 s.
 */
using System;
using DG.Tweening;
using Lofelt.NiceVibrations;
using UnityEngine;

namespace LanroTra.UI.Stars
{
	public class ScaleStarAnimationHandler : MonoBehaviour, IStarAnimationHandler
	{
		public void PlayCompletedAnimation()
		{
			this.starImage.SetActive(true);
			// The star grows from its current x scale by the multiplier with an overshoot, then
			// settles to 1. From 1 with a multiplier of 0.3, it reaches 1.3 and returns.
			this.scalableRect.DOScale(this.scalableRect.localScale.x + this.scaleUpMultiplier, this.scaleUpTime).SetEase(Ease.OutBack).OnComplete(delegate()
			{
				this.scalableRect.DOScale(1f, this.scaleDownTime).SetEase(Ease.InQuart);
			});
		}

		public void ResetUI()
		{
			this.starImage.SetActive(false);
			this.scalableRect.localScale = Vector3.one;
		}

		public void Vibrate()
		{
			// Calls within 0.12 s of the last accepted one are dropped, so stars completing in
			// quick succession give one buzz.
			if (Time.time - this.lastVibrationTime <= 0.12f)
			{
				return;
			}
			this.lastVibrationTime = Time.time;
			this.vibrationRect.DOPunchScale(new Vector3(this.punchScaleMultiplier, this.punchScaleMultiplier, this.punchScaleMultiplier), this.punchScaleTime, 1, 1f);
			HapticPatterns.PlayPreset(HapticPatterns.PresetType.LightImpact);
		}

		[SerializeField]
		private RectTransform scalableRect;

		[SerializeField]
		private GameObject starImage;

		[SerializeField]
		[Range(0.1f, 1f)]
		private float scaleUpMultiplier;

		[SerializeField]
		[Range(0f, 1f)]
		private float scaleUpTime;

		[SerializeField]
		[Range(0f, 1f)]
		private float scaleDownTime;

		[Header("Star Vibration Settings")]
		[SerializeField]
		private RectTransform vibrationRect;

		[SerializeField]
		[Range(0f, 0.5f)]
		private float punchScaleMultiplier;

		[SerializeField]
		[Range(0f, 1f)]
		private float punchScaleTime;

		private float lastVibrationTime;
	}
}
