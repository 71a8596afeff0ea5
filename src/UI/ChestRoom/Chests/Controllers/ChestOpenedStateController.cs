using LanroTra.Systems.ChestSystem;
using LanroTra.Systems.Currency;
using LanroTra.Systems.ProductSystem;
using LanroTra.UI.ChestRoom.Globals;
using LanroTra.UI.ChestRoom.Products;
using LanroTra.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.ChestRoom.Chests.Controllers
{
	/// <summary>
	/// Shows the revealed reward on an opened chest: the item image and its amount text.
	/// </summary>
	public class ChestOpenedStateController : MonoBehaviour
	{
		[SerializeField] private Image itemImage;

		[SerializeField] private TMP_Text itemValueText;

		private RectTransform rectTransform;

		private CurrencySystem _currencySystem;

		private CurrencySystem currencySystem
		{
			get { return null; }
		}

		private ChestRoomSystem _chestRoomSystem;

		private ChestRoomSystem chestRoomSystem
		{
			get { return null; }
		}

		private void Awake()
		{
		}

		/// <summary>
		/// SetContent and ExposeContent are separate public steps, so content can be assigned
		/// before it is revealed.
		/// </summary>
		public void SetContent()
		{
		}

		public void ExposeContent()
		{
		}
	}
}
