using System;
using System.IO;
using System.Linq;
using Xunit;

// The game's state is static, as in the engine, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    /// <summary>Runs the player from scene N on these commands, one a line, and gives back what it printed.</summary>
    public static string[] Play(int scene, params string[] commands)
    {
        var output = new StringWriter();
        Player.Run(new StringReader(string.Join("\n", commands)), output, scene);
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    }

    /// <summary>The lines that start with this, in their order.</summary>
    public static string[] Lines(this string[] lines, string start) => lines.Where(l => l.StartsWith(start)).ToArray();

    /// <summary>Asserts that lines starting with these come in this order, with others between them.</summary>
    public static void InOrder(this string[] lines, params string[] expected)
    {
        int at = 0;
        foreach (var start in expected)
        {
            at = Array.FindIndex(lines, at, l => l.StartsWith(start)) + 1;
            Assert.True(at > 0, $"'{start}' missing or out of order in:\n{string.Join("\n", lines)}");
        }
    }
}
