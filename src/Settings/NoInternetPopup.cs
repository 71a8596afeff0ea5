using LanroTra.Systems.PopUp;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Settings
{
	public class NoInternetPopup : BasePopUp
	{
		[SerializeField] private Button tryAginButton;
		[SerializeField] private Button buyNoAdsButton;

		/// <summary>
		/// Called by BasePopUp to set up the retry and no-ads buttons.
		/// </summary>
		protected override void Initialize()
		{
			
		}

		public void TryAgain()
		{
			
		}

		public void BuyNoAds()
		{

		}
	}
}
