/*
 * Event type exposing a Scores value that only the class itself can set.
 */
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Systems.Scores.Events
{
	public class ScoreAddedEvent : CustomEvent
	{
		public Scores Scores { get; private set; }

		public static ScoreAddedEvent Create(Scores scores)
		{
			return null;
		}
	}
}
