/// <summary>
/// Game flow states; each later member counts upward from NONE.
/// </summary>
public enum GAME_STATES
{
    /// <summary>
    /// Zero, so an unassigned field of this type reads as NONE.
    /// </summary>
    NONE = 0,
    MENU,
    INGAME,
    LEVEL_WON,
    LEVEL_LOST,
    GAME_COMPLETE,
    PAUSE,
    RESUME
}
