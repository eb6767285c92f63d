/// <summary>
/// The game's orientation: UIX counts Portrait as 0 (3:4) and Landscape as 1 (4:3).
/// </summary>
public enum _oriantation
{
	Portrait,
	Landscape
}
