// Stand-in for the Unity engine: audio. The console is the loudspeaker: each clip played is written
// to it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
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

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("Sound " + clip.name);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            this.values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return this.values.TryGetValue(name, out value);
        }
    }
}
