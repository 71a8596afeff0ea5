/*
 * Event carrying a grid count, the grid it refers to and a rewarded flag. Create gets an instance
 * from the inherited generic factory and fills all three, and the private setters mean only this
 * class assigns them.
 */
using LanroTra.Fridge.Boxes;
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Fridge.Events
{
	public class GridCountEvent : CustomEvent
	{
		public int GridCount { get; private set; }
		public BaseBoxGrid BaseBoxGrid { get; private set; }
		public bool IsRewarded { get; private set; }
		
		public static GridCountEvent Create(int gridCount, BaseBoxGrid baseBoxGrid, bool isRewarded)
		{
			GridCountEvent gridCountEvent = Create<GridCountEvent>();
			gridCountEvent.GridCount = gridCount;
			gridCountEvent.BaseBoxGrid = baseBoxGrid;
			gridCountEvent.IsRewarded = isRewarded;
			return gridCountEvent;
		}
	}
}
