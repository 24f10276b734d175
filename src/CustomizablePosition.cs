/// <summary>
/// The four forklift slots a CustomizablePart can stand for; Decals slots switch texture only.
/// </summary>
public enum CustomizablePosition
{
	Hat,
	Spoiler,
	Fork,
	Decals
}
