using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

[Serializable]
public class Song
{
    public string Name;
    public AudioClip Clip;
}

public class AudioController : Singleton<AudioController>
{
    public AudioMixer GameAudioMixer;
    public AudioSource Source;
    public List<Song> Songs;
    public string MenuSong;

    private void Start()
    {
        // Only the first instance sets itself up and persists across scene loads. Later copies
        // call FindAndDestroyOtherInstances.
        if (Singleton<AudioController>.Instance != null && Singleton<AudioController>.Instance != this)
        {
            Singleton<AudioController>.FindAndDestroyOtherInstances();
        }
        else
        {
            this.Source = GetComponent<AudioSource>();
            DontDestroyOnLoad(gameObject);

            // Saved mute settings are applied before the menu song starts.
            AudioController.ChangeSoundMute(Settings.GetBoolSettings("Sound"));
            AudioController.ChangeMusicMute(Settings.GetBoolSettings("Music"));

            AudioController.PlayMenuMusic();
        }
    }

    public static void PlayMenuMusic()
    {
        // The current clip is checked so that returning to the menu does not restart a song
        // already playing.
        if (AudioController.Instance.Source.clip != GetSong(AudioController.Instance.MenuSong))
            AudioController.PlaySong(AudioController.Instance.MenuSong);
    }

    /// <summary>
    /// Changes the mute state of the named mixer group ("Sound" or "Music") to the specified state
    /// </summary>
    /// <param name="groupName">Name of the mixer group</param>
    /// <param name="enabled">Should the mixer group be muted?</param>
    public static void ChangeGroupMute(string groupName, bool enabled)
    {
        // Any other group name is ignored.
        if (groupName == "Sound")
        {
            AudioController.ChangeSoundMute(enabled);
        }
        else if (groupName == "Music")
        {
            AudioController.ChangeMusicMute(enabled);
        }
    }

    /// <summary>
    /// Changes the mute state of the "Sound" mixer group to the specified state
    /// </summary>
    /// <param name="enabled">Should the sound mixer group be muted?</param>
    public static void ChangeSoundMute(bool enabled)
    {   
        // The value true maps to volume 100 and false to 0, both converted through
        // Settings.GetVolume.
        AudioController.Instance.GameAudioMixer.SetFloat("SoundVolume", Settings.GetVolume(enabled ? 100 : 0));
    }

    /// <summary>
    /// Changes the mute state of the "Music" mixer group to the specified state
    /// </summary>
    /// <param name="enabled">Should the music mixer group be muted?</param>
    public static void ChangeMusicMute(bool enabled)
    {
        AudioController.Instance.GameAudioMixer.SetFloat("MusicVolume", Settings.GetVolume(enabled ? 100 : 0));

        // Turning music on rewinds the current track to its start.
        if (enabled)
            AudioController.Instance.Source.time = 0;
    }

    public static string GetSongName(AudioClip clip)
    {
        // First throws when nothing matches. With duplicates, the first entry wins.
        return AudioController.Instance.Songs.First(s => s.Clip == clip).Name;
    }

    public static AudioClip GetSong(string name)
    {
        return AudioController.Instance.Songs.First(s => s.Name == name).Clip;
    }

    /// <summary>
    /// Plays the song from the specified track name
    /// </summary>
    /// <param name="songName">Name of the song to play</param>
    public static void PlaySong(string songName)
    {
        AudioController.Instance.Source.clip = GetSong(songName);
        AudioController.Instance.Source.Play();
    }

    /// <summary>
    /// Plays a sound fx once
    /// </summary>
    /// <param name="clip">Clip to play</param>
    public static void PlayAudioClip(AudioClip clip)
    {
        AudioController.Instance.Source.PlayOneShot(clip);
    }
}
