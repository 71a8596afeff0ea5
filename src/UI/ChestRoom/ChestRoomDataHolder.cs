using System;
using System.Collections.Generic;
using System.Linq;
using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Helpers.Extentions;
using LanroTra.Systems.Inventory;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.UI.ChestRoom.Events;
using LanroTra.UI.Shop.Data;
using UnityEngine;

namespace LanroTra.UI.ChestRoom
{
	[Serializable]
	public class ChestRoomDataHolder
	{
		[SerializeField] private List<ShopItemDataSO> allChestRoomItems = new List<ShopItemDataSO>();

		public ShopItemDataSO BestPrize { get; private set; }
	
		/// <summary>
		/// Starts true, so until something clears it the best prize is treated as already owned.
		/// </summary>
		public bool BestPrizeOwned { get; private set; } = true;

		private int OpenedChests { get; set; } = 0;

		/// <summary>
		/// Both bounds use the currency the items are bought with, coins.
		/// </summary>
		private int MinCurrencyAmount => (int)CurrencySystem.Instance.GetCurrency("coin").Currency;
		/// <summary>
		/// Upper bound is 10% above the current balance, truncated toward zero: a balance of 95
		/// gives 104.
		/// </summary>
		private int MaxCurrencyAmount => (int)((float)CurrencySystem.Instance.GetCurrency("coin").Currency * 1.1f);

		private InventorySystem _inventorySystem;
		private InventorySystem inventorySystem => _inventorySystem ?? (_inventorySystem = InventorySystem.Instance);

		private RemoteConfigurationSystem _remoteConfigurationSystem;

		/// <summary>
		/// Resolved lazily, so the system must be ready before first access.
		/// </summary>
		private RemoteConfigurationSystem remoteConfigurationSystem => _remoteConfigurationSystem ??
		                                                              (_remoteConfigurationSystem =
			                                                              RemoteConfigurationSystem.Instance);
		
		/// <summary>
		/// A new room: no chest opened yet, and a best prize picked among the items not owned.
		/// </summary>
		public void PrepareForChestRoom()
		{
			OpenedChests = 0;
			BestPrize = GetCurrentLockedChestRoomItems().RandomPick();
			BestPrizeOwned = BestPrize == null;
			EventManager.Send(BestPrizeSetEvent.Create(BestPrize));
		}
		
		private List<ShopItemDataSO> GetCurrentLockedChestRoomItems()
		{
			return allChestRoomItems.Where(item => !inventorySystem.IsItemUnlocked(item.ItemID)).ToList();
		}

		/// <summary>
		/// The next chest's content: the best prize when the player's roll is under its chance,
		/// coins otherwise.
		/// </summary>
		public ChestContentContainer GetContentContainer()
		{
			OpenedChests++;
			return !BestPrizeOwned && GetUserChance() < GetBestPrizeChance()
				? GetBestPrizeContentContainer()
				: GetCurrencyContentContainer();
		}
		
		private ChestContentContainer GetCurrencyContentContainer()
		{
			return new ChestContentContainer(null, UnityEngine.Random.Range(MinCurrencyAmount, MaxCurrencyAmount + 1));
		}

		
		private ChestContentContainer GetBestPrizeContentContainer()
		{
			BestPrizeOwned = true;
			return new ChestContentContainer(BestPrize, 0);
		}

		private float GetUserChance()
		{
			return UnityEngine.Random.value;
		}
		
		/// <summary>
		/// A third for each chest opened in this room, so the third chest holds it for sure.
		/// </summary>
		private float GetBestPrizeChance()
		{
			return OpenedChests / 3f;
		}
	}
}
