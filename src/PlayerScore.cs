/*
 * Keeps one static TimerPaused flag, false until code sets it.
 */
using UnityEngine;

public class PlayerScore : MonoBehaviour
{
    public static bool TimerPaused;
}
