using System;

/// <summary>
/// Marks a field whose value a placed instance may override through its InstanceParameters.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class InstanceParameterAttribute : Attribute
{
}
