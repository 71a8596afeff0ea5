using UnityEngine;

namespace LanroTra.UI.ChestRoom
{
	/// <summary>
	/// The room's panel, shown with the room.
	/// </summary>
	public class ChestRoomPanelHandler : MonoBehaviour
	{
		public void Initialize()
		{
			gameObject.SetActive(true);
		}
	}
}
