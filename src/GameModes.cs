/// <summary>
/// The game modes that GameManager derives from the menu's selected mode name.
/// </summary>
public enum GameModes
{
	NORMAL,
	ARCADE,
	ZEN,
	BLITZ,
	POCKETGAMER,
}
