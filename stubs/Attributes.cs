// Stand-in for the Unity engine: the attributes the scripts carry.
using System;

namespace UnityEngine;

public class SerializeField : Attribute
{
}

public class CreateAssetMenu : Attribute
{
}

public class ContextMenu : Attribute
{
    public ContextMenu(string name)
    {
    }
}
