// Stand-in for the Unity engine: vectors, rotations and colours.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 right => new Vector2(1, 0);

    public static Vector2 left => new Vector2(-1, 0);

    public static Vector2 up => new Vector2(0, 1);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

    public override string ToString() => "(" + this.x.ToString("0.00") + ", " + this.y.ToString("0.00") + ")";
}

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);

    /// <summary>
    /// For a zero vector this gives NaN components, because 1/0 is infinity and 0 times infinity is
    /// NaN; Unity returns the zero vector for very short vectors.
    /// </summary>
    public Vector3 normalized => this * (1 / MathF.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z));

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

// A rotation kept as its Euler angles, which is all the scripts use.
public struct Quaternion
{
    public Vector3 eulerAngles;

    public static Quaternion identity => new Quaternion();

    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };

    public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
}

// A colour kept as its alpha, which is all the scripts change.
public struct Color
{
    public float a;

    public static Color white => new Color { a = 1 };
}
