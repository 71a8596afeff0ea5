using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Fridge.Events
{
	/// <summary>
	/// Carries the first box object; the instance is taken from the event pool.
	/// </summary>
	public class FirstBoxEvent : CustomEvent
	{
		public GameObject BaseBox { get; private set; }
		
		public static FirstBoxEvent Create(GameObject baseBox)
		{
			return EventPoolManager.TryCreate<FirstBoxEvent>().With(baseBox);
		}
	}
}
