/// <summary>
/// The player's progress in this session.
/// </summary>
public static class Player
{
    public static int HowManyCheckpointsReached;
    public static bool HasDiedOnce;
}
