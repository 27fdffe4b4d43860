/*
 * Serializable event class whose listeners take no argument.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class VoidEvent : UnityEvent
{
}
