/*
 * A popup for lost connectivity with two ways out. Retrying closes it only when the connection
 * system reports internet reachable, and the other button buys no-ads through the IAP system.
 */
using LanroTra.Systems.ConnectionSystem;
using LanroTra.Systems.IAP;
using LanroTra.Systems.PopUp;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Settings
{
	public class NoInternetPopup : BasePopUp
	{
		[SerializeField] private Button tryAginButton;
		[SerializeField] private Button buyNoAdsButton;

		protected override void Initialize()
		{
			base.Initialize();
			tryAginButton.onClick.AddListener(TryAgain);
			buyNoAdsButton.onClick.AddListener(BuyNoAds);
		}

		/// <summary>
		/// Closes once the connection is back; offline it stays.
		/// </summary>
		public void TryAgain()
		{
			if (ConnectionSystem.InternetReachable)
				Disappear();
		}

		public void BuyNoAds()
		{
			// Buying does not close this popup; only TryAgain calls Disappear here.
			IAPSystem.Instance.TryBuyNoAds();
		}
	}
}
