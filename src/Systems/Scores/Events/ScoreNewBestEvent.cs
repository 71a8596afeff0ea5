/*
 * Event type exposing a Scores value that outside code can read but not set.
 */
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Systems.Scores.Events
{
	public class ScoreNewBestEvent : CustomEvent
	{
		public Scores Scores { get; private set; }

		public static ScoreNewBestEvent Create(Scores scores)
		{
			return null;
		}
	}
}
