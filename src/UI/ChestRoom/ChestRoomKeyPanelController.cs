using LanroTra.Systems.Currency;
using TMPro;
using UnityEngine;

namespace LanroTra.UI.ChestRoom
{
	/// <summary>
	/// The room's key count, which follows the key currency while the panel is enabled.
	/// </summary>
	public class ChestRoomKeyPanelController : MonoBehaviour
	{
		[SerializeField] private TMP_Text keyCountText;

		private CurrencyData keyData => CurrencySystem.Instance.GetCurrency("key");

		public void Initialize()
		{
			ShowKeys(keyData.Currency, true);
		}

		private void OnEnable()
		{
			keyData.OnVisibleCurrencyUpdate += ShowKeys;
		}

		private void OnDisable()
		{
			keyData.OnVisibleCurrencyUpdate -= ShowKeys;
		}

		private void ShowKeys(double keys, bool isInstant)
		{
			keyCountText.text = keys.ToString();
		}
	}
}
