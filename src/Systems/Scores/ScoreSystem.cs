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

		/// <summary>
		/// The score grows by the amount; the final and best scores are saved.
		/// </summary>
		public void Add(int amount)
		{
			previousScore = currentScore;
			currentScore += amount;
			savedScores ??= new SavedScores();
			savedScores.Add(currentScore);
			if (currentScore > savedScores.BestScore)
				savedScores.BestScore = currentScore;
			SaveSystem.Instance.Save(this);
		}

		/// <summary>
		/// A retried level gives back the score its last start added, so playing it again counts once.
		/// </summary>
		public void RecoverObstacleCount()
		{
			currentScore = previousScore;
			savedScores?.Add(currentScore);
		}
	}
}
