/*
 * Holds serializable game options; PowerSave lowers the target frame rate from 60 to 30.
 */
using System;

[Serializable]
public class GameSettings
{
	public bool PowerSave;
	public double ForkElevationReversal = -1;

	public int TargetFrameRate
	{
		get { return PowerSave ? 30 : 60; }
	}
}
