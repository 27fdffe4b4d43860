/*
 * Caches the first T that FindObjectOfType returns, and searches again whenever the cached one
 * tests false, as a destroyed object does. FindAndDestroyOtherInstances destroys the GameObject of
 * every other T, keeping the cached one.
 */
using UnityEngine;

/// <summary>
/// Gives the first live T in the scene.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (!Singleton<T>.instance)
                Singleton<T>.instance = FindObjectOfType<T>();
            return Singleton<T>.instance;
        }
    }

    public static void FindAndDestroyOtherInstances()
    {
        foreach (T other in FindObjectsOfType<T>())
        {
            if (other != Singleton<T>.Instance)
                Destroy(other.gameObject);
        }
    }
}
