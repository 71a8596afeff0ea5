using LanroTra.UI.ChestRoom.Events;
using LanroTra.UI.Shop.Data;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.ChestRoom
{
	public class ChestRoomBestPrizeHandler : MonoBehaviour
	{
		[SerializeField] private Image itemImage;

		/// <summary>
		/// Receives the event forwarded by ChestRoomCanvas.OnBestPrizeSet.
		/// </summary>
		public void SetBestPrize(BestPrizeSetEvent obj)
		{
			itemImage.enabled = obj.BestPrize != null;
			itemImage.sprite = obj.BestPrize?.ShopVisual;
		}

		/// <summary>
		/// No best prize shows until the room has picked one.
		/// </summary>
		public void Initialize()
		{
			itemImage.enabled = false;
		}
	}
}
