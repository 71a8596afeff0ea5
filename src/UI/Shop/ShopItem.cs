/*
 * Base for one tappable shop entry: it holds the item's state flags, shows them through the
 * selected, highlighted and locked images, and sends shop events. InitializeData reads ownership
 * and equipped state from the inventory, locks any item not owned, then redraws. A tap runs
 * Select, which marks the item chosen and sends a preview event, then OnClick, which sends the
 * selected event. Subclasses supply Buy. The gem and rewarded setters record how the item was
 * gained and send the bought event.
 */
using System.Collections.Generic;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Inventory;
using LanroTra.UI.Events;
using LanroTra.UI.Shop.Data;
using LanroTra.UI.Shop.Events;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.Shop;

public abstract class ShopItem : MonoBehaviour
{
	protected UnityEngine.UI.Button _connectedButton;
	
	[SerializeField]
	protected ShopItemDataSO shopItemData;

	[SerializeField]
	protected Image SelectedImage;

	[SerializeField] 
	private Image ShopImage;

	[SerializeField]
	protected GameObject LockedPanel;
	
	[SerializeField]
	protected Image HighlightedImage;

	public bool IsOwned { get; private set; }

	public bool IsSelected { get; private set; }
	
	public bool IsHighlighted { get; private set; }

	public bool IsLocked { get; private set; }
	
	public bool isChest;

	public bool IsGemSpent { get; private set; }

	public bool IsRewardedSpent { get; private set; }

	public bool IsOutOfStock { get; private set; }

	public bool ShouldShowPrice { get; private set; }

	protected InventorySystem inventorySystem;

	protected Coroutine scaleDownRoutine;

	protected RectTransform rectTransform => (RectTransform)transform;

	protected Animator animator => GetComponent<Animator>();
	
	private List<string> mangetIDs;

	/// <summary>
	/// Fetches the Button on this object on first use and caches it.
	/// </summary>
	protected UnityEngine.UI.Button connectedButton
	{
		get
		{
			if (_connectedButton == null)
				_connectedButton = GetComponent<UnityEngine.UI.Button>();
			return _connectedButton;
		}
	}

	public string ItemID => shopItemData.ItemID;

	public ShopItemDataSO ShopItemData => shopItemData;

	public int Price => shopItemData.Price;

	/// <summary>
	/// The container (page) the item sits in.
	/// </summary>
	public ShopItemContainer CurrentItemContainer => GetComponentInParent<ShopItemContainer>();

	private void Awake()
	{
		// Select is added before OnClick, so on each tap the preview event goes out before the
		// selected event.
		connectedButton.onClick.AddListener(Select);
		connectedButton.onClick.AddListener(OnClick);
	}

	private void OnEnable()
	{
		mangetIDs = new List<string>() { "skin_conan", "skin_baba_yaga", "skin_estonia_red", "skin_aby", "skin_doge", "skin_georgia", "skin_latvia", "skin_england", "skin_finland", "skin_mask", "skin_hermit" };
		UpdateVisual();
	}
	
	public void SetSprite(Sprite sprite)
	{
		// Changes the visual stored on the data object, not this item's own images.
		shopItemData.ShopVisual = sprite;
	}
	
	public void SetOwnedState(bool isOwned)
	{
		IsOwned = isOwned;
	}

	public void SetLocked(bool isLocked)
	{
		IsLocked = isLocked;
		// The panel shows only for an item that is locked and not owned, so an owned item never
		// shows it even when flagged locked.
		LockedPanel.SetActive(isLocked && !IsOwned);
	}

	public void SetSelectedState(bool isSelected)
	{
		IsSelected = isSelected;
	}
	
	public void SetHighlightedState(bool isHighlighted)
	{
		IsHighlighted = isHighlighted;
	}

	public void UpdateVisual()
	{
		// The state setters change only flags, so UpdateVisual must follow them for the images to
		// match.
		SelectedImage.enabled = IsSelected;
		HighlightedImage.enabled = IsHighlighted;
		LockedPanel.SetActive(IsLocked && !IsOwned);
	}

	/// <summary>
	/// Takes the item's state from the inventory: owned, equipped, and locked while not owned.
	/// </summary>
	public virtual void InitializeData(InventorySystem inventorySystem)
	{
		this.inventorySystem = inventorySystem;
		SetOwnedState(inventorySystem.IsItemUnlocked(ItemID));
		SetSelectedState(inventorySystem.GetPlayerEquippedShopItems().Contains(shopItemData));
		// Ownership is set first because this line reads IsOwned: an item that is not unlocked
		// becomes locked.
		SetLocked(!IsOwned);
		UpdateVisual();
	}

	protected void SetShouldShowPrice(bool shouldShowPrice)
	{
		ShouldShowPrice = shouldShowPrice;
	}

	/// <summary>
	/// Unlocked by coins in the random unlock: the item is bought.
	/// </summary>
	public void SetGemSpent()
	{
		IsGemSpent = true;
		EventManager.Send(ShopItemBoughtEvent.Create(shopItemData));
	}

	/// <summary>
	/// Unlocked by a rewarded video in the random unlock: the item is bought.
	/// </summary>
	public void SetRewardedSpent()
	{
		IsRewardedSpent = true;
		EventManager.Send(ShopItemBoughtEvent.Create(shopItemData));
	}

	public void SetOutOfStock()
	{
		IsOutOfStock = true;
	}

	public void Select()
	{
		IsSelected = true;
		// Shows the selection image directly, without going through UpdateVisual.
		SelectedImage.enabled = true;
		EventManager.Send(ShopItemPreviewedEvent.Create(ItemID, shopItemData.Magnets, shopItemData.BoxSkinType));
	}

	public void Deselect()
	{
		IsSelected = false;
		SelectedImage.enabled = false;
	}

	public void ShowHighlight()
	{
		// ShowHighlight and HideHighlight change only the image and leave IsHighlighted as it was,
		// so a later UpdateVisual restores the image from the flag.
		HighlightedImage.enabled = true;
	}
	
	public void HideHighlight()
	{
		HighlightedImage.enabled = false;
	}

	public bool IsEqual(string itemID)
	{
		return ItemID == itemID;
	}

	public abstract void Buy();

	/// <summary>
	/// Hands the tapped item to the shop window, which equips, buys or refuses it.
	/// </summary>
	public virtual void OnClick()
	{
		EventManager.Send(ShopItemSelectedEvent.Create(this));
	}

	public ShopItemType GetItemType()
	{
		return shopItemData.ItemType;
	}
}
