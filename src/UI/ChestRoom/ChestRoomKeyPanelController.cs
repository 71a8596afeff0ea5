using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.UI.ChestRoom.Events;
using TMPro;
using UnityEngine;

namespace LanroTra.UI.ChestRoom
{
	/// <summary>
	/// The room's key count, shown again whenever the room opens, a chest takes keys or an ad
	/// gives more.
	/// </summary>
	public class ChestRoomKeyPanelController : MonoBehaviour
	{
		[SerializeField] private TMP_Text keyCountText;

		public void Initialize()
		{
			EventManager.RegisterHandler<ChestRoomOpenedEvent>(obj => ShowKeys());
			EventManager.RegisterHandler<ChestOpenedEvent>(obj => ShowKeys());
			EventManager.RegisterHandler<ChestRoomGetMoreKeysEvent>(obj => ShowKeys());
			ShowKeys();
		}

		private void ShowKeys()
		{
			keyCountText.text = CurrencySystem.Instance.GetCurrency("key").Currency.ToString();
		}
	}
}
