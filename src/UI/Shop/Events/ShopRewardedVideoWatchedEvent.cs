/*
 * Defines a shop event, named "shop_rewarded_video_watched", that carries an item ID and a
 * rewarded-video type.
 */
using System.Runtime.CompilerServices;
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.UI.Shop.Events
{
	public class ShopRewardedVideoWatchedEvent : CustomEvent
	{
		public static ShopRewardedVideoWatchedEvent Create(string itemId, ShopRewardedVideoType shopRewardedVideoType)
		{
			var shopRewardedVideoWatchedEvent = new ShopRewardedVideoWatchedEvent();
			shopRewardedVideoWatchedEvent.ItemID = itemId;
			// Both properties have private setters, so Create is the only place shown that fills
			// them in.
			shopRewardedVideoWatchedEvent.ShopRewardedVideoType = shopRewardedVideoType;
			return shopRewardedVideoWatchedEvent;
		}

		/// <summary>
		/// Building the event with this constructor leaves ItemID null and the type at its enum
		/// default.
		/// </summary>
		public ShopRewardedVideoWatchedEvent() : base("shop_rewarded_video_watched")
		{
		
		}

		public string ItemID { get; private set; }
		public ShopRewardedVideoType ShopRewardedVideoType { get; private set; }
	}
}
