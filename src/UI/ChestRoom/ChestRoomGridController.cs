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

		/// <summary>
		/// How many chests the room holds.
		/// </summary>
		[SerializeField] private int chestCount = 9;

		/// <summary>
		/// The room's chests are made once, in its grid, and start closed.
		/// </summary>
		public void Initialize()
		{
			for (int i = spawnedChests.Count; i < chestCount; i++)
				spawnedChests.Add(Instantiate(chestPrefab, gridLayoutGroup.transform));
			spawnedChests.ForEach(chest => chest.Initialize());
		}

		public void DeInitialize()
		{
			spawnedChests.ForEach(chest => chest.DeInitialize());
		}
	}
}
