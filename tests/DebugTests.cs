/*
 * Checks the hidden debug switch on the menu, whose panel is the second child of the menu root,
 * and the delay of SelfDestruct.
 */
using UnityEngine;
using Xunit;

public class DebugTests : SceneTest
{
    private static GameObject Panel()
    {
        var panel = Program.BuildMenu().transform.GetChild(1).gameObject;
        Frames(1);
        return panel;
    }

    [Fact]
    public void FiveTapsTurnDebugModeOnAndShowTheDebugObject()
    {
        var panel = Panel();
        var enabler = Object.FindObjectOfType<DebugEnabler>();
        Assert.False(panel.activeSelf);
        // Four taps are not enough; the fifth shows the panel, and DebugMode reads true only after
        // Initialize.
        for (int i = 0; i < 4; i++)
            enabler.Tap();
        Assert.False(DebugEnabler.DebugMode);
        enabler.Tap();
        Assert.True(panel.activeSelf);
        DebugEnabler.Initialize();
        Assert.True(DebugEnabler.DebugMode);
    }

    [Fact]
    public void DebugBuildStartsInDebugMode()
    {
        // A debug build is expected to show the panel after the first frame, with no taps.
        Debug.isDebugBuild = true;
        Assert.True(Panel().activeSelf);
    }

    [Fact]
    public void SelfDestructWaitsForItsDelay()
    {
        var obj = Make("Soul");
        Engine.SetField(obj.AddComponent<SelfDestruct>(), "delay", 0.5f);
        obj.SetActive(true);
        // A delay of 0.5 seconds is 25 frames: the object is alive after 24 and destroyed by 26,
        // which the implicit bool shows.
        Frames(24);
        Assert.True(obj);
        Frames(2);
        Assert.False(obj);
    }
}
