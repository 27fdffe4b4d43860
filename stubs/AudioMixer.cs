// Stand-in for the Unity engine: the audio mixer, which keeps the levels set on it.
using System.Collections.Generic;

namespace UnityEngine.Audio;

public class AudioMixer : Object
{
    private readonly Dictionary<string, float> values = new Dictionary<string, float>();

    public bool SetFloat(string name, float value)
    {
        this.values[name] = value;
        return true;
    }

    public bool GetFloat(string name, out float value) => this.values.TryGetValue(name, out value);
}
