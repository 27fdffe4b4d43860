// Stand-in for the Unity engine: UnityEngine.Events.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();

public delegate void UnityAction<T>(T arg);

public abstract class UnityEventBase
{
}

[Serializable]
public class UnityEvent : UnityEventBase
{
    /// <summary>
    /// Holds only listeners added by AddListener. Unity's events also call persistent listeners
    /// saved with the scene.
    /// </summary>
    private readonly List<UnityAction> listeners = new List<UnityAction>();

    public void AddListener(UnityAction call) => this.listeners.Add(call);

    public void RemoveListener(UnityAction call) => this.listeners.Remove(call);

    public void Invoke() => new List<UnityAction>(this.listeners).ForEach(call => call());
}

[Serializable]
public class UnityEvent<T> : UnityEventBase
{
    private readonly List<UnityAction<T>> listeners = new List<UnityAction<T>>();

    public void AddListener(UnityAction<T> call) => this.listeners.Add(call);

    public void RemoveListener(UnityAction<T> call) => this.listeners.Remove(call);

    public void Invoke(T arg) => new List<UnityAction<T>>(this.listeners).ForEach(call => call(arg));
}
