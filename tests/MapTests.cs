/*
 * Runs the map script against MapHost and checks the text lines MapHost.Log records. NewMap fills
 * the host with a seed, six players and "name=value" variables, then creates the RMScript, so the
 * host has to be set before the script is made. Call reaches private builder methods by reflection
 * so they can be tested without Main. Count and Line match log lines by prefix, so every assertion
 * depends on the exact wording the host writes. All tests share MapHost's static state, which is
 * why parallel runs are turned off.
 */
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
    static RMScript NewMap(int seed, params string[] variables) => NewMap(seed, Enumerable.Repeat("Greek", 6).ToArray(), variables);

    /// <summary>
    /// civs is read at index player - 1, so it needs at least six entries; each variable must
    /// contain '=' or pair[1] throws.
    /// </summary>
    static RMScript NewMap(int seed, string[] civs, params string[] variables)
    {
        MapHost.NewMap(seed);
        for (int player = 1; player <= 6; player++)
        {
            // Only player 1 is human; every player gets false for the second flag.
            MapHost.AddPlayer(player == 1, false, civs[player - 1]);
        }
        foreach (string variable in variables)
        {
            string[] pair = variable.Split('=');
            MapHost.SetVariable(pair[0], pair[1]);
        }
        return new RMScript();
    }

    static void RunMain(int seed, params string[] variables) => NewMap(seed, variables).Main();

    // Calls one of RMScript's own private methods, as Main would.
    static object Call(RMScript script, string method, params object[] args)
    {
        // Picks the method by name and argument count, so Single throws if no method or more than
        // one overload matches; the result comes back boxed, which is why tests compare it against
        // plain ints.
        return typeof(RMScript).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
            .Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(script, args);
    }

    /// <summary>
    /// A prefix match also counts longer names, so "Area forest" matches any line starting with
    /// those words.
    /// </summary>
    static int Count(string prefix) => MapHost.Log.Count(l => l.StartsWith(prefix));

    /// <summary>
    /// Single fails when the prefix matches no line or several, so each Line call also checks that
    /// the line is unique; "Place relic " below keeps its trailing space to avoid matching relic2.
    /// </summary>
    static string Line(string prefix) => MapHost.Log.Single(l => l.StartsWith(prefix));

    /// <summary>
    /// Every object built here has Count 2; an empty data string is used below to test that an
    /// object is skipped.
    /// </summary>
    static ExternalObject Object(string name, string area, int team = 1, string data = "Relic") =>
        new ExternalObject { Name = name, Data = data, Area = area, Team = team, Count = 2 };

    [Fact]
    public void MainLaysOutTheWholeMap()
    {
        RunMain(3);
        // Log[1] is the map size line for the default six-player map.
        Assert.Equal("Map size=460m x 460m", MapHost.Log[1]);
        Assert.Contains(MapHost.Log, l => l.StartsWith("Terrain=Greek "));
        Assert.Contains("Enemy A island - center island - Enemy B Island", Line("Connection Shallows 1"));
        Assert.Contains("Player A island - center island - Player B Island", Line("Connection Shallows 2"));
        Assert.Equal(5, Count("Area small islands"));
        Assert.Equal(12, Count("Area hill"));
        Assert.Equal(13, Count("Area forest"));
        // Each kind of resource must be placed at least once for player 0.
        foreach (string placed in new[] { "GoldMine", "StoneMine", "Ostrich", "predator", "dangerous", "BerryBush", "StragglerTree", "shoreFish", "fish" })
        {
            Assert.Contains(MapHost.Log, l => l.StartsWith("Place " + placed + " for player 0"));
        }
        Assert.Equal(8, Count("Place nugget"));
        // The final log line is the status line, so nothing is logged after it.
        Assert.Equal("Status 1 ", MapHost.Log.Last());
    }

    [Fact]
    public void FortressesNeedAQuestID()
    {
        // With no QuestID the script logs a message and places neither fortresses nor the protect
        // trigger; with QuestID=7 that ID appears in the objective effect.
        RunMain(1);
        Assert.Contains("There wasn't a valid QuestID.", MapHost.Log);
        Assert.Equal(0, Count("Place Fortress"));
        Assert.Equal(0, Count("Trigger 1 RescueMission_FortressProtect"));

        RunMain(1, "QuestID=7");
        int trigger = MapHost.Log.FindIndex(l => l.StartsWith("Trigger 1 RescueMission_FortressProtect"));
        Assert.Equal(new[] { "  RemoveTriggerCondition(Always)", "  TriggerCondition_QuestVarCheck(TEAM1_DefeatedOrNonEnemy, ==, 1)", "  TriggerEffect_QuestObjectiveComplete(7, FortressProtect)" },
            MapHost.Log.Skip(trigger + 1).Take(3));
        // Both fortress spots go to player 2 with the shared fortress object.
        Assert.Equal(2, Count("Place Fortress for player 2: 1 x [\\Shared\\RescueMission_Fortress]"));
    }

    // Each segment's end points, and the fortress spots that go with it as the enemy segment.
    static readonly (string End, string[] Forts)[] Segments = {
        ("(0.25, 0.25)", new[] { "(0.425, 0.425)", "(0.575, 0.575)" }),
        ("(0.25, 0.75)", new[] { "(0.425, 0.575)", "(0.575, 0.425)" }),
        ("(0.5, 0.15)", new[] { "(0.5, 0.6)", "(0.5, 0.4)" }),
    };

    [Fact]
    public void EnemyAndPlayerSegmentsDifferAndTheFortressesFollowTheEnemyOne()
    {
        var seen = new HashSet<(int, int)>();
        // Each of the 40 seeds gets its own run. Both island lines are matched by the segment end
        // they contain.
        for (int seed = 1; seed <= 40; seed++)
        {
            RunMain(seed, "QuestID=7");
            int enemy = Array.FindIndex(Segments, s => Line("Area Enemy A island").Contains(s.End));
            int player = Array.FindIndex(Segments, s => Line("Area Player A island").Contains(s.End));
            // A -1 index for enemy would already throw at Segments[enemy], so only player's index
            // needs an explicit check.
            Assert.NotEqual(enemy, player);
            Assert.True(player >= 0);
            // Takes the text from the first '(' to the next ')', e.g. "(0.425, 0.425)", so
            // fortress order must match the table.
            Assert.Equal(Segments[enemy].Forts, MapHost.Log.Where(l => l.StartsWith("Place Fortress")).Select(l => l.Substring(l.IndexOf('(')).Split(')')[0] + ")"));
            seen.Add((enemy, player));
        }
        // Three segments give 3 × 2 = 6 ordered enemy/player pairs, and 40 seeds must reach every
        // one of them.
        Assert.Equal(6, seen.Count);
    }

    [Fact]
    public void ExternalObjectsArePlacedInTheirQuestAreas()
    {
        RMScript script = NewMap(1, "QuestID=7");
        // Three objects are valid; the rest test skips for an unknown area, team -1 and empty
        // data.
        MapHost.AddExternalObject(Object("relicA", "Quest_Area_A"));
        MapHost.AddExternalObject(new ExternalObject { Type = "group", Name = "camp", Data = "\\Shared\\Camp", Area = "Quest_Area_B", Team = 2, Count = 1 });
        MapHost.AddExternalObject(new ExternalObject { Name = "centred", Data = "Relic", Area = "Quest_Area_C", Team = 3, Count = 2, ForceToCenter = true });
        MapHost.AddExternalObject(Object("nowhere", "Quest_Area_Z"));
        MapHost.AddExternalObject(Object("noTeam", "Quest_Area_A", -1));
        MapHost.AddExternalObject(Object("noData", "Quest_Area_A", 1, ""));
        script.Main();
        // Count 2 of a plain name prints as "2 x [1 Relic]", with the water constraint and the
        // cluster suffix.
        Assert.Equal("Place relicA for player 1: 2 x [1 Relic] in area Quest_Area_A classes [questTargets] constraints [avoid water] cluster Relic=0", Line("Place relicA"));
        Assert.StartsWith("Place camp for player 2: 1 x [\\Shared\\Camp] in area Quest_Area_B classes [questTargets] constraints [avoid water]", Line("Place camp"));
        // ForceToCenter changes "in area" to "at the location of area", and the constraints part
        // is dropped before cluster.
        Assert.StartsWith("Place centred for player 3: 2 x [1 Relic] at the location of area Quest_Area_C classes [questTargets] cluster", Line("Place centred"));
        Assert.Equal(0, Count("Place nowhere") + Count("Place noTeam") + Count("Place noData"));
    }

    [Fact]
    public void PlayerStartAreasAreBuiltAndTheirQuestObjectsCentred()
    {
        // Players 1, 3 and 4 are human, and player 4 is the only one added with the second flag
        // set.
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
        // With the default arguments only two areas are built, and Player2 belongs to player 3, so
        // player 4 gets no area here.
        Call(script, "CreatePlayerAreas", new Class("player"), 1000);
        Assert.Equal(new[] { "Area Player1", "Area Player2" }, MapHost.Log.Where(l => l.StartsWith("Area")).Select(l => l.Split(" built")[0]));
        Assert.Contains("classes [player] playersArea=3", Line("Area Player2"));

        MapHost.Log.Clear();
        // A third argument of true adds the city tile terrain to the start areas.
        Call(script, "CreatePlayerAreas", new Class("player"), 1000, true);
        Assert.Contains("terrainType=greek\\citytile01_df", Line("Area Player1"));

        MapHost.Log.Clear();
        // With false, false five areas are built, for players 1, 2, 3, 5 and 6 in that order, and
        // none gets a terrain type.
        Call(script, "CreatePlayerAreas", new Class("player"), 1000, false, false);
        Assert.Equal(5, Count("Area Player"));
        Assert.DoesNotContain("terrainType", Line("Area Player5"));

        // Centre placement is the default for each start area built, named past the skipped players.
        MapHost.AddExternalObject(Object("relic", "Player3", 3));
        // Team 5 maps to area Player4 because area numbers skip player 4.
        MapHost.AddExternalObject(Object("relic2", "Player4", 5));
        Call(script, "PlaceExternalObjects", new Class("questTargets"), 0f);
        Assert.Contains("at the location of area Player3", Line("Place relic "));
        Assert.Contains("at the location of area Player4", Line("Place relic2"));
    }

    [Fact]
    public void LegendaryModeSetsUpTheRescue()
    {
        // With Legendary on, player 6 gets two ballista attacks of different sizes in two
        // different quest areas.
        RunMain(1, "QuestID=7", "IsLEGENDARY=true");
        Assert.StartsWith("Place ballistaAttack1 for player 6: 1 x [8 GR_Mil_Hoplite, 2 GR_Mil_Ballista] at the location of area Quest_Area_", Line("Place ballistaAttack1"));
        Assert.StartsWith("Place ballistaAttack2 for player 6: 1 x [12 GR_Mil_Hoplite, 6 GR_Mil_Ballista]", Line("Place ballistaAttack2"));
        Assert.NotEqual(Line("Place ballistaAttack1").Split("area ")[1], Line("Place ballistaAttack2").Split("area ")[1]);
        // Players 3, 4 and 6 receive legendary units, but the swordsman is not made legendary for
        // player 6.
        Assert.Contains("  TriggerEffect_SetUnitLegendary(3, Npc_SP_Swordsman, Melee)", MapHost.Log);
        Assert.Contains("  TriggerEffect_SetUnitLegendary(4, NPC_SP_CatapultShip, Ranged)", MapHost.Log);
        Assert.Contains("  TriggerEffect_SetUnitLegendary(6, GR_Mil_Trireme, Ranged)", MapHost.Log);
        Assert.DoesNotContain("  TriggerEffect_SetUnitLegendary(6, Npc_SP_Swordsman, Melee)", MapHost.Log);
        // The default nuggets are followed by two legendary nuggets, each in its own area.
        Assert.Equal(new[] { "Place nugget0 for player 0: 1 x [1 Nugget_Legendary] in area legendaryNugget0 classes [nuggets]", "Place nugget1 for player 0: 1 x [1 Nugget_Legendary] in area legendaryNugget1 classes [nuggets]" },
            MapHost.Log.Where(l => l.StartsWith("Place nugget")).Select(l => l.Split(" cluster")[0]));
        Assert.Contains("constraints [nuggetNearBaseA, nuggetAwayFromBaseA, nuggetsAwayFromWater]", Line("Area legendaryNugget0"));
        // Each of the five wrecks goes to player 6 and has exactly one "WasFixed" trigger.
        for (int wreck = 0; wreck < 5; wreck++)
        {
            Assert.StartsWith("Place wreckedShip" + wreck + " for player 6: 1 x [1 GR_Civ_UtilityBoat]", Line("Place wreckedShip" + wreck));
            Assert.Single(MapHost.Log, l => l.Contains(" Ship" + wreck + "WasFixed("));
        }
        // The rescue check waits for all five wrecks, and the rescue fleet is deployed for player
        // 1 as triremes.
        Assert.Equal(2, Count("  TriggerCondition_QuestVarCheck(rescueCounter, ==, 5)"));
        Assert.StartsWith("  TriggerEffect_ArmyDeploy(1, ", Line("  TriggerEffect_ArmyDeploy"));
        Assert.Contains(", GR_Mil_Trireme, ", Line("  TriggerEffect_ArmyDeploy"));
    }

    [Fact]
    public void TheCivsAndAFailedWreckChangeTheRescue()
    {
        // The civs are given by player, so Norse is player 1 and Egyptian is player 6.
        RMScript script = NewMap(1, new[] { "Norse", "Greek", "Greek", "Greek", "Greek", "Egyptian" }, "QuestID=7", "IsLEGENDARY=true");
        MapHost.FailOn("wreckedShip2");
        script.Main();
        // The attack units follow player 6's civ, and the rescue ships follow player 1's civ.
        Assert.StartsWith("Place ballistaAttack1 for player 6: 1 x [8 EG_Mil_Spearman, 2 EG_Mil_Catapult]", Line("Place ballistaAttack1"));
        Assert.Contains(", NO_Mil_Longship, ", Line("  TriggerEffect_ArmyDeploy"));
        Assert.Contains("  TriggerEffect_SetTechStatus(6, 442, 2)", MapHost.Log);
        // A wreck that fails to place has no fix trigger, so the rescue target drops from 5 to 4.
        Assert.Equal(0, MapHost.Log.Count(l => l.Contains("Ship2WasFixed")));
        Assert.Equal(2, Count("  TriggerCondition_QuestVarCheck(rescueCounter, ==, 4)"));
    }

    [Fact]
    public void AShipwreckWithoutItsShipOrCrewCountsNothing()
    {
        RMScript script = NewMap(1);
        RandomMap.SetMapSize(460, 460);
        // The arguments are wreck id, player 6, a position, a distance of 30, two empty constraint
        // lists and the counter name.
        object[] Wreck(int id) => new object[] { id, 6, new Vector<float>(100f, 200f), 30f, new List<Constraint>(), new List<Constraint>(), "rescueCounter" };
        MapHost.FailOn("wreckedShip1");
        MapHost.FailOn("maroonedMariners2");
        // Returns 1 only when both the ship and its crew are placed; if either fails it returns 0.
        Assert.Equal(1, Call(script, "placeShipwreck", Wreck(0)));
        Assert.Equal(0, Call(script, "placeShipwreck", Wreck(1)));
        Assert.Equal(0, Call(script, "placeShipwreck", Wreck(2)));
        // Only the failed ship logs the message and skips its army; a failed crew instead adds an
        // abort trigger.
        Assert.Equal(1, Count("Failed to place the wrecked Ship!"));
        Assert.Equal(0, Count("CreateArmy(6, wreckedShip1)"));
        int abort = MapHost.Log.FindIndex(l => l.Contains(" AbortShipwreckPlacement2("));
        Assert.StartsWith("  TriggerEffect_Destroy(", MapHost.Log[abort + 1]);
        // The Destroy effect is the very last log line, so the abort trigger holds only that one
        // effect.
        Assert.Equal(abort + 2, MapHost.Log.Count);
    }

    [Theory]
    [InlineData(null, "150, 0.18, 0.15", 0)]
    [InlineData("5", "150, 0.18, 0.15", 0)]
    [InlineData("27", "180, 0.18, 0.15", 1)]
    [InlineData("34", "225, 0.27, 0.27", 2)]
    [InlineData("39", "450, 0.55, 0.55", 3)]
    [InlineData("40", "700, 0.7, 0.7", 4)]
    [InlineData("90", "700, 0.7, 0.7", 4)]
    public void ThePlayerLevelPicksTheNuggetTier(string level, string figures, int tier)
    {
        // A null level sets no variable, and it falls into the same tier 0 as level 5.
        RMScript script = level == null ? NewMap(1) : NewMap(1, "PlayerLevel=" + level);
        script.Main();
        // The tier trigger's first two effects set GT_PlayerTier and the nugget strength figures
        // for the chosen tier.
        int trigger = MapHost.Log.FindIndex(l => l.StartsWith("Trigger") && l.Contains(" UtilsGT_Tier1001("));
        Assert.Equal("  TriggerEffect_QuestVarSet(GT_PlayerTier, " + tier + ")", MapHost.Log[trigger + 1]);
        Assert.Equal("  TriggerEffect_SetNuggetStrength(" + figures + ")", MapHost.Log[trigger + 2]);
        // Calling UtilsGT_Init again after Main adds no second tier trigger.
        Call(script, "UtilsGT_Init");
        Assert.Equal(1, MapHost.Log.Count(l => l.Contains(" UtilsGT_Tier")));
    }

    [Theory]
    [InlineData("sMALL", 6)]
    [InlineData("Large", 12)]
    [InlineData("Standard", 8)]
    public void TheMapSizeSetsTheNumberOfNuggets(string mapSize, int nuggets)
    {
        // The map size is matched without regard to case ("sMALL" gives 6), and Standard gives 8,
        // the same as the default run.
        RunMain(1, "mapSize=" + mapSize);
        Assert.Equal(nuggets, Count("Place nugget"));
    }

    /// <summary>
    /// A horizontal segment at height z crossing a vertical one, meeting at (0.5, z).
    /// </summary>
    static List<InfluenceSegment> CrossingSegments(float z) => new List<InfluenceSegment> { new InfluenceSegment(0.1f, z, 0.9f, z), new InfluenceSegment(0.5f, 0.1f, 0.5f, 0.9f) };

    [Fact]
    public void TheTerrainHelpersBuildTheirAreasInTheirClasses()
    {
        RMScript script = NewMap(1);
        RandomMap.SetMapSize(460, 460);
        var none = new List<Constraint>();
        Call(script, "createWaterType", none, "lake", 2, 0.01f, 0.02f, "shallow", -1f, 1, 2, 5f, 10f, 0.5f, 5, -1f, -1f);
        Assert.Equal(2, Count("Area lake"));
        Assert.Contains("waterType=shallow", Line("Area lake1"));

        // The river takes its course from the first list, and shallow N follows segment N of the
        // second list.
        Call(script, "createRiver", none, "river", 0.05f, 0.05f, "deep", -2f, 0.5f, 5, 0.5f, 0.5f, CrossingSegments(0.5f), CrossingSegments(0.3f), 0.5f);
        Assert.Contains("influences [segment(0.1, 0.5, 0.9, 0.5), segment(0.5, 0.1, 0.5, 0.9)]", Line("Area river built"));
        // Shallow1 starts at the start of the vertical segment and is put in the hill class.
        Assert.StartsWith("Area river Shallow1 built at (0.5, 0.1) classes [hill]", Line("Area river Shallow1"));
        Assert.Contains("influences [segment(0.1, 0.3, 0.9, 0.3)]", Line("Area river Shallow0"));

        var points = new List<InfluencePoint> { new InfluencePoint { xFraction = 0.2f, zFraction = 0.2f } };
        object[] Islands(string name, buildTerrainSettings build) => new object[] { none, name, 2, 0.01f, 0.01f, 1f, "mix", 0.5f, 5, 2, ElevationType.ELEVATION_NONE, 0.1f, 2, 0.5f, 1f, 0f, -1f, -1f, points, null, build };
        Call(script, "createIslands", Islands("isle", buildTerrainSettings.eBuildIndividual));
        Assert.Equal(2, Count("Area isle"));
        new Area("unrelated");
        // The earlier unrelated area is logged just before atoll0 and atoll1, so the all-areas
        // mode also builds areas made outside the helper.
        Call(script, "createIslands", Islands("atoll", buildTerrainSettings.eBuildAllAreas));
        Assert.Equal(new[] { "Area unrelated", "Area atoll0", "Area atoll1" }, MapHost.Log.Skip(MapHost.Log.Count - 3).Select(l => l.Split(" built")[0]));
        Assert.Contains("Area atoll1 built classes [Island] size=0.01..0.01 baseHeight=1 mix=mix", Line("Area atoll1"));
        Assert.Contains("influences [point(0.2, 0.2)]", Line("Area atoll1"));

        // The extra box constraint is appended after the oasis's own forest constraint.
        Call(script, "createOasis", new List<Constraint> { new BoxConstraint("box", 0f, 0f, 1f, 1f) }, "oasis", 0.02f, 0.01f, "palm", "pond", 0.3f, 0.7f);
        Assert.StartsWith("Area oasis Water0 built at (0.3, 0.7)", Line("Area oasis Water0"));
        Assert.StartsWith("Area oasis Forest0 built at (0.3, 0.7) classes [forest] constraints [oasis Forest vs resources, box] size=0.02..0.02 forestType=palm forestDensity=0.25 forestClumpiness=0.5 forestUnderbrush=0 minBlobs=1 maxBlobs=1 minBlobDistance=5 maxBlobDistance=20 coherence=0.8 smoothDistance=4 warnFailure=True", Line("Area oasis Forest0"));

        var waypoints = new List<InfluencePoint> { new InfluencePoint { xFraction = 0f, zFraction = 0.25f }, new InfluencePoint { xFraction = 0.5f, zFraction = 0.25f } };
        // With 2 points per waypoint pair, the points sit at (i + 0.5) / 2 of the span from 0 to
        // 0.5, giving 0.125 and 0.375. Names are prefix, pair index, then point index.
        Call(script, "createPath", waypoints, 2, "road", "dirt", 0.001f, 0.002f, 1f, 2, 0f);
        Assert.Equal(new[] { "Area road00 built at (0.125, 0.25) classes [path]", "Area road01 built at (0.375, 0.25) classes [path]" }, MapHost.Log.Where(l => l.StartsWith("Area road")).Select(l => l.Split(" coherence")[0]));
        // One point per waypoint still joins every pair of waypoints.
        waypoints.Add(new InfluencePoint { xFraction = 0.5f, zFraction = 0.75f });
        // Three waypoints with 1 point each give the midpoints (0.25, 0.25) and (0.5, 0.5), named
        // lane00 and lane10.
        Call(script, "createPath", waypoints, 1, "lane", "dirt", 0.001f, 0.002f, 1f, 2, 0f);
        Assert.Equal(new[] { "Area lane00 built at (0.25, 0.25) classes [path]", "Area lane10 built at (0.5, 0.5) classes [path]" }, MapHost.Log.Where(l => l.StartsWith("Area lane")).Select(l => l.Split(" coherence")[0]));
    }

    [Fact]
    public void TheBuildLoopsGiveUpAfterFiveFailuresInARow()
    {
        RMScript script = NewMap(1);
        // Islands 0 to 3 fail, island 4 succeeds and resets the streak, and islands 5 to 9 fail
        // five times in a row, so the loop stops.
        foreach (int failing in new[] { 0, 1, 2, 3, 5, 6, 7, 8, 9, 11 })
        {
            MapHost.FailOn("isle" + failing);
        }
        RandomMap.SetMapSize(460, 460);
        // Null constraint lists are accepted here.
        Call(script, "createIslands", null, "isle", 12, 0.01f, 0.01f, 1f, "mix", 0.5f, 5, 2, ElevationType.ELEVATION_NONE, 0.1f, 2, 0.5f, 1f, 0f, -1f, -1f, null, null, buildTerrainSettings.eBuildIndividual);
        // Failed attempts are still logged, so islands 0 to 9 give 10 lines, and islands 10 and 11
        // are never tried.
        Assert.Equal(10, Count("Area isle"));

        script = NewMap(1);
        for (int failing = 0; failing < 5; failing++)
        {
            MapHost.FailOn("forest" + failing);
        }
        script.Main();
        // Five failed forests in a row stop the forest loop at 5 lines, against 13 in a normal
        // run.
        Assert.Equal(5, Count("Area forest"));
    }
}
