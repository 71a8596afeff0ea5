/*
 * Shows shop categories as full-width pages that slide horizontally, with one dot per page marking
 * the current one. currentIndex is the shared state. Swipes from DragableContent, SelectShopMenu
 * and chest events change it, and UpdateDots restyles the dots. GoToClosestPosition turns it into
 * targetPosition, which Update eases itemRect toward each frame. GoToShopItem separately tweens
 * the scroll content to a given item inside its category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using LanroTra.Chest.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Inventory;
using LanroTra.UI.Shop.Data;
using LanroTra.UI.Shop.Events;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.Shop
{
	public class MorePageShopMenu : SkinShopMenu
	{
		public void OnEnable()
		{
			// The page width has to be read before GoToClosestPosition uses it below.
			this.AssignRemoteConfig();
			EventManager.RegisterHandler<ChestItemShopTabEvent>(this.OnChestItem);
			// Each enable starts on the first page whatever was shown before.
			this.currentIndex = 0;
			this.UpdateDots(this.currentIndex);
			this.GoToClosestPosition();
		}

		private void OnDisable()
		{
			EventManager.UnregisterHandler<ChestItemShopTabEvent>(this.OnChestItem);
		}


		/// <summary>
		/// Opens the category page for the tab the inventory reports for the chest item, then
		/// scrolls to the item. Tabs other than Skin, Hat and Skate change no page. Any exception
		/// is logged, not thrown.
		/// </summary>
		private void OnChestItem(ChestItemShopTabEvent obj)
		{
			try
			{
				ShopTabs shopTabRarity = InventorySystem.Instance.GetItem(obj.ShopItemDataSo.ItemID).shopTab;
				switch (shopTabRarity.ToString())
				{
				case "Skin":
				{
					int index = base.GetIndex(this.CategoryPairs, "Skins");
					this.SelectShopMenu(index);
					break;
				}
				case "Hat":
				{
					int index2 = base.GetIndex(this.CategoryPairs, "Hats");
					this.SelectShopMenu(index2);
					break;
				}
				case "Skate":
				{
					int index3 = base.GetIndex(this.CategoryPairs, "Skates");
					this.SelectShopMenu(index3);
					break;
				}
				}
				this.GoToShopItem(obj.ShopItemDataSo.ItemID);
			}
			catch (Exception ex)
			{
				Debug.LogError(ex);
			}
		}

		private void AssignRemoteConfig()
		{
			// The canvas width is the page width: 1079.6 rounds to 1080, so page 2 sits at -2160.
			this.defaultCanvasRectWidth = this.canvasRect.rect.width;
			this.itemWidth = Mathf.RoundToInt(this.defaultCanvasRectWidth);
		}

		public void SelectShopMenu(int index)
		{
			if (index < 0 || index >= this.CategoryPairs.Count)
			{
				return;
			}
			this.currentIndex = index;
			this.UpdateDots(this.currentIndex);
			this.GoToClosestPosition();
		}

		private void Update()
		{
			if (!this.isDragging)
			{
				// Each frame covers 7.5 × deltaTime of the remaining distance, so pages ease in
				// rather than jump.
				this.itemRect.anchoredPosition = Vector2.Lerp(this.itemRect.anchoredPosition, this.targetPosition, Time.deltaTime * 7.5f);
			}
		}

		private void UpdateDots(int index)
		{
			// The chosen dot is selected and grown to 1.32 over 0.25 s. Every other dot is
			// deselected and shrunk to 1. index must be valid for CategoryPairs.
			this.CategoryPairs[index].Dot.Select();
			Transform component = this.CategoryPairs[index].Dot.GetComponent<Transform>();
			component.DOScale(new Vector3(1.32f, 1.32f, 1.32f), 0.25f).SetEase(Ease.Linear);
			for (int i = 0; i < this.CategoryPairs.Count; i++)
			{
				if (i != index)
				{
					this.CategoryPairs[i].Dot.Deselect();
					Transform component2 = this.CategoryPairs[i].Dot.GetComponent<Transform>();
					component2.DOScale(new Vector3(1f, 1f, 1f), 0.25f).SetEase(Ease.Linear);
				}
			}
		}

		public void GoNext()
		{
			// Stepping below zero wraps to the last page, so with 3 dots 0 becomes 2. UpdateDots
			// indexes CategoryPairs with this value, so that list is expected to match scrollDots
			// in count.
			this.currentIndex--;
			if (this.currentIndex <= this.scrollDots.Count - 1)
			{
				if (this.currentIndex < 0)
				{
					this.currentIndex = this.scrollDots.Count - 1;
				}
				this.UpdateDots(this.currentIndex);
			}
			this.GoToClosestPosition();
		}

		public void GoPrevious()
		{
			// Stepping past the last page wraps to 0, so with 3 dots 2 becomes 0.
			this.currentIndex++;
			if (this.currentIndex >= 0)
			{
				if (this.currentIndex == this.scrollDots.Count)
				{
					this.currentIndex = 0;
				}
				this.UpdateDots(this.currentIndex);
			}
			this.GoToClosestPosition();
		}

		public void GoToClosestPosition()
		{
			// The current page sits in view: page i is i page widths to the left.
			this.isDragging = false;
			this.targetPosition = new Vector2(-this.currentIndex * this.itemWidth, 0f);
		}

		public override void InitializeShopItems(InventorySystem inventorySystem)
		{
			base.InitializeShopItems(inventorySystem);
		}

		public override void GoToShopItem(string itemID)
		{
			ShopItemTabPair item = this.GetItem(itemID);
			if (item == null)
			{
				return;
			}
			// Only the first category whose container holds the item is used; if none does,
			// nothing moves.
			CategoryIndexPair categoryIndexPair = this.CategoryPairs.FirstOrDefault((MorePageShopMenu.CategoryIndexPair pair) => pair.Container.Items.Contains(item.Item));
			if (categoryIndexPair == null)
			{
				return;
			}
			this._interacting = true;
			this.scrollRect.StopMovement();
			// This is the viewport width in content scale, rounded up. The integer halving below
			// drops any half, so 1081 gives 540.
			float num = this.viewPort.rect.width * this.scrollRect.content.localScale.x;
			int num2 = Mathf.CeilToInt(num);
			RectTransform component = item.Item.GetComponent<RectTransform>();
			// For 5 items, spacing 20, item x 600 and viewport 1000 this gives 80 + 600 - 500 =
			// 180. With a 1080 canvas, x = -(180 - 540) = 360.
			float num3 = (float)(categoryIndexPair.Container.Items.Count - 1) * this.layoutGroup.spacing + component.anchoredPosition.x - (float)(num2 / 2);
			float x = (num3 - this.defaultCanvasRectWidth / 2f) * -1f;
			this.scrollRectContent.DOLocalMove(new Vector3(x, 0f, 0f), 1f, false).OnComplete(delegate()
			{
				this._interacting = false;
			});
		}

		public override ShopItemTabPair GetItem(string itemID)
		{
			return this.FindItem(itemID);
		}

		/// <summary>
		/// Every container is scanned with no early exit, so a duplicated ID resolves to its last
		/// match. The result is null when nothing matches. The tab comes from the container, not
		/// the item.
		/// </summary>
		private ShopItemTabPair FindItem(string itemID)
		{
			ShopItemTabPair result = null;
			for (int i = 0; i < this.shopContainers.Count; i++)
			{
				foreach (ShopItem shopItem in this.shopContainers[i].Items)
				{
					if (shopItem.ShopItemData.ItemID.Equals(itemID))
					{
						result = new ShopItemTabPair { Item = shopItem, Tab = this.shopContainers[i].ShopTab };
					}
				}
			}
			return result;
		}

		[SerializeField]
		private RectTransform canvasRect;

		private float defaultCanvasRectWidth;

		private int itemWidth;

		[SerializeField]
		private List<ShopItemContainer> shopContainers;

		[SerializeField]
		private RectTransform viewPort;

		[SerializeField]
		private RectTransform scrollRectContent;

		[SerializeField]
		private List<ScrollDot> scrollDots;

		[SerializeField]
		private RectTransform itemRect;

		[SerializeField]
		private HorizontalLayoutGroup layoutGroup;

		[SerializeField]
		private ScrollRect scrollRect;

		private int currentIndex;

		private bool isDragging;

		private bool _interacting;

		private Vector2 targetPosition;

		/// <summary>
		/// Ties a category name to its item container and its page dot; OnePageShopMenu reads the
		/// same list type.
		/// </summary>
		[Serializable]
		public class CategoryIndexPair
		{
			public string CategoryName;

			public ShopItemContainer Container;

			public ScrollDot Dot;
		}
	}
}
