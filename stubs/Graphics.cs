// Stand-in for the Unity engine: sprites, the animator and particles. Nothing is drawn; every
// enabled renderer counts as in view.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Renderer : Behaviour
    {
        internal bool visible;

        internal void UpdateVisibility()
        {
            bool shown = this.enabled && this.gameObject.activeInHierarchy;
            if (shown == this.visible)
                return;
            this.visible = shown;
            this.gameObject.SendMessage(shown ? "OnBecameVisible" : "OnBecameInvisible", null);
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX;
        public Color color = Color.white;
        public string sortingLayerName = "Default";
    }

    public class Animator : Behaviour
    {
        private readonly System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();

        public void SetTrigger(string name)
        {
            this.parameters[name] = true;
        }

        public void SetBool(string name, bool value)
        {
            this.parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            this.parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return this.parameters.TryGetValue(name, out object value) && (bool)value;
        }

        public float GetFloat(string name)
        {
            return this.parameters.TryGetValue(name, out object value) ? (float)value : 0;
        }
    }

    public class ParticleSystem : Component
    {
        public MainModule main = new MainModule();
        public uint randomSeed;

        public bool isPlaying { get; private set; }

        public int particleCount { get; private set; }

        public void Play()
        {
            this.isPlaying = true;
        }

        public void Emit(int count)
        {
            this.particleCount += count;
        }

        public void Emit(EmitParams emitParams, int count)
        {
            this.particleCount += count;
        }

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
}
