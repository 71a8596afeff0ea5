/*
 * Event with no data; its Create only returns an instance from the inherited generic Create.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Fridge.Events
{
	public class RewardedBoxAdNotReadyOrNotFullyWatchedEvent : CustomEvent
	{
		public static RewardedBoxAdNotReadyOrNotFullyWatchedEvent Create()
		{
			return Create<RewardedBoxAdNotReadyOrNotFullyWatchedEvent>();
		}
	}
}
