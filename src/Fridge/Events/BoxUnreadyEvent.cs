/*
 * Event with no data; Create returns an instance from the inherited generic factory.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Fridge.Events
{
	public class BoxUnreadyEvent : CustomEvent
	{
		public static BoxUnreadyEvent Create()
		{
			return Create<BoxUnreadyEvent>();
		}
	}
}
