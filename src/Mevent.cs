/// <summary>
/// A game event; only the fields that its type needs are filled in.
/// </summary>
public class Mevent
{
	public enum MeventType
	{
		NewMission,
		PalletForked,
		PalletDrop,
		MissionCompleted,
		PalletDestroyed,
		ForkliftTipover,
		SecretRoom,
		TimeTrialCompleted,
		NewRank
	}

	public MeventType Type;
	public Pallet Pallet;
	public TimeTrialPathId TimeTrialPath;
	public float TimeTrialResult;
	// Negative means there was no prior record.
	public float TimeTrialPriorRecord = -1f;
	public RankConfig Rank;

	public Mevent(MeventType type)
	{
		Type = type;
	}
}
