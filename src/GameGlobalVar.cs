/// <summary>
/// State shared by the game's scripts: the mute flag, the piece size, the game state, the level
/// being played and the stages.
/// </summary>
public static class GameGlobalVar
{
    public static bool s_GameMute;

    // Pieces are square; three of them fit across the camera's view.
    public static float pieceWidth = 1.5f;
    public static float pieceHeight = 1.5f;

    public static GAME_STATES gameState = GAME_STATES.NONE;
    public static int PlayingLevel;
    public const int MaxLevels = 30;

    // Result screens shown this run, for the ad cadence.
    public static int resultScreenCount;

    // The last level of each stage: 1-4, 5-9, 10-15, 16-21, 22-27, 28-30.
    public static int[] StageMaxLevelIndex = { 4, 9, 15, 21, 27, 30 };

    private static int s_StageNumber;

    /// <summary>
    /// Stores the stage of the level after PlayingLevel, the next one to play; once the last level
    /// is past it is one more than the number of stages.
    /// </summary>
    public static void SetStageNumber()
    {
        s_StageNumber = 1;
        while (s_StageNumber <= StageMaxLevelIndex.Length && PlayingLevel + 1 > StageMaxLevelIndex[s_StageNumber - 1])
        {
            s_StageNumber++;
        }
    }

    public static int GetStageNumber()
    {
        return s_StageNumber;
    }
}
