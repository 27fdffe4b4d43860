/*
 * Serializable event class that passes one Command to each listener.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class CommandEvent : UnityEvent<Command>
{
}
