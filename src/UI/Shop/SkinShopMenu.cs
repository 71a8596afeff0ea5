using LanroTra.Systems;
using LanroTra.Systems.Inventory;
using LanroTra.Systems.Publishing.RemoteConfig;
using TMPro;
using UnityEngine;

namespace LanroTra.UI.Shop;

/// <summary>
/// Base for one shop page, tied to a category and a tab.
/// </summary>
public abstract class SkinShopMenu : MonoBehaviour
{
	public ShopCategory ShopCategory;
	public ShopTabs ShopTabs;

	private RemoteConfigurationSystem _remoteConfigurationSystem;

	private RemoteConfigurationSystem remoteConfigurationSystem
	{
		get
		{
			// Fetched on first use and cached for later calls.
			if (_remoteConfigurationSystem == null)
				_remoteConfigurationSystem = GameSystems.GetSystem<RemoteConfigurationSystem>();
			return _remoteConfigurationSystem;
		}
	}
	
	public int UnlockRandomMultiplier;
	
	public int UnlockRandomPrice
	{
		get
		{
			// Always returns zero, independent of UnlockRandomMultiplier.
			return 0;
		}
	}

	public bool IsGemEnabled;

	public bool IsRewardedVideoEnabled;
	
	public int RewardedPrice
	{
		get
		{
			// Always returns zero as well.
			return 0;
		}
	}
	
	public bool isRemoteRelated;
	public ShopItemContainer CurrentContainer;

	[SerializeField]
	private TextMeshProUGUI lowerText;

	public abstract void InitializeShopItems(InventorySystem inventorySystem);

	public void ChangeActivation(bool activation)
	{
		gameObject.SetActive(activation);
	}

	public void ChangeContainer(ShopItemContainer shopItemContainer)
	{
		// Hides the previous container first so only one is active; shopItemContainer must not be
		// null.
		if (CurrentContainer)
			CurrentContainer.gameObject.SetActive(false);

		CurrentContainer = shopItemContainer;
		CurrentContainer.gameObject.SetActive(true);
	}

	public abstract void GoToShopItem(string itemID);

	public abstract ShopItemTabPair GetItem(string itemID);
}
