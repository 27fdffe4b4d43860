/*
 * Keeps a global debug flag that starts from whether this is a debug build and can be switched on
 * by tapping a set number of times. Listeners on the static event hear every change.
 */
using UnityEngine;
using UnityEngine.Events;

public class DebugEnabler : MonoBehaviour
{
	public static bool DebugMode = false;
    public static UnityEvent<bool> OnDebugChange = new BoolEvent();

    /// <summary>
    /// Ensures the build-based default is applied once, so new instances' Awake cannot reset a mode
    /// enabled by taps.
    /// </summary>
    private static bool initialized;

    public int TapToActivate = 5; 

    private void Awake()
    {
        DebugEnabler.Initialize();
    }

    public void Tap()
	{
        if (DebugMode)
            return;

        this.TapToActivate -= 1;
        // With the default of 5, the fifth tap enables debug mode; further taps are ignored once
        // it is on.
        if (TapToActivate == 0)
		{
            this.Enable();
		}
	}

    public void Enable()
    {
        DebugEnabler.DebugMode = true;
		DebugEnabler.OnDebugChange.Invoke(true);
    }

    public static void Initialize()
    {
        if (DebugEnabler.initialized) return;

        DebugEnabler.initialized = true;

        DebugEnabler.DebugMode = UnityEngine.Debug.isDebugBuild;
    }
}
