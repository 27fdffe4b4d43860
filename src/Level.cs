using System;

[Serializable]
public class Level
{
    /// <summary>
    /// Also the PlayerPrefs key of the level's medal, 1 once completed.
    /// </summary>
    public string LevelName;
}
