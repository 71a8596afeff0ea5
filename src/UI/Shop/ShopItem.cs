using System.Collections.Generic;
using LanroTra.Systems.Inventory;
using LanroTra.UI.Shop.Data;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.Shop;

/// <summary>
/// Base for shop entries; the state flags are stored separately from the visuals, which only change
/// in UpdateVisual or the Select/Highlight methods.
/// </summary>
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
	
	private List<string> mangetIDs;

	protected UnityEngine.UI.Button connectedButton
	{
		get
		{
			if (_connectedButton == null)
				_connectedButton = GetComponent<UnityEngine.UI.Button>();
			return _connectedButton;
		}
	}

	public string ItemID => shopItemData.itemID;

	private void Awake()
	{
	}

	private void OnEnable()
	{
		// Rebuilt on every enable.
		mangetIDs = new List<string>() { "skin_conan", "skin_baba_yaga", "skin_estonia_red", "skin_aby", "skin_doge", "skin_georgia", "skin_latvia", "skin_england", "skin_finland", "skin_mask", "skin_hermit" };
		// Refreshes visuals from the stored flags each time the item is shown.
		UpdateVisual();
	}
	
	public void SetSprite(Sprite sprite)
	{
		// Writes into the shared ScriptableObject data, so every item using the same asset sees
		// the new sprite.
		shopItemData.itemSprite = sprite;
	}
	
	public void SetOwnedState(bool isOwned)
	{
		// Does not refresh the lock panel; call SetLocked or UpdateVisual afterwards for it to
		// take effect.
		IsOwned = isOwned;
	}

	public void SetLocked(bool isLocked)
	{
		IsLocked = isLocked;
		// Owned items never show the lock panel, even when locked.
		LockedPanel.SetActive(isLocked && !IsOwned);
	}

	public void SetSelectedState(bool isSelected)
	{
		// Only stores the flag; the selected image changes on UpdateVisual.
		IsSelected = isSelected;
	}
	
	public void SetHighlightedState(bool isHighlighted)
	{
		IsHighlighted = isHighlighted;
	}

	public void UpdateVisual()
	{
		SelectedImage.enabled = IsSelected;
		HighlightedImage.enabled = IsHighlighted;
		LockedPanel.SetActive(IsLocked && !IsOwned);
	}

	public abstract void InitializeData(InventorySystem inventorySystem);

	public void Select()
	{
		IsSelected = true;
		SelectedImage.enabled = true;


		// PosterText is optional; the text refresh is skipped when no instance exists.
		if (PosterText.Instance)
		{
			PosterText.Instance.UpdateText();
		}
	}

	public void Deselect()
	{
		IsSelected = false;
		SelectedImage.enabled = false;
	}

	/// <summary>
	/// Changes the image only; IsHighlighted stays as it was.
	/// </summary>
	public void ShowHighlight()
	{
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

	public abstract void OnClick();

	public ShopItemType GetItemType()
	{
		return shopItemData.itemType;
	}
}
