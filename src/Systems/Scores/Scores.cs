/*
 * Value type bundling current, previous, final and best scores. The constructor sets them and the
 * properties only read them, and a default Scores has all four at zero.
 */
namespace LanroTra.Systems.Scores
{
	public struct Scores
	{
		public double CurrentScore
		{
			get
			{
				return this.currentScore;
			}
		}

		public double PreviousScore
		{
			get
			{
				return this.previousScore;
			}
		}

		public double FinalScore
		{
			get
			{
				return this.finalScore;
			}
		}

		public double BestScore
		{
			get
			{
				return this.bestScore;
			}
		}

		/// <summary>
		/// The order is current, previous, final, best, and swapping two of these doubles still
		/// compiles.
		/// </summary>
		public Scores(double currentScore, double previousScore, double finalScore, double bestScore)
		{
			this.currentScore = currentScore;
			this.previousScore = previousScore;
			this.finalScore = finalScore;
			this.bestScore = bestScore;
		}

		private double currentScore;

		private double previousScore;

		private double finalScore;

		private double bestScore;
	}
}
