// Stand-in for the Unity engine: objects, components and the scene hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

    public static T Instantiate<T>(T original) where T : Object => Engine.Copy(original);

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
        Engine.Copy(original, position, rotation);

    public static void Destroy(Object obj) => Engine.Destroy(obj);

    // No scene is ever unloaded here.
    public static void DontDestroyOnLoad(Object target)
    {
    }

    public static T FindObjectOfType<T>() => Object.FindObjectsOfType<T>().FirstOrDefault();

    public static T[] FindObjectsOfType<T>() => Engine.Live<T>().Where(c => (c as Component).gameObject.activeInHierarchy).ToArray();

    internal object Clone() => this.MemberwiseClone();
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject, new()
    {
        T instance = new T();
        Engine.Fill(instance);
        return instance;
    }
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool isActive = true;

    public GameObject(string name)
    {
        this.name = name;
        this.transform = new Transform { gameObject = this };
        this.components.Add(this.transform);
        Engine.objects.Add(this);
    }

    public Transform transform { get; }

    public bool activeSelf => this.isActive;

    public bool activeInHierarchy => this.isActive && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        Engine.Fill(component);
        this.components.Add(component);
        if (this.activeInHierarchy)
            component.Activate(true);
        return component;
    }

    public T GetComponent<T>() => this.components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value)
    {
        bool wasActive = this.activeInHierarchy;
        this.isActive = value;
        if (wasActive != this.activeInHierarchy)
            this.Activate(value);
    }

    private void Activate(bool value)
    {
        foreach (Component component in this.components.ToArray())
            component.Activate(value);
        foreach (Transform child in this.transform.children.ToArray())
        {
            if (child.gameObject.isActive)
                child.gameObject.Activate(value);
        }
    }

    // Calls the named method, private ones too, on every MonoBehaviour of this object.
    public void SendMessage(string methodName, object value)
    {
        foreach (MonoBehaviour behaviour in this.components.OfType<MonoBehaviour>().ToArray())
            Engine.Send(behaviour, methodName, value);
    }
}

public class Component : Object
{
    internal bool awoken;
    internal bool started;

    public GameObject gameObject { get; internal set; }

    public Transform transform => this.gameObject.transform;

    public T GetComponent<T>() => this.gameObject.GetComponent<T>();

    public T GetComponentInParent<T>()
    {
        for (Transform t = this.transform; t != null; t = t.parent)
        {
            if (t.GetComponent<T>() is T found)
                return found;
        }
        return default(T);
    }

    public T GetComponentInChildren<T>() => this.GetComponentsInChildren<T>().FirstOrDefault();

    public T[] GetComponentsInChildren<T>() => Engine.Tree(this.gameObject).SelectMany(g => g.components.OfType<T>()).ToArray();

    // Awake the first time the object is active, then OnEnable or OnDisable while enabled.
    internal void Activate(bool value)
    {
        if (value && !this.awoken)
        {
            this.awoken = true;
            Engine.Send(this, "Awake", null);
        }
        if (!(this is Behaviour behaviour) || behaviour.enabled)
            Engine.Send(this, value ? "OnEnable" : "OnDisable", null);
    }
}

public class Behaviour : Component
{
    private bool isEnabled = true;

    public bool enabled
    {
        get => this.isEnabled;
        set
        {
            if (this.isEnabled == value)
                return;
            this.isEnabled = value;
            if (this.awoken && this.gameObject.activeInHierarchy)
                Engine.Send(this, value ? "OnEnable" : "OnDisable", null);
        }
    }
}

public class MonoBehaviour : Behaviour
{
    internal List<Coroutine> coroutines = new List<Coroutine>();

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine coroutine = new Coroutine { routine = routine };
        this.coroutines.Add(coroutine);
        Engine.Resume(this, coroutine);
        return coroutine;
    }

    public void StopAllCoroutines() => this.coroutines.Clear();
}

public sealed class Coroutine
{
    internal IEnumerator routine;
    internal int frame;
}

public sealed class WaitForSeconds
{
    internal readonly float end;

    public WaitForSeconds(float seconds) => this.end = Time.time + seconds;
}

public class Transform : Component
{
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 localPosition;
    public Quaternion rotation = Quaternion.identity;

    public Transform parent { get; private set; }

    public Vector3 position
    {
        // Here the world position is the parent's world position plus localPosition, so the
        // parent's rotation and scale have no effect. Unity's Transform applies the parent's whole
        // transform, rotation and scale included.
        get => this.parent == null ? this.localPosition : this.parent.position + this.localPosition;
        set => this.localPosition = this.parent == null ? value : value - this.parent.position;
    }

    public int childCount => this.children.Count;

    public Transform GetChild(int index) => this.children[index];

    /// <summary>
    /// worldPositionStays is ignored and localPosition is kept, so the world position moves with
    /// the new parent; Unity, given true, rewrites localPosition to keep the world position.
    /// Example: a child at local (1,0,0) put under a parent at (5,0,0) ends at world (6,0,0) here.
    /// </summary>
    public void SetParent(Transform parent, bool worldPositionStays)
    {
        this.parent?.children.Remove(this);
        this.parent = parent;
        parent?.children.Add(this);
    }

    public void Translate(float x, float y, float z) => this.position += new Vector3(x, y, z);
}
