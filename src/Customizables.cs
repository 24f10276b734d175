/// <summary>
/// Customizable parts; Invalid comes first and gets no prefab in the scene's CustomizeMap.
/// </summary>
public enum Customizables
{
	Invalid,
	HardHat,
	Sombrero,
	FruitHat,
	McHelmet,
	NoSpoiler,
	SportSpoiler,
	MassiveSpoiler,
	StandardForks,
	NoDecals,
	FlamesDecals,
	RainbowDecals
}
