// Stand-in for the Unity engine: time, input, saved preferences, the log and math helpers.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public static class Time
{
    /// <summary>
    /// Every frame lasts a fixed 0.02 seconds here, and time is the frame count times 0.02, so 25
    /// frames make half a second; Unity's deltaTime follows the real frame length.
    /// </summary>
    public static float deltaTime => 0.02f;

    public static float time => (float)(Engine.frameCount * 0.02);
}

public enum KeyCode
{
    Keypad7,
    Keypad8,
    Keypad9,
    Mouse0,
    Mouse1
}

public static class Input
{
    internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
    private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static bool GetKeyDown(KeyCode key) => Input.keys.Contains(key);

    public static bool GetMouseButtonDown(int button) => Input.GetKeyDown(KeyCode.Mouse0 + button);

    public static float GetAxis(string axisName) => Input.axes.GetValueOrDefault(axisName);

    // The host presses a key for the next frame, and sets an axis until it sets it again.
    public static void Press(KeyCode key) => Input.keys.Add(key);

    public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;
}

public static class PlayerPrefs
{
    private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue) => PlayerPrefs.values.GetValueOrDefault(key, defaultValue);

    public static void SetInt(string key, int value) => PlayerPrefs.values[key] = value;

    public static void DeleteAll() => PlayerPrefs.values.Clear();
}

public static class Debug
{
    public static bool isDebugBuild { get; set; }
}

public static class Random
{
    private static readonly System.Random random = new System.Random();

    public static int Range(int minInclusive, int maxExclusive) => Random.random.Next(minInclusive, maxExclusive);

    public static float Range(float min, float max) => min + (float)Random.random.NextDouble() * (max - min);
}

public static class Mathf
{
    public static int Max(int a, int b) => Math.Max(a, b);

    public static int Min(int a, int b) => Math.Min(a, b);

    public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);

    public static float Abs(float f) => Math.Abs(f);

    public static float Sign(float f) => f >= 0 ? 1 : -1;

    public static float Log10(float f) => MathF.Log10(f);
}
