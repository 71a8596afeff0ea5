/*
 * Event with no data of its own, obtained through the inherited generic Create.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Fridge.Events
{
	public class BoxDespawnEvent : CustomEvent
	{
		public static BoxDespawnEvent Create()
		{
			return Create<BoxDespawnEvent>();
		}
	}
}
