/*
 * Event type that carries no data and has only a static Create method.
 */
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Systems.Scores.Events
{
	public class ScoreResetEvent : CustomEvent
	{
		public static ScoreResetEvent Create()
		{
			return null;
		}
	}
}
