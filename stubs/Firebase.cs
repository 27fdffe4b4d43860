// Stand-in for the Firebase Analytics service: events are written to the console instead of sent.
using System;

namespace Firebase.Analytics;

public class Parameter
{
    private readonly string text;

    public Parameter(string name, string value) => this.text = name + "=" + value;

    public Parameter(string name, long value) => this.text = name + "=" + value;

    public override string ToString() => this.text;
}

public static class FirebaseAnalytics
{
    public const string ParameterLocation = "location";
    public const string ParameterLevel = "level";

    public static void LogEvent(string name, params Parameter[] parameters) =>
        Console.WriteLine("Analytics event " + name + ": " + string.Join(", ", (object[])parameters));
}
