/// <summary>
/// Names one of eight products, with NoAds first and the two decal sets last.
/// </summary>
public enum ProductId
{
	NoAds,
	Sombrero,
	FruitHat,
	McHelmet,
	SportSpoiler,
	MassiveSpoiler,
	FlamesDecals,
	RainbowDecals
}
