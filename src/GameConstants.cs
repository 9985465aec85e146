/// <summary>
/// The game's state that lives across scenes. levelNo is 1-based; the level-selection scene sets it.
/// </summary>
public static class GameConstants
{
    public static int levelNo = 1;
    public static bool timeup;
    public static bool isGameStarted;
    public static bool levelComplete;
    public static bool goingToLevelSelection;

    // On the way to the main menu: every value back to its first one.
    public static void ResetAllStatic()
    {
        levelNo = 1;
        ResetAllStatic2();
    }

    // On restart: the same, but levelNo stays, so the same level loads again.
    public static void ResetAllStatic2()
    {
        timeup = false;
        isGameStarted = false;
        levelComplete = false;
        goingToLevelSelection = false;
    }
}
