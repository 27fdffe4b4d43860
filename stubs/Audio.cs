// Stand-in for the Unity engine: audio. The console is the loudspeaker: each clip played is written
// to it.
using System;

namespace UnityEngine;

public class AudioClip : Object
{
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float time;

    public bool isPlaying { get; private set; }

    public void Play()
    {
        this.isPlaying = true;
        Console.WriteLine("Playing " + this.clip.name);
    }

    public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound " + clip.name);
}
