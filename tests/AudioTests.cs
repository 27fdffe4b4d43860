/*
 * Checks the audio controller of the built menu: which controller survives as the single instance,
 * and the mixer levels set from saved settings and mute toggles. It also checks song choice by
 * name and clip playback, which it observes only through console output. Levels are read back
 * through the mixer's GetFloat, with -80 for a muted group and 0 otherwise.
 */
using UnityEngine;
using Xunit;

public class AudioTests : SceneTest
{
    private static float Level(string name)
    {
        AudioController.Instance.GameAudioMixer.GetFloat(name, out float value);
        return value;
    }

    private static AudioController Menu()
    {
        // Each call builds a whole new menu and runs one frame so that its controller wakes and
        // starts.
        var audio = Program.BuildMenu().GetComponent<AudioController>();
        Frames(1);
        return audio;
    }

    [Fact]
    public void FirstControllerAppliesSavedSettingsAndPlaysMenuSong()
    {
        // A saved Music value of 0 mutes music; Sound has no saved value and is expected at 0.
        PlayerPrefs.SetInt("Music", 0);
        var first = Menu();
        var second = Menu();
        Assert.Equal(0, Level("SoundVolume"));
        Assert.Equal(-80, Level("MusicVolume"));
        Assert.True(first.Source.isPlaying);
        Assert.Equal("Menu", AudioController.GetSongName(first.Source.clip));
        // The second menu's controller is expected to be gone, tested through the implicit bool,
        // while Instance stays the first one.
        Assert.False(second);
        Assert.Same(first, AudioController.Instance);
    }

    [Fact]
    public void MuteTogglesSetTheGroupLevelAndMusicOnRewinds()
    {
        var audio = Menu();
        // Muting a group leaves the song position alone, and unmuting music restarts it, so 5
        // stays 5 and then becomes 0.
        audio.Source.time = 5;
        AudioController.ChangeGroupMute("Sound", false);
        AudioController.ChangeGroupMute("Music", false);
        Assert.Equal(-80, Level("SoundVolume"));
        Assert.Equal(5, audio.Source.time);
        AudioController.ChangeGroupMute("Music", true);
        Assert.Equal(0, Level("MusicVolume"));
        Assert.Equal(0, audio.Source.time);
    }

    [Fact]
    public void SongsPlayByNameAndClipsPlayOnce()
    {
        var audio = Menu();
        AudioController.PlaySong("Forest");
        Assert.Equal("Forest", AudioController.GetSongName(audio.Source.clip));
        // Playing a clip is observed only as the line written to the console.
        Assert.Equal("Sound hit\n", Output(() => AudioController.PlayAudioClip(new AudioClip { name = "hit" })));
    }

    [Fact]
    public void ClipGroupPlaysEachOfItsClips()
    {
        var obj = Make("Sounds");
        obj.AddComponent<AudioSource>();
        var group = obj.AddComponent<AudioClipGroup>();
        group.clips = new[] { new AudioClip { name = "a" }, new AudioClip { name = "b" } };
        obj.SetActive(true);
        Frames(1);
        string heard = Output(() =>
        {
            // Fifty random picks from two clips make it very unlikely that either one is never
            // heard.
            for (int i = 0; i < 50; i++)
                group.PlayRandom();
        });
        Assert.Contains("Sound a", heard);
        Assert.Contains("Sound b", heard);
    }
}
