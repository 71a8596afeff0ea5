/*
 * Defines an event, named "shop_tab_changed", that carries the shop tab that was selected.
 */
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.UI.Shop.Events
{
	public class ShopTabChangedEvent : CustomEvent
	{
		public static ShopTabChangedEvent Create(ShopTabs shopTab)
		{
			var shopTabChangedEvent = new ShopTabChangedEvent();
			shopTabChangedEvent.ShopTab = shopTab;
			return shopTabChangedEvent;
		}

		/// <summary>
		/// Building the event with this constructor leaves ShopTab at its enum default.
		/// </summary>
		public ShopTabChangedEvent() : base("shop_tab_changed")
		{
		
		}

		public ShopTabs ShopTab { get; private set; }
	}
}
