/*
 * Base for one menu of the skin shop, tied to a category and a tab. It holds its pages as item
 * containers and shows one page at a time. InitializeShopItems refreshes every page from the
 * inventory, and ChangeContainer hides the current page before showing the new one. Subclasses
 * look items up by ID and move to them.
 */
using System.Collections.Generic;
using LanroTra.Systems;
using LanroTra.Systems.Inventory;
using LanroTra.Systems.Publishing.RemoteConfig;
using TMPro;
using UnityEngine;

namespace LanroTra.UI.Shop;

public abstract class SkinShopMenu : MonoBehaviour
{
	public ShopCategory ShopCategory;
	public ShopTabs ShopTabs;

	private RemoteConfigurationSystem _remoteConfigurationSystem;

	/// <summary>
	/// Fetches the remote configuration singleton on first use and caches it.
	/// </summary>
	private RemoteConfigurationSystem remoteConfigurationSystem
	{
		get
		{
			if (_remoteConfigurationSystem == null)
				_remoteConfigurationSystem = RemoteConfigurationSystem.Instance;
			return _remoteConfigurationSystem;
		}
	}
	
	public int UnlockRandomMultiplier;
	
	public int UnlockRandomPrice
	{
		get
		{
			return 0;
		}
	}

	public bool IsGemEnabled;

	public bool IsRewardedVideoEnabled;
	
	public int RewardedPrice
	{
		get
		{
			return 0;
		}
	}
	
	public bool isRemoteRelated;
	public ShopItemContainer CurrentContainer;

	[SerializeField]
	private TextMeshProUGUI lowerText;

	/// <summary>
	/// The menu's pages.
	/// </summary>
	public ShopItemContainer[] ShopItemContainers;

	[SerializeField]
	protected List<MorePageShopMenu.CategoryIndexPair> CategoryPairs;

	protected int currentSelectionIndex;

	public CanvasGroup CanvasGroup => GetComponent<CanvasGroup>();

	/// <summary>
	/// Every item of every page takes its state from the inventory.
	/// </summary>
	public virtual void InitializeShopItems(InventorySystem inventorySystem)
	{
		// Each container refreshes its items from InventorySystem.Instance rather than the passed
		// argument.
		foreach (ShopItemContainer container in ShopItemContainers)
			container.UpdateAllItems();
	}

	/// <summary>
	/// The position of the named category among the pairs; -1 when none has that name.
	/// </summary>
	protected int GetIndex(List<MorePageShopMenu.CategoryIndexPair> categoryPairs, string categoryName)
	{
		// FindIndex returns the first match, so when two pairs share a name the earlier one's
		// position is returned.
		return categoryPairs.FindIndex(pair => pair.CategoryName == categoryName);
	}

	public void ChangeActivation(bool activation)
	{
		gameObject.SetActive(activation);
	}

	public void ChangeContainer(ShopItemContainer shopItemContainer)
	{
		// Unity's object check skips hiding when no page has been shown yet, so the first call
		// only activates the given page.
		if (CurrentContainer)
			CurrentContainer.gameObject.SetActive(false);

		CurrentContainer = shopItemContainer;
		CurrentContainer.gameObject.SetActive(true);
	}

	public abstract void GoToShopItem(string itemID);

	public abstract ShopItemTabPair GetItem(string itemID);
}
