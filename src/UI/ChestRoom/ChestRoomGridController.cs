using System.Collections.Generic;
using LanroTra.UI.ChestRoom.Chests.Base;
using LanroTra.UI.ChestRoom.Events;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.ChestRoom
{
	public class ChestRoomGridController : MonoBehaviour
	{
		[SerializeField] private BaseChest chestPrefab;

		private GridLayoutGroup _gridLayoutGroup;
		/// <summary>
		/// Looks in children for the layout group, so the grid may sit on a child object rather
		/// than this one.
		/// </summary>
		private GridLayoutGroup gridLayoutGroup => _gridLayoutGroup ?? (_gridLayoutGroup = GetComponentInChildren<GridLayoutGroup>());

		private List<BaseChest> spawnedChests = new List<BaseChest>();

		public void Initialize()
		{
		}

		public void DeInitialize()
		{
		}
	}
}
