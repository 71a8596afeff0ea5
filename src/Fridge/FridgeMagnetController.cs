/*
 * Shows or hides fridge magnet objects whenever a level loads or a magnet change event arrives.
 * With the skin shop turned off by remote config, the fixed default set is shown. With it on, each
 * magnet's visibility follows whether the inventory holds its ID.
 */
using System;
using System.Collections.Generic;
using LanroTra.Fridge.Magnet;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Inventory;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.UI.Shop.Events;
using UnityEngine;

namespace LanroTra.Fridge
{
	public class FridgeMagnetController : MonoBehaviour
	{
		[SerializeField] private List<MagnetDataContainer> allMagnets;
		[SerializeField] private List<MagnetDataContainer> defaultMagnets;

		private InventorySystem _inventorySystem;
		private InventorySystem inventorySystem => _inventorySystem ??= InventorySystem.Instance;
		private RemoteConfigurationSystem _remoteConfigurationSystem;
		private RemoteConfigurationSystem remoteConfigurationSystem => _remoteConfigurationSystem ??= RemoteConfigurationSystem.Instance;
		private bool IsSkinShopActive => remoteConfigurationSystem.GetBool(RemoteConfigKeys.IsSkinShopActive);

		private void OnEnable()
		{
			EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
			EventManager.RegisterHandler<MagnetChangeEvent>(OnMagnetChange);
		}

		private void OnDisable()
		{
			EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
			EventManager.UnregisterHandler<MagnetChangeEvent>(OnMagnetChange);
		}

		private void OnLevelLoaded(LevelLoadedEvent obj)
		{
			SetMagnets();
		}

		private void OnMagnetChange(MagnetChangeEvent obj)
		{
			SetMagnets();
		}

		public void SetMagnets()
		{
			if (IsSkinShopActive == false)
			{
				// Every magnet is hidden before the defaults are shown, so a default that is also
				// listed in allMagnets ends up visible.
				for (int i = 0; i < allMagnets.Count; i++)
				{
					allMagnets[i].gameObject.SetActive(false);
				}

				for (int i = 0; i < defaultMagnets.Count; i++)
				{
					defaultMagnets[i].gameObject.SetActive(true);
				}
				return;
			}
			// Each magnet is shown exactly when its ID is in the inventory's list, which is
			// fetched anew on every iteration. defaultMagnets is not touched in this branch, so
			// they keep whatever state they had.
			for (int i = 0; i < allMagnets.Count; i++)
			{
				if (inventorySystem.GetMangnets().Contains(allMagnets[i].ID))
				{
					allMagnets[i].gameObject.SetActive(true);
					continue;
				}
				allMagnets[i].gameObject.SetActive(false);
			}
		}
	}
}
