using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Fridge.Events
{
	/// <summary>
	/// Carries the first box object; made by the one CustomEvent factory.
	/// </summary>
	public class FirstBoxEvent : CustomEvent
	{
		public GameObject BaseBox { get; private set; }
		
		public static FirstBoxEvent Create(GameObject baseBox)
		{
			FirstBoxEvent firstBoxEvent = Create<FirstBoxEvent>();
			firstBoxEvent.BaseBox = baseBox;
			return firstBoxEvent;
		}
	}
}
