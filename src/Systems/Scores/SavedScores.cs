/*
 * Holds a final and a best score; Add and Reset overwrite only the final one.
 */
namespace LanroTra.Systems.Scores
{
	public class SavedScores
	{
		public void Add(double currentScore)
		{
			this.Reset();
			this.FinalScore = currentScore;
		}

		public void Reset()
		{
			this.FinalScore = 0.0;
		}

		public double FinalScore;

		public double BestScore;
	}
}
