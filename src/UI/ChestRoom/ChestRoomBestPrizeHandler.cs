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
		}
	}
}
