/*
 * A settings popup that mirrors the vibration, sound and music systems in toggles and offers
 * privacy policy, purchase restore and no-ads buttons. Initialize wires the controls through one
 * helper per control, and each helper reads the current state before adding its listener.
 * Vibration and sound changes send on/off events after the system flips its state, while music
 * changes send none. The no-ads button listens for purchase events until the popup starts to
 * disappear, and then the popup also reports that it closed.
 */
using LanroTra.PublisherEvents;
using LanroTra.Systems.AudioSystems.MusicSystem;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.IAP;
using LanroTra.Systems.PopUp;
using LanroTra.Systems.Vibration;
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
		[SerializeField] private string privacyPolicyUrl;

		protected override void Initialize()
		{
			base.Initialize();
			InitializeVibration();
			InitializeSound();
			InitializeMusic();
			InitializePrivacyPolicy();
			InitializeRestorePurchase();
			InitializeNoAds();
		}

		protected override IEnumerator AppearProgress()
		{
			return null;
		}

		protected override void OnPreDisappear()
		{
			// Drops the handler added in InitializeNoAds, then sends the close event.
			EventManager.UnregisterHandler<NoAdsBuyEvent>(OnNoAdsBuyEvent);
			EventManager.Send(SettingsPopupClosedEvent.Create());
		}

		public override void OnBackgroundTap()
		{
			Disappear();
		}

		/// <summary>
		/// Each toggle starts from its system's saved state; a switch changes the system.
		/// </summary>
		void InitializeVibration()
		{
			vibrationToggle.isOn = VibrationSystem.Instance.IsVibrationEnabled;
			// isOn is set before the listener is added, so the initial assignment does not flip
			// the system. After that, the handler ignores the toggle's value and only flips the
			// system's status.
			vibrationToggle.onValueChanged.AddListener(isOn => ChangeVibrationStatus());
		}

		private void ChangeVibrationStatus()
		{
			VibrationSystem.Instance.ChangeVibrationStatus();
			// The event is chosen from the state read after the flip. For example, a tap while
			// vibration was enabled sends VibrationOffEvent.
			if (VibrationSystem.Instance.IsVibrationEnabled) EventManager.Send(VibrationOnEvent.Create());
			else EventManager.Send(VibrationOffEvent.Create());
		}

		void InitializeSound()
		{
			soundToggle.isOn = SoundSystem.Instance.IsSoundEnabled;
			soundToggle.onValueChanged.AddListener(isOn => ChangeSoundStatus());
		}

		private void ChangeSoundStatus()
		{
			SoundSystem.Instance.ChangeSoundStatus();
			// As with vibration, the event reflects the state after the flip.
			if (SoundSystem.Instance.IsSoundEnabled) EventManager.Send(SoundOnEvent.Create());
			else EventManager.Send(SoundOffEvent.Create());
		}

		void InitializeMusic()
		{
			musicToggle.isOn = MusicSystem.Instance.IsMusicEnabled;
			musicToggle.onValueChanged.AddListener(isOn => ChangeMusicStatus());
		}

		private void ChangeMusicStatus()
		{
			MusicSystem.Instance.ChangeMusicStatus();
		}

		void InitializePrivacyPolicy()
		{
			privacyPolicyButton.onClick.AddListener(OpenPrivacyPolicy);
		}

		private void OpenPrivacyPolicy()
		{
			// Opens whatever URL was set on the serialized field.
			Application.OpenURL(privacyPolicyUrl);
		}

		void InitializeRestorePurchase()
		{
			restorePuchaseButton.onClick.AddListener(RestorePurchase);
		}

		private void RestorePurchase()
		{
			IAPSystem.Instance.RestorePurchases();
		}

		/// <summary>
		/// The button shows while no-ads is not owned, and hides once it is bought.
		/// </summary>
		void InitializeNoAds()
		{
			noAdsButton.gameObject.SetActive(!IAPSystem.IsNoAds);
			noAdsButton.onClick.AddListener(BuyNoAdsButton);
			EventManager.RegisterHandler<NoAdsBuyEvent>(OnNoAdsBuyEvent);
		}

		private void OnNoAdsBuyEvent(NoAdsBuyEvent obj)
		{
			noAdsButton.gameObject.SetActive(false);
		}

		private void BuyNoAdsButton()
		{
			IAPSystem.Instance.TryBuyNoAds();
		}
	}
}
