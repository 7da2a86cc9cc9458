using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

// The host stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MapTests
{
    // A fresh map on the host stand-in: six Greek players, player 1 human, and the given variables.
    static RMScript NewMap(int seed, params string[] variables)
    {
        MapHost.NewMap(seed);
        for (int player = 1; player <= 6; player++)
        {
            MapHost.AddPlayer(player == 1, false, "Greek");
        }
        foreach (string variable in variables)
        {
            string[] pair = variable.Split('=');
            MapHost.SetVariable(pair[0], pair[1]);
        }
        return new RMScript();
    }

    static List<string> RunMain(int seed, params string[] variables)
    {
        NewMap(seed, variables).Main();
        return MapHost.Log;
    }

    // Calls one of RMScript's own private methods, as Main would.
    static object Call(RMScript script, string method, params object[] args)
    {
        return typeof(RMScript).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
            .Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(script, args);
    }

    static int Count(string prefix) => MapHost.Log.Count(l => l.StartsWith(prefix));

    static string Line(string prefix) => MapHost.Log.Single(l => l.StartsWith(prefix));

    static ExternalObject Object(string name, string area, int team = 1, string data = "Relic") =>
        new ExternalObject { Name = name, Data = data, Area = area, Team = team, Count = 2 };

    [Fact]
    public void MainLaysOutTheWholeMap()
    {
        RunMain(3);
        Assert.Equal("Map size=460m x 460m", MapHost.Log[1]);
        Assert.Contains(MapHost.Log, l => l.StartsWith("Terrain=Greek "));
        Assert.Contains("Enemy A island - center island - Enemy B Island", Line("Connection Shallows 1"));
        Assert.Contains("Player A island - center island - Player B Island", Line("Connection Shallows 2"));
        Assert.Equal(5, Count("Area small islands"));
        Assert.Equal(12, Count("Area hill"));
        Assert.Equal(13, Count("Area forest"));
        foreach (string placed in new[] { "GoldMine", "StoneMine", "Ostrich", "predator", "dangerous", "BerryBush", "StragglerTree", "shoreFish", "fish" })
        {
            Assert.Contains(MapHost.Log, l => l.StartsWith("Place " + placed + " for player 0"));
        }
        Assert.Equal(8, Count("Place nugget"));
        Assert.Equal("Status 1 ", MapHost.Log.Last());
    }

    [Fact]
    public void FortressesNeedAQuestID()
    {
        RunMain(1);
        Assert.Contains("There wasn't a valid QuestID.", MapHost.Log);
        Assert.Equal(0, Count("Place Fortress"));
        Assert.Equal(0, Count("Trigger 1 RescueMission_FortressProtect"));

        RunMain(1, "QuestID=7");
        int trigger = MapHost.Log.FindIndex(l => l.StartsWith("Trigger 1 RescueMission_FortressProtect"));
        Assert.Equal(new[] { "  RemoveTriggerCondition(Always)", "  TriggerCondition_QuestVarCheck(TEAM1_DefeatedOrNonEnemy, ==, 1)", "  TriggerEffect_QuestObjectiveComplete(7, FortressProtect)" },
            MapHost.Log.Skip(trigger + 1).Take(3));
        Assert.Equal(2, Count("Place Fortress for player 2: 1 x [\\Shared\\RescueMission_Fortress]"));
    }

    // Each segment's end points, and the fortress spots that go with it as the enemy segment.
    static readonly (string End, string[] Forts)[] Segments = {
        ("(0.25, 0.25)", new[] { "(0.425, 0.425)", "(0.575, 0.575)" }),
        ("(0.25, 0.75)", new[] { "(0.425, 0.55)", "(0.575, 0.425)" }),
        ("(0.5, 0.15)", new[] { "(0.5, 0.6)", "(0.5, 0.4)" }),
    };

    [Fact]
    public void EnemyAndPlayerSegmentsDifferAndTheFortressesFollowTheEnemyOne()
    {
        var seen = new HashSet<(int, int)>();
        for (int seed = 1; seed <= 40; seed++)
        {
            RunMain(seed, "QuestID=7");
            int enemy = Array.FindIndex(Segments, s => Line("Area Enemy A island").Contains(s.End));
            int player = Array.FindIndex(Segments, s => Line("Area Player A island").Contains(s.End));
            Assert.NotEqual(enemy, player);
            Assert.True(player >= 0);
            Assert.Equal(Segments[enemy].Forts, MapHost.Log.Where(l => l.StartsWith("Place Fortress")).Select(l => l.Substring(l.IndexOf('(')).Split(')')[0] + ")"));
            seen.Add((enemy, player));
        }
        Assert.Equal(6, seen.Count);
    }

    [Fact]
    public void ExternalObjectsArePlacedInTheirQuestAreas()
    {
        RMScript script = NewMap(1, "QuestID=7");
        MapHost.AddExternalObject(Object("relicA", "Quest_Area_A"));
        MapHost.AddExternalObject(new ExternalObject { Type = "group", Name = "camp", Data = "\\Shared\\Camp", Area = "Quest_Area_B", Team = 2, Count = 1 });
        MapHost.AddExternalObject(new ExternalObject { Name = "centred", Data = "Relic", Area = "Quest_Area_C", Team = 3, Count = 2, ForceToCenter = true });
        MapHost.AddExternalObject(Object("nowhere", "Quest_Area_Z"));
        MapHost.AddExternalObject(Object("noTeam", "Quest_Area_A", -1));
        MapHost.AddExternalObject(Object("noData", "Quest_Area_A", 1, ""));
        script.Main();
        Assert.Equal("Place relicA for player 1: 2 x [1 Relic] in area Quest_Area_A classes [questTargets] constraints [avoid water] cluster Relic=0", Line("Place relicA"));
        Assert.StartsWith("Place camp for player 2: 1 x [\\Shared\\Camp] in area Quest_Area_B classes [questTargets] constraints [avoid water]", Line("Place camp"));
        Assert.StartsWith("Place centred for player 3: 2 x [1 Relic] at the location of area Quest_Area_C classes [questTargets] cluster", Line("Place centred"));
        Assert.Equal(0, Count("Place nowhere") + Count("Place noTeam") + Count("Place noData"));
    }

    [Fact]
    public void PlayerStartAreasAreBuiltAndTheirQuestObjectsCentred()
    {
        MapHost.NewMap(1);
        foreach (bool human in new[] { true, false, true })
        {
            MapHost.AddPlayer(human, false, "Greek");
        }
        MapHost.AddPlayer(true, true, "Greek");
        MapHost.AddPlayer(false, false, "Greek");
        MapHost.AddPlayer(false, false, "Greek");
        RandomMap.SetMapSize(460, 460);
        RMScript script = new RMScript();
        Call(script, "CreatePlayerAreas", new Class("player"), 1000);
        Assert.Equal(new[] { "Area Player1", "Area Player2" }, MapHost.Log.Where(l => l.StartsWith("Area")).Select(l => l.Split(" built")[0]));
        Assert.Contains("classes [player] playersArea=3", Line("Area Player2"));

        MapHost.Log.Clear();
        Call(script, "CreatePlayerAreas", new Class("player"), 1000, true);
        Assert.Contains("terrainType=greek\\citytile01_df", Line("Area Player1"));

        MapHost.Log.Clear();
        Call(script, "CreatePlayerAreas", new Class("player"), 1000, false, false);
        Assert.Equal(5, Count("Area Player"));
        Assert.DoesNotContain("terrainType", Line("Area Player5"));

        // Centre placement is the default for the area type of each player index.
        MapHost.AddExternalObject(Object("relic", "Player3", 3));
        MapHost.AddExternalObject(Object("relic2", "Player4", 4));
        Call(script, "PlaceExternalObjects", new Class("questTargets"), 0f);
        Assert.Contains("at the location of area Player3", Line("Place relic "));
        Assert.Contains("in area Player4", Line("Place relic2"));
    }
}
