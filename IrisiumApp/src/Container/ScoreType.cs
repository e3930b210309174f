/*
 * Score kinds: None plus six named tiers, Score_10 through Score_1000, passed to AddScore.
 */
namespace IrisiumApp.Container
{
	public enum ScoreType
	{
		None,
		Score_10,
		Score_50,
		Score_100,
		Score_250,
		Score_500,
		Score_1000
	}
}
