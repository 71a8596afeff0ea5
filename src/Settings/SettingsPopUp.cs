using LanroTra.Systems.IAP;
using LanroTra.Systems.PopUp;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Settings
{
	public class SettingsPopUp : BasePopUp
	{
		[SerializeField] private Toggle vibrationToggle;
		[SerializeField] private Toggle soundToggle;
		[SerializeField] private Toggle musicToggle;
		[SerializeField] private Button privacyPolicyButton;
		[SerializeField] private Button restorePuchaseButton;
		[SerializeField] private Button noAdsButton;

		/// <summary>
		/// Each control is set up separately, so one toggle or button can change without touching
		/// the others.
		/// </summary>
		protected override void Initialize()
		{
			InitializeVibration();
			InitializeSound();
			InitializeMusic();
			InitializePrivacyPolicy();
			InitializeRestorePurchase();
			InitializeNoAds();
		}

		/// <summary>
		/// A null return gives the popup no appear coroutine to run, so any caller starting it must
		/// allow for null.
		/// </summary>
		protected override IEnumerator AppearProgress()
		{
			return null;
		}

		protected override void OnPreDisappear()
		{

		}

		public override void OnBackgroundTap()
		{
			
		}

		void InitializeVibration()
		{
			
		}

		private void ChangeVibrationStatus()
		{
			
		}

		void InitializeSound()
		{
			
		}

		private void ChangeSoundStatus()
		{
			
		}

		void InitializeMusic()
		{
			
		}

		private void ChangeMusicStatus()
		{
			
		}

		void InitializePrivacyPolicy()
		{
			
		}

		private void OpenPrivacyPolicy()
		{
			
		}

		void InitializeRestorePurchase()
		{
			
		}

		private void RestorePurchase()
		{
			
		}

		void InitializeNoAds()
		{
			
		}

		/// <summary>
		/// Fires on every NoAdsBuyEvent raised while subscribed, so this must tolerate repeat
		/// calls.
		/// </summary>
		private void OnNoAdsBuyEvent(NoAdsBuyEvent obj)
		{

		}

		private void BuyNoAdsButton()
		{

		}
	}
}
