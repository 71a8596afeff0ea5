/*
 * Fills in and reveals what an opened chest gives. It takes a prize container from the chest room
 * data. An item prize is announced as bought and opens the skin shop on it; a coin prize is added
 * to the coin currency. SetContent may run while the object is still inactive, and ExposeContent
 * then shows it.
 */
using LanroTra.Systems.ChestSystem;
using LanroTra.Chest.Events;
using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Windows;
using LanroTra.UI.Shop;
using LanroTra.UI.Shop.Events;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.ChestRoom.Chests.Controllers
{
	public class ChestOpenedStateController : MonoBehaviour
	{
		[SerializeField] private Image itemImage;

		[SerializeField] private TMP_Text itemValueText;

		private RectTransform rectTransform;

		private CurrencySystem _currencySystem;

		private CurrencySystem currencySystem
		{
			get { return _currencySystem ??= CurrencySystem.Instance; }
		}

		private ChestRoomSystem _chestRoomSystem;

		private ChestRoomSystem chestRoomSystem
		{
			get { return _chestRoomSystem ??= ChestRoomSystem.Instance; }
		}

		private void Awake()
		{
			rectTransform = GetComponent<RectTransform>();
		}

		public void SetContent()
		{
			ChestContentContainer content = chestRoomSystem.ChestRoomDataHolder.GetContentContainer();
			// An item prize uses its BestPrize; any other container is treated as coins, with
			// CurrencyAmount as the amount.
			if (content.IsItemContainer)
			{
				itemImage.sprite = content.BestPrize.ShopVisual;
				itemValueText.text = content.BestPrize.ItemID;
				EventManager.Send(ShopItemBoughtEvent.Create(content.BestPrize));
				ShowInShop(content.BestPrize);
			}
			else
			{
				// For example, an amount of 50 shows as "50 coins" and adds 50 to the "coin"
				// currency.
				itemValueText.text = content.CurrencyAmount + " coins";
				currencySystem.GetCurrency("coin").AddCurrency(content.CurrencyAmount);
			}
		}

		/// <summary>
		/// A skin won opens the skin shop on its category and tab, where it shows selected.
		/// </summary>
		private static void ShowInShop(Shop.Data.ShopItemDataSO item)
		{
			SkinShopWindow shop = WindowSystem.Instance.Get<SkinShopWindow>();
			shop.OpenWindow();
			shop.RedirectToItem(item.ItemID);
			EventManager.Send(ChestItemShopTabEvent.Create(item));
		}

		public void ExposeContent()
		{
			gameObject.SetActive(true);
			// The scale is reset to one so the content appears at full size.
			rectTransform.localScale = Vector3.one;
		}
	}
}
