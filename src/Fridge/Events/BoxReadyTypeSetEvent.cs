using LanroTra.Systems.EventSystem;

namespace LanroTra.Fridge.Events
{
	/// <summary>
	/// Carries the type of box that is ready in the fridge; -1 once the door has closed on none.
	/// </summary>
	public class BoxReadyTypeSetEvent : CustomEvent
	{
		public int BoxType { get; private set; }

		public static BoxReadyTypeSetEvent Create(int boxType)
		{
			BoxReadyTypeSetEvent boxReadyTypeSetEvent = Create<BoxReadyTypeSetEvent>();
			boxReadyTypeSetEvent.BoxType = boxType;
			return boxReadyTypeSetEvent;
		}
	}
}
