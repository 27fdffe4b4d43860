/// <summary>
/// Holds the current level's ID, reached through Singleton's cached Instance.
/// </summary>
public class LevelManager : Singleton<LevelManager>
{
    public int LevelID;
}
