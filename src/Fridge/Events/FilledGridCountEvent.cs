using LanroTra.Fridge.Boxes;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Fridge.Events
{
	/// <summary>
	/// Carries the grid whose filled count is reported; the instance comes from the event pool.
	/// </summary>
	public class FilledGridCountEvent : CustomEvent
	{
		public BaseBoxGrid BaseBoxGrid { get; private set; }
		
		public static FilledGridCountEvent Create(BaseBoxGrid baseBoxGrid)
		{
			return EventPoolManager.TryCreate<FilledGridCountEvent>().With(baseBoxGrid);
		}
	}
}
