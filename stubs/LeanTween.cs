// Small working replacement for the LeanTween library: the alpha tween that
// CharacterDamageAnimations uses, run as a coroutine of a LeanTween component on the tweened object.
using System;
using System.Collections;
using UnityEngine;

public class LTDescr
{
    internal int legs = 1;

    // There and back the given number of times, ending at the alpha it started from.
    public LTDescr setLoopPingPong(int loops)
    {
        this.legs = 2 * loops;
        return this;
    }
}

public class LeanTween : MonoBehaviour
{
    public static void cancel(GameObject gameObject) => gameObject.GetComponent<LeanTween>()?.StopAllCoroutines();

    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        LTDescr tween = new LTDescr();
        LeanTween runner = gameObject.GetComponent<LeanTween>() ?? gameObject.AddComponent<LeanTween>();
        runner.StartCoroutine(LeanTween.Fade(gameObject.GetComponent<SpriteRenderer>(), tween, to, time));
        return tween;
    }

    private static IEnumerator Fade(SpriteRenderer renderer, LTDescr tween, float to, float time)
    {
        float from = renderer.color.a;
        for (float elapsed = 0; elapsed < time * tween.legs;)
        {
            yield return null;
            elapsed += Time.deltaTime;
            float progress = Math.Min(elapsed / time, tween.legs);
            int leg = (int)progress;
            Color color = renderer.color;
            color.a = from + (to - from) * (leg % 2 == 0 ? progress - leg : 1 - progress + leg);
            renderer.color = color;
        }
    }
}
