/*
 * Event carrying one TransformData value. Create gets an instance from the inherited generic
 * factory and assigns the value, and the private setter keeps it fixed outside this class.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.Utility.HelperClasses;

namespace LanroTra.Fridge.Events
{
	public class RewardedBoxParticleRequestedEvent : CustomEvent
	{
		public TransformData TransformData { get; private set; }
		
		public static RewardedBoxParticleRequestedEvent Create(TransformData transformData)
		{
			RewardedBoxParticleRequestedEvent particleRequestedEvent = Create<RewardedBoxParticleRequestedEvent>();
			particleRequestedEvent.TransformData = transformData;
			return particleRequestedEvent;
		}
	}
}
