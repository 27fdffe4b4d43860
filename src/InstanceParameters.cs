/*
 * Looks up a named override in two parallel lists, where Values[i] belongs to Names[i], parses it,
 * and gives the caller's default when the name is absent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Parameter values of a placed instance, stored by the level as names and string values.
/// </summary>
[Serializable]
public class InstanceParameters
{
    public List<string> Names = new List<string>();
    public List<string> Values = new List<string>();

    public int GetInt(string name, int defaultValue)
    {
        string value = this.Find(name);
        // Ints and floats parse with the invariant culture, so "1.5" reads the same on every
        // machine. Unparsable text throws FormatException.
        return value != null ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
    }

    public bool GetBool(string name, bool defaultValue)
    {
        string value = this.Find(name);
        // bool.Parse takes "true" or "false" in any case, and throws on anything else, such as
        // "1".
        return value != null ? bool.Parse(value) : defaultValue;
    }

    public float GetFloat(string name, float defaultValue)
    {
        string value = this.Find(name);
        return value != null ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
    }

    private string Find(string name)
    {
        // With a duplicate name, the first one wins. A name whose index is past the end of Values
        // throws.
        int index = this.Names.IndexOf(name);
        return index >= 0 ? this.Values[index] : null;
    }
}
