/*
 * Describes one chest's content: an item when a prize is given, coins otherwise.
 */
using System.Numerics;
using LanroTra.UI.Shop.Data;
using UnityEngine;

namespace LanroTra.UI.ChestRoom
{
	public class ChestContentContainer
	{
		public bool IsItemContainer { get; private set; }
		public ShopItemDataSO BestPrize { get; private set; }
		public int CurrencyAmount { get; private set; }

		public ChestContentContainer(ShopItemDataSO bestPrize, int currencyAmount)
		{
			// The item flag comes only from whether a prize was passed in.
			IsItemContainer = bestPrize != null;
			BestPrize = bestPrize;
			CurrencyAmount = currencyAmount;
		}
	}
}
