/// <summary>
/// Names a screen; AppStart is the only one.
/// </summary>
public enum ScreenId
{
	AppStart
}
