// Stand-in for the Unity engine: sprites, the animator and particles. Nothing is drawn; every
// enabled renderer counts as in view.
using System.Collections.Generic;

namespace UnityEngine;

public class Sprite : Object
{
}

public class Renderer : Behaviour
{
    internal bool visible;

    internal void UpdateVisibility()
    {
        bool shown = this.enabled && this.gameObject.activeInHierarchy;
        if (shown != this.visible)
            this.gameObject.SendMessage((this.visible = shown) ? "OnBecameVisible" : "OnBecameInvisible", null);
    }
}

public class SpriteRenderer : Renderer
{
    public bool flipX;
    public Color color = Color.white;
    public string sortingLayerName = "Default";
}

public class Animator : Behaviour
{
    private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

    /// <summary>
    /// A trigger stays set here, while Unity resets it once a transition consumes it.
    /// </summary>
    public void SetTrigger(string name) => this.parameters[name] = true;

    public void SetBool(string name, bool value) => this.parameters[name] = value;

    public void SetFloat(string name, float value) => this.parameters[name] = value;

    public bool GetBool(string name) => (bool)this.parameters.GetValueOrDefault(name, false);

    public float GetFloat(string name) => (float)this.parameters.GetValueOrDefault(name, 0f);
}

public class ParticleSystem : Component
{
    public MainModule main = new MainModule();
    public uint randomSeed;

    public int particleCount { get; private set; }

    /// <summary>
    /// Play does nothing here, and particleCount only grows with Emit, whereas Unity's counts the
    /// particles still alive.
    /// </summary>
    public void Play()
    {
    }

    public void Emit(int count) => this.particleCount += count;

    public void Emit(EmitParams emitParams, int count) => this.particleCount += count;

    public class MainModule
    {
        public float startSpeedMultiplier = 1;
        public float startLifetimeMultiplier = 1;
        public MinMaxCurve startSize = new MinMaxCurve();
    }

    public class MinMaxCurve
    {
        public float constantMin = 1;
        public float constantMax = 1;
    }

    public struct EmitParams
    {
        public Vector3 position;
        public Vector3 velocity;
        public float startLifetime;
        public uint randomSeed;
        public float startSize;
    }
}
