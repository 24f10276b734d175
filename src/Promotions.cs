/// <summary>
/// The ranks, from the lowest up, reached by the total delivery score.
/// </summary>
public static class Promotions
{
	private static readonly RankConfig[] ranks =
	{
		new RankConfig("Trainee", 0),
		new RankConfig("Driver", 150),
		new RankConfig("Skilled Driver", 500),
		new RankConfig("Senior Driver", 1500),
		new RankConfig("Warehouse Chief", 4000),
		new RankConfig("Forklift Legend", 10000)
	};

	/// <summary>
	/// The next rank above the saved score, or null and 0 past the top rank.
	/// </summary>
	public static RankConfig GetNextRank(out int nextRankScore)
	{
		int score = Dependencies.Get<Persistent>().SavedData.Score;
		foreach (RankConfig rank in ranks)
		{
			if (rank.Score > score)
			{
				nextRankScore = rank.Score;
				return rank;
			}
		}

		nextRankScore = 0;
		return null;
	}
}
