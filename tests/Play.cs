using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

//the engine is static state: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//plays routes through the host's own command reader, as a player types them
static class Play
{
    //a new save file holding these "KEY VALUE" lines
    public static string NewSave(params string[] prefs)
    {
        string file = Path.GetTempFileName();
        File.WriteAllLines(file, prefs);
        return file;
    }

    //starts the host on the save file and types the route; returns the screen lines
    public static List<string> Run(string save, string route)
    {
        StringWriter screen = new StringWriter();
        Host.Start(save, screen);
        // Steps are split on commas and blanks are dropped, so a trailing comma is harmless. "OK"
        // becomes "tap TapOKbtn", and a step starting with "Tap" gets a "tap " prefix. Steps like
        // "wait 1", "drag Item1 x" or "net off" go through unchanged.
        foreach (string step in route.Split(',').Select(s => s.Trim()).Where(s => s != ""))
            Host.Command(step == "OK" ? "tap TapOKbtn" : step.StartsWith("Tap") ? "tap " + step : step);
        return Screen();
    }

    //the screen lines so far
    public static List<string> Screen() => Engine.Output.ToString().Split('\n').Select(l => l.TrimEnd('\r')).ToList();

    //lines in this order, others between them allowed
    public static void InOrder(List<string> lines, params string[] expected)
    {
        int at = 0;
        foreach (string e in expected)
        {
            // Each search starts after the previous match. So a repeated expected line needs a
            // second occurrence, for example "scene Stage4" listed twice needs two such lines.
            int found = lines.IndexOf(e, at);
            // On failure the whole screen is dumped to show where the order broke.
            Assert.True(found >= 0, "missing, in order: " + e + "\n" + string.Join("\n", lines));
            at = found + 1;
        }
    }
}
