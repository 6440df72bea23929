/// <summary>
/// Window names, each matching the UITween panel that GameWindowInterface shows.
/// </summary>
public enum GameWindow
{
	Shop,
	LevelSelect
}
