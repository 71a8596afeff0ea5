using System;
using System.Collections.Generic;
using LanroTra.Core.Initialization;
using LanroTra.Systems.Initialization;
using LanroTra.Systems.Inventory;
using LanroTra.Systems.Publishing.RemoteConfig;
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
		/// Both bounds use the currency of the first item, so allChestRoomItems must be non-empty
		/// or indexing throws.
		/// </summary>
		private int MinCurrencyAmount => inventorySystem.CurrenciesCount(allChestRoomItems[0].currency);
		/// <summary>
		/// Upper bound is 10% above the current balance, truncated toward zero: a balance of 95
		/// gives 104.
		/// </summary>
		private int MaxCurrencyAmount => (int)((float)inventorySystem.CurrenciesCount(allChestRoomItems[0].currency) * 1.1f);

		private InventorySystem _inventorySystem;
		private InventorySystem inventorySystem => _inventorySystem ?? (_inventorySystem = GameInitializer.Get<InventorySystem>());

		private RemoteConfigurationSystem _remoteConfigurationSystem;

		/// <summary>
		/// Resolved lazily through ManagerSystem, so GameInitializer must be ready before first
		/// access.
		/// </summary>
		private RemoteConfigurationSystem remoteConfigurationSystem => _remoteConfigurationSystem ??
		                                                              (_remoteConfigurationSystem =
			                                                              GameInitializer.Get<ManagerSystem>()
				                                                              .Get<RemoteConfigurationSystem>());
		
		public void PrepareForChestRoom()
		{
		}
		
		private List<ShopItemDataSO> GetCurrentLockedChestRoomItems()
		{
			return null;
		}

		public ChestContentContainer GetContentContainer()
		{
			return null;
		}
		
		private ChestContentContainer GetCurrencyContentContainer()
		{
			return null;
		}

		
		private ChestContentContainer GetBestPrizeContentContainer()
		{
			return null;
		}

		private float GetUserChance()
		{
			return 0;
		}
		
		private float GetBestPrizeChance()
		{
			return 0;
		}
	}
}
