public class RankConfig
{
	public string Name;
	// The total score at which this rank starts.
	public int Score;

	public RankConfig(string name, int score)
	{
		Name = name;
		Score = score;
	}
}
