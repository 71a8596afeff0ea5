using LanroTra.Fridge.Boxes;
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Fridge.Events
{
	/// <summary>
	/// Carries the grid whose filled count changed, and when it changed.
	/// </summary>
	public class FilledGridCountEvent : CustomEvent
	{
		public BaseBoxGrid BaseBoxGrid { get; private set; }
		/// <summary>
		/// When the count changed, in game time.
		/// </summary>
		public float LastTime { get; private set; }
		
		public static FilledGridCountEvent Create(BaseBoxGrid baseBoxGrid)
		{
			FilledGridCountEvent filledGridCountEvent = Create<FilledGridCountEvent>();
			filledGridCountEvent.BaseBoxGrid = baseBoxGrid;
			filledGridCountEvent.LastTime = Time.time;
			return filledGridCountEvent;
		}
	}
}
