// Stand-in for the Unity engine: the host's side, which sends Unity's messages, copies and destroys
// objects and runs the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine;

public static class Engine
{
    private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static int frameCount;

    // Runs one frame: pending Starts, FixedUpdate, the physics step, Update, then coroutines.
    public static void Frame()
    {
        Engine.Broadcast("Start");
        // FixedUpdate and the physics step run exactly once per frame here, while Unity runs them
        // zero or more times per frame by its fixed timestep.
        Engine.Broadcast("FixedUpdate");
        foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>())
            body.Step();
        foreach (Renderer renderer in Engine.Live<Renderer>())
            renderer.UpdateVisibility();
        Engine.Broadcast("Update");
        foreach (MonoBehaviour behaviour in Engine.Live<MonoBehaviour>())
        {
            foreach (Coroutine coroutine in behaviour.coroutines.ToArray())
            {
                WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
                // A WaitForSeconds ends once its end is within half a frame, which can be earlier
                // than Unity, which waits until that time has passed.
                if (!behaviour.destroyed && coroutine.frame < Engine.frameCount && (wait == null || Time.time + Time.deltaTime / 2 >= wait.end))
                    Engine.Resume(behaviour, coroutine);
            }
        }
        Engine.frameCount++;
        Input.keys.Clear();
    }

    // Destroys every object, so that a new scene can be built.
    public static void Clear()
    {
        foreach (GameObject obj in Engine.objects.ToArray())
            Engine.Destroy(obj);
    }

    // Sets a serialized field by name, private ones too, as a scene's data does.
    public static void SetField(object target, string name, object value)
    {
        Engine.Fields(target.GetType()).First(f => f.Name == name).SetValue(target, value);
    }

    internal static void Send(Component component, string message, object value)
    {
        MethodInfo method = Engine.Types(component.GetType()).Select(t => t.GetMethod(message, Engine.Members)).FirstOrDefault(m => m != null);
        method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
    }

    internal static void Resume(MonoBehaviour behaviour, Coroutine coroutine)
    {
        coroutine.frame = Engine.frameCount;
        if (!coroutine.routine.MoveNext())
            behaviour.coroutines.Remove(coroutine);
    }

    private static void Broadcast(string message)
    {
        bool isStart = message == "Start";
        foreach (MonoBehaviour behaviour in Engine.Live<MonoBehaviour>())
        {
            if (behaviour.destroyed || !behaviour.enabled || !behaviour.gameObject.activeInHierarchy || behaviour.started == isStart)
                continue;
            behaviour.started = true;
            Engine.Send(behaviour, message, null);
        }
    }

    internal static T[] Live<T>() => Engine.objects.ToArray().SelectMany(g => g.components.ToArray()).OfType<T>().ToArray();

    internal static IEnumerable<GameObject> Tree(GameObject root) =>
        new[] { root }.Concat(root.transform.children.ToArray().SelectMany(c => Engine.Tree(c.gameObject)));

    private static IEnumerable<Type> Types(Type type)
    {
        for (; type != null; type = type.BaseType)
            yield return type;
    }

    private static IEnumerable<FieldInfo> Fields(Type type) => Engine.Types(type).SelectMany(t => t.GetFields(Engine.Members));

    /// <summary>
    /// Fills each serialized field left null whose type is a [Serializable] class, an array or a
    /// list with an empty one, as Unity's deserializer does.
    /// </summary>
    internal static void Fill(Object target)
    {
        foreach (FieldInfo field in Engine.Fields(target.GetType()))
        {
            Type t = field.FieldType;
            if ((!field.IsPublic && !field.IsDefined(typeof(SerializeField))) || field.GetValue(target) != null || typeof(Object).IsAssignableFrom(t))
                continue;
            if (t.IsArray)
                field.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
            else if (t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
                field.SetValue(target, Activator.CreateInstance(t));
        }
    }

    /// <summary>
    /// Copies an object with its children and components, and activates the copy. References
    /// inside the copy point at the copies; events start with no listeners.
    /// </summary>
    internal static T Copy<T>(T original, Vector3? position = null, Quaternion? rotation = null) where T : Object
    {
        Dictionary<Object, Object> map = new Dictionary<Object, Object>();
        GameObject root = Engine.Copy(original as GameObject ?? (original as Component).gameObject, map);
        foreach (Component component in map.Values.OfType<Component>())
        {
            foreach (FieldInfo field in Engine.Fields(component.GetType()))
                field.SetValue(component, Engine.Remap(field.GetValue(component), map));
        }
        root.transform.localPosition = position ?? root.transform.localPosition;
        root.transform.rotation = rotation ?? root.transform.rotation;
        root.SetActive(true);
        return (T)map[original];
    }

    private static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
    {
        GameObject copy = new GameObject(original.name);
        copy.isActive = false;
        copy.transform.localPosition = original.transform.localPosition;
        copy.transform.rotation = original.transform.rotation;
        map[original] = copy;
        map[original.transform] = copy.transform;
        foreach (Component component in original.components.Where(c => !(c is Transform)))
        {
            Component clone = (Component)component.Clone();
            clone.gameObject = copy;
            clone.awoken = clone.started = false;
            if (clone is MonoBehaviour behaviour)
                behaviour.coroutines = new List<Coroutine>();
            if (clone is Renderer renderer)
                renderer.visible = false;
            copy.components.Add(clone);
            map[component] = clone;
        }
        foreach (Transform child in original.transform.children)
        {
            GameObject childCopy = Engine.Copy(child.gameObject, map);
            childCopy.isActive = child.gameObject.isActive;
            childCopy.transform.SetParent(copy.transform, false);
        }
        return copy;
    }

    private static object Remap(object value, Dictionary<Object, Object> map)
    {
        if (value is Object obj)
            return map.TryGetValue(obj, out Object copy) ? copy : obj;
        if (value is Object[] array)
        {
            Object[] copy = (Object[])array.Clone();
            for (int i = 0; i < copy.Length; i++)
                copy[i] = (Object)Engine.Remap(copy[i], map);
            return copy;
        }
        return value is UnityEventBase ? Activator.CreateInstance(value.GetType()) : value;
    }

    /// <summary>
    /// Takes effect at once: components leave their object immediately, whereas Unity's
    /// Object.Destroy defers destruction until after the current update loop.
    /// </summary>
    internal static void Destroy(Object obj)
    {
        if (obj is GameObject root)
        {
            foreach (GameObject g in Engine.Tree(root).ToArray())
            {
                foreach (Component c in g.components.ToArray())
                    Engine.Destroy(c);
                g.destroyed = true;
                Engine.objects.Remove(g);
            }
            root.transform.SetParent(null, false);
            return;
        }
        Component component = (Component)obj;
        if (component.awoken)
            Engine.Send(component, "OnDestroy", null);
        component.destroyed = true;
        component.gameObject.components.Remove(component);
    }
}
