using LanroTra.Systems.EventSystem;

namespace LanroTra.Fridge.Events
{
	/// <summary>
	/// Sent when a box has landed in its fridge slot.
	/// </summary>
	public class BoxSetEvent : CustomEvent
	{
		public static BoxSetEvent Create()
		{
			return Create<BoxSetEvent>();
		}
	}
}
