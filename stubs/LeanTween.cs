// Small working replacement for the LeanTween library: the alpha tween that
// CharacterDamageAnimations uses, advanced each frame by a hidden runner object.
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal SpriteRenderer renderer;
    internal float from;
    internal float to;
    internal float duration;
    internal float elapsed;
    internal int legs = 1;

    /// <summary>
    /// Goes there and back the given number of times, ending at the alpha it started from.
    /// </summary>
    public LTDescr setLoopPingPong(int loops)
    {
        this.legs = 2 * loops;
        return this;
    }

    /// <summary>
    /// Advances the tween by one frame; false once it has ended.
    /// </summary>
    internal bool Step()
    {
        if (!this.renderer)
            return false;
        this.elapsed += Time.deltaTime;
        float progress = System.Math.Min(this.elapsed / this.duration, this.legs);
        int leg = (int)progress;
        float part = leg % 2 == 0 ? progress - leg : 1 - (progress - leg);
        Color color = this.renderer.color;
        color.a = this.from + (this.to - this.from) * part;
        this.renderer.color = color;
        return progress < this.legs;
    }
}

public class LeanTween : MonoBehaviour
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static LeanTween runner;

    public static void cancel(GameObject gameObject)
    {
        LeanTween.tweens.RemoveAll(t => t.target == gameObject);
    }

    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        if (!LeanTween.runner)
            LeanTween.runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
        SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
        LTDescr tween = new LTDescr { target = gameObject, renderer = renderer, from = renderer.color.a, to = to, duration = time };
        LeanTween.tweens.Add(tween);
        return tween;
    }

    private void Update()
    {
        LeanTween.tweens.RemoveAll(t => !t.Step());
    }
}
