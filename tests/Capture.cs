using System;
using System.IO;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Reads what the FMOD stand-in plays (standard output) and what Debug.LogError writes (standard error).
/// </summary>
public static class Capture
{
    public static StringWriter Played()
    {
        var writer = new StringWriter();
        Console.SetOut(writer);
        return writer;
    }

    public static StringWriter Errors()
    {
        var writer = new StringWriter();
        Console.SetError(writer);
        return writer;
    }

    public static string[] Lines(this StringWriter writer) =>
        writer.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
}
