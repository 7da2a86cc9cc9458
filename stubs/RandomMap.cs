// Stand-in for the game's map host: the API that a map script calls. It keeps what the script
// reads back (variables, players, map size, areas, placed units, trigger IDs) and records the
// rest through MapHost, one line per call. It evaluates no constraint and builds no terrain.
using System;
using System.Globalization;

public abstract class RandomMap
{
    const float cMetersPerTile = 2f;

    public abstract void Main();

    // Player 0 is gaia.
    public static int cNumberPlayers => MapHost.Players.Count + 1;
    public static int cNumberNonGaiaPlayers => MapHost.Players.Count;
    public static int cNumberExternalObjects => MapHost.ExternalObjects.Count;

    public static void SetStatusText(string text, float progress) => MapHost.Print("Status " + MapHost.Text(progress) + " " + text);
    public static void Info(string text) => MapHost.Print(text);

    public static T VariableGet<T>(string name, T defaultValue)
    {
        string value;
        return MapHost.Variables.TryGetValue(name, out value) ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture) : defaultValue;
    }

    public static int RandInt(int min, int max) => MapHost.Random.Next(min, max + 1);
    public static float RandFloat(float min, float max) => min + (float)MapHost.Random.NextDouble() * (max - min);

    public static void SetMapSize(int x, int z)
    {
        MapHost.SizeX = x;
        MapHost.SizeZ = z;
        Record(nameof(SetMapSize), x, z);
    }

    public static float XFractionToMeters(float fraction) => fraction * MapHost.SizeX;
    public static float ZFractionToMeters(float fraction) => fraction * MapHost.SizeZ;
    public static float XMetersToFraction(float meters) => meters / MapHost.SizeX;
    public static float ZMetersToFraction(float meters) => meters / MapHost.SizeZ;
    public static float AreaTilesToFraction(int tiles) => tiles * cMetersPerTile * cMetersPerTile / (MapHost.SizeX * MapHost.SizeZ);

    public static void InitializeAsWater(string waterType, float height, int value) => Record(nameof(InitializeAsWater), waterType, height, value);
    public static void SetMapType(string mapType) => Record(nameof(SetMapType), mapType);
    public static void SetLightingSet(string lightingSet) => Record(nameof(SetLightingSet), lightingSet);
    public static void SetPlacementTeam(int team) => Record(nameof(SetPlacementTeam), team);
    public static void PlacePlayersLine(float x1, float z1, float x2, float z2, float distanceVariation, float spacingVariation) => Record(nameof(PlacePlayersLine), x1, z1, x2, z2, distanceVariation, spacingVariation);

    /// <summary>Builds every area declared and not built yet.</summary>
    public static void BuildAllAreas()
    {
        foreach (Area area in MapHost.Unbuilt.ToArray())
        {
            area.Build();
        }
    }

    /// <summary>The built area of this name, or null.</summary>
    public static Area FindArea(string name)
    {
        Area area;
        return MapHost.Areas.TryGetValue(name, out area) ? area : null;
    }

    public static bool IsPlayerHuman(int player) => MapHost.Players[player - 1].Human;
    public static bool IsPlayerSpectator(int player) => MapHost.Players[player - 1].Spectator;
    public static string GetPlayerCiv(int player) => MapHost.Players[player - 1].Civ;

    public static string ExternObjGetArea(int i) => MapHost.ExternalObjects[i].Area;
    public static int ExternObjGetTeam(int i) => MapHost.ExternalObjects[i].Team;
    public static string ExternObjGetData(int i) => MapHost.ExternalObjects[i].Data;
    public static bool ExternObjGetForceToCenter(int i) => MapHost.ExternalObjects[i].ForceToCenter;
    public static string ExternObjGetType(int i) => MapHost.ExternalObjects[i].Type;
    public static string ExternObjGetName(int i) => MapHost.ExternalObjects[i].Name;
    public static int ExternObjGetCount(int i) => MapHost.ExternalObjects[i].Count;
    public static bool ExternObjGetUseQuestTargetIndicator(int i) => MapHost.ExternalObjects[i].UseQuestTargetIndicator;
    public static GroupingRotationType ExternObjGetGroupingRotationType(int i) => MapHost.ExternalObjects[i].RotationType;
    public static bool ExternObjGetGroupingRotateUnitOrientations(int i) => MapHost.ExternalObjects[i].RotateUnitOrientations;

    public static int CreateArmy(int player, string name)
    {
        Record(nameof(CreateArmy), player, name);
        return ++MapHost.NextID;
    }

    public static void AddUnitsToArmy(int player, int army, int objectDefID) => Record(nameof(AddUnitsToArmy), player, army, objectDefID);

    /// <summary>A new trigger starts with the condition "Always"; the calls after it fill it in.</summary>
    public static int CreateTrigger(string name, bool active = true, bool runImmediately = false, bool loop = false, int priority = 0, bool flag5 = false, bool flag6 = false)
    {
        int id = ++MapHost.TriggerCount;
        MapHost.Print("Trigger " + id + " " + MapHost.Call(name, new object[] { active, runImmediately, loop, priority, flag5, flag6 }) + " condition Always");
        return id;
    }

    public static void RemoveTriggerCondition(string condition) => Part(nameof(RemoveTriggerCondition), condition);

    public static string GetTriggerLocationString(float xMeters, float zMeters) => MapHost.Text(xMeters) + "," + MapHost.Text(zMeters);

    public static void TriggerCondition_Timer(float seconds) => Part(nameof(TriggerCondition_Timer), seconds);
    public static void TriggerCondition_ArmyDistanceToPoint(int player, int army, string location, string op, float distance) => Part(nameof(TriggerCondition_ArmyDistanceToPoint), player, army, location, op, distance);
    public static void TriggerCondition_PercentDamaged(int unit, string op, float percent) => Part(nameof(TriggerCondition_PercentDamaged), unit, op, percent);
    public static void TriggerCondition_QuestVarCheck(string questVar, string op, int value) => Part(nameof(TriggerCondition_QuestVarCheck), questVar, op, value);
    public static void TriggerCondition_PlayerUnitCount(int player, string unitType, string op, int count) => Part(nameof(TriggerCondition_PlayerUnitCount), player, unitType, op, count);

    public static void TriggerEffect_ArmyDeploy(int player, int army, string unitType, string location, int count, string flag) => Part(nameof(TriggerEffect_ArmyDeploy), player, army, unitType, location, count, flag);
    public static void TriggerEffect_ArmyDestroy(int player, int army) => Part(nameof(TriggerEffect_ArmyDestroy), player, army);
    public static void TriggerEffect_ArmyGarrison(int player, int army, int unit, int triggerID) => Part(nameof(TriggerEffect_ArmyGarrison), player, army, unit, triggerID);
    public static void TriggerEffect_ArmyMove(int player, int army, string location, string flag, int value = 0) => Part(nameof(TriggerEffect_ArmyMove), player, army, location, flag, value);
    public static void TriggerEffect_DamageUnitPercent(int unit, float percent) => Part(nameof(TriggerEffect_DamageUnitPercent), unit, percent);
    public static void TriggerEffect_Destroy(int unit) => Part(nameof(TriggerEffect_Destroy), unit);
    public static void TriggerEffect_DisableTrigger(int triggerID) => Part(nameof(TriggerEffect_DisableTrigger), triggerID);
    public static void TriggerEffect_FireEvent(int triggerID) => Part(nameof(TriggerEffect_FireEvent), triggerID);
    public static void TriggerEffect_FlareMinimap(int player, float seconds, string location, string flag) => Part(nameof(TriggerEffect_FlareMinimap), player, seconds, location, flag);
    public static void TriggerEffect_QuestObjectiveComplete(int questID, string objective) => Part(nameof(TriggerEffect_QuestObjectiveComplete), questID, objective);
    public static void TriggerEffect_QuestVarModify(string questVar, string op, int value) => Part(nameof(TriggerEffect_QuestVarModify), questVar, op, value);
    public static void TriggerEffect_QuestVarSet(string questVar, int value) => Part(nameof(TriggerEffect_QuestVarSet), questVar, value);
    public static void TriggerEffect_SetTechStatus(int player, int techID, int status) => Part(nameof(TriggerEffect_SetTechStatus), player, techID, status);
    public static void TriggerEffect_SetUnitLegendary(int player, string unitType, string attackType) => Part(nameof(TriggerEffect_SetUnitLegendary), player, unitType, attackType);
    public static void TriggerEffect_SetNuggetStrength(float hitpoints, float meleeDps, float rangedDps) => Part(nameof(TriggerEffect_SetNuggetStrength), hitpoints, meleeDps, rangedDps);

    static void Record(string name, params object[] args) => MapHost.Print(MapHost.Call(name, args));

    // A condition or effect of the trigger created last.
    static void Part(string name, params object[] args) => MapHost.Print("  " + MapHost.Call(name, args));
}
