/*
 * Names the three results a rewarded ad can report. Without explicit values, Failed is 0, Skipped
 * is 1 and Finished is 2.
 */
namespace RennoNia.Advertisements
{
	public enum RLRewardedAdResult
	{
		Failed,
		Skipped,
		Finished
	}
}
