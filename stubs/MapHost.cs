// Stand-in for the game's map host: its own side, which the real game fills in before it calls a
// script's Main(). It holds the map being laid out (seed, variables, players, external objects),
// the names whose build or placement is to fail, and the record of what the script asked for,
// each line also printed to standard output. It generates no terrain and renders nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public static class MapHost
{
    public static readonly List<string> Log = new List<string>();
    internal static Random Random = new Random(0);
    internal static readonly Dictionary<string, string> Variables = new Dictionary<string, string>();
    internal static readonly List<(bool Human, bool Spectator, string Civ)> Players = new List<(bool, bool, string)>();
    internal static readonly List<ExternalObject> ExternalObjects = new List<ExternalObject>();
    internal static readonly HashSet<string> Failing = new HashSet<string>();
    internal static readonly Dictionary<string, Area> Areas = new Dictionary<string, Area>();
    internal static readonly List<Area> Unbuilt = new List<Area>();
    internal static int NextID, TriggerCount;
    internal static float SizeX, SizeZ;

    /// <summary>Starts a fresh map: everything of the last one is forgotten.</summary>
    public static void NewMap(int seed)
    {
        Random = new Random(seed);
        Log.Clear();
        Players.Clear();
        ExternalObjects.Clear();
        Unbuilt.Clear();
        Variables.Clear();
        Failing.Clear();
        Areas.Clear();
        NextID = TriggerCount = 0;
        SizeX = SizeZ = 0f;
    }

    public static void SetVariable(string name, string value) => Variables[name] = value;

    /// <summary>Adds the next player; the first one added is player 1 (0 is gaia).</summary>
    public static void AddPlayer(bool human, bool spectator, string civ) => Players.Add((human, spectator, civ));

    public static void AddExternalObject(ExternalObject externalObject) => ExternalObjects.Add(externalObject);

    /// <summary>Makes every build or placement of the area or object of this name fail.</summary>
    public static void FailOn(string name) => Failing.Add(name);

    internal static void Print(string line)
    {
        Log.Add(line);
        Console.WriteLine(line);
    }

    internal static string Text(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);

    internal static string Call(string name, object[] args) => name + "(" + string.Join(", ", args.Select(Text)) + ")";
}

/// <summary>One external object, as the quest that runs the map hands it to the script.</summary>
public class ExternalObject
{
    public string Type = "proto", Name = "", Data = "", Area = "";
    public int Team, Count = 1;
    public bool ForceToCenter, UseQuestTargetIndicator, RotateUnitOrientations;
    public GroupingRotationType RotationType;
}
