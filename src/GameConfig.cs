/// <summary>
/// The purchase: the free version opens only the first chapter. Nothing in the game sets it.
/// </summary>
public static class GameConfig
{
    public static bool IsFullVersion = false;
}
