/// <summary>
/// Values shared across the game's scripts.
/// </summary>
public static class GlobalVars
{
    // The cap a dash may not double the speed past.
    public static float maxPlayerSpeed = 5;
}
