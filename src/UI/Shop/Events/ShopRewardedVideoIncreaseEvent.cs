/*
 * Defines a shop event, named "shop_rewarded_video_increase", that carries an item ID.
 */
using System.Runtime.CompilerServices;
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.UI.Shop.Events
{
	public class ShopRewardedVideoIncreaseEvent : CustomEvent
	{
		public static ShopRewardedVideoIncreaseEvent Create(string itemId)
		{
			var shopRewardedVideoIncreaseEvent = new ShopRewardedVideoIncreaseEvent();
			// Create is where ItemID gets set, because its setter is private.
			shopRewardedVideoIncreaseEvent.ItemID = itemId;
			return shopRewardedVideoIncreaseEvent;
		}

		/// <summary>
		/// Building the event with this constructor instead of Create leaves ItemID null.
		/// </summary>
		public ShopRewardedVideoIncreaseEvent() : base("shop_rewarded_video_increase")
		{
		
		}

		public string ItemID { get; private set; }
	}
}
