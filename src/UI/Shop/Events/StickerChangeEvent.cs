/*
 * Defines a sticker change event, named "sticker_change", that carries no data.
 */
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.UI.Shop.Events
{
	public class StickerChangeEvent : CustomEvent
	{
		public static StickerChangeEvent Create()
		{
			return new StickerChangeEvent();
		}

		public StickerChangeEvent() : base("sticker_change")
		{
		
		}
	}
}
