/// <summary>
/// Remembers the level of the game played last (each game's Start sets it).
/// </summary>
public static class levelManager
{
	public static int LastLevelLoaded;
}
