/// <summary>
/// Picks a time trial path: None means a normal level, and TimeTrial activates the child whose name
/// matches any other value.
/// </summary>
public enum TimeTrialPathId
{
	None,
	ShortPath,
	SpinningPath,
	LongPath,
	StuntPath
}
