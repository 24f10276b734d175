/*
 * Scores a delivered pallet by starting from 100, subtracting twice its damage and half its time
 * since first forked, each rounded, and clamping the result to 0..100.
 */
using UnityEngine;

public class ScoreCalculator
{
	public ScoreCalculator(Pallet pallet)
	{
		Pallet = pallet;
	}

	public const int MaxPalletScore = 100;

	public Pallet Pallet {get;set;}
	public int DamageReduction
	{
		get
		{
			return Mathf.RoundToInt(Pallet.Damage * 2f);
		}
	}

	public int TimeReduction
	{
		get
		{
			return Mathf.RoundToInt(Pallet.TimeSinceFirstForked * .5f);
		}
	}

	public int TotalScore
	{
		get
		{
			// For example, damage 10.2 and time 30 give 100 - 20 - 15 = 65.
			int i = MaxPalletScore - DamageReduction - TimeReduction;
			i = Mathf.Clamp(i, 0, MaxPalletScore);

			return i;
		}
	}
}
