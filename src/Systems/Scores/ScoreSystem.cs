using LanroTra.Level.Events;
using LanroTra.Systems;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Save;
using LanroTra.Systems.Scores.Events;
using UnityEngine;

namespace LanroTra.Systems.Scores
{
	[DisallowMultipleComponent]
	public class ScoreSystem : BaseSystem<ScoreSystem>
	{
		private double currentScore;

		private double previousScore;

		/// <summary>
		/// Only this field carries SavedAs; the current and previous scores have no such marking.
		/// </summary>
		[SavedAs]
		private SavedScores savedScores;

		public double CurrentScore
		{
			get
			{
				return this.currentScore;
			}
			set
			{
				this.currentScore = value;
			}
		}

		public double PreviousScore
		{
			get
			{
				return this.previousScore;
			}
			// Only this class can set the previous score, while CurrentScore is publicly writable.
			private set
			{
				this.previousScore = value;
			}
		}

		public bool HasNewBestScore
		{
			get
			{
				return false;
			}
		}

		public void Reset()
		{
		}

		public void Add(int amount)
		{
		}
	}
}
