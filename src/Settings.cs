using UnityEngine;

/// <summary>
/// Saved settings.
/// </summary>
public static class Settings
{
    /// <summary>
    /// An on/off setting saved as 1 or 0; on when never saved.
    /// </summary>
    public static bool GetBoolSettings(string name)
    {
        return PlayerPrefs.GetInt(name, 1) == 1;
    }

    /// <summary>
    /// The mixer level in dB for a volume of 0 to 100; 0 gives the mixer's floor of -80 dB.
    /// </summary>
    public static float GetVolume(float percent)
    {
        if (percent <= 0)
            return -80;

        return 20 * Mathf.Log10(percent / 100);
    }
}
