// The map's own settings and tech tables, and legendary mode's shipwrecks and ballista attack.
public partial class RMScript : RandomMap {
    public System.Collections.Generic.Dictionary<string, TerrainData> terrainList = new System.Collections.Generic.Dictionary<string, TerrainData>();
    public System.Collections.Generic.Dictionary<TerrainPickerRegionType, AnimalCollective> animalList = new System.Collections.Generic.Dictionary<TerrainPickerRegionType, AnimalCollective>();
    private Class playerGroupingClass = new Class("player Grouping");
    private string m_PopupTextResourceBonus = "{61954}";
    private int m_CurrentCTTriggerIndex = 1001;
    private int m_CurrentCHTriggerIndex = 1001;
    private int m_TechStatusActive = 2;
    private int m_TechStatusObtainable = 1;
    private int[] m_TechData_Start = new int[] { 74, 113, 780, 833, 1916, 1420, 1576, 2364 };
    private int[,] m_TechData_Age = new int[,] { { 0, 1, 2 }, { 110, 111, 112 }, { 773, 774, 775 }, { 830, 831, 832 }, { 1917, 1918, 1919 }, { 1483, 1418, 1419 }, { 1573, 1574, 1575 }, { 2365, 2366, 2367 } };
    private int[,] m_TechData_ChampionAge = new int[,] { { 0, 1498, 1179 }, { 110, 111, 112 }, { 1777, 1499, 1181 }, { 1757, 1500, 1180 }, { 1917, 1992, 1993 }, { 1483, 1501, 1505 }, { 1744, 1646, 1648 }, { 2365, 2467, 2468 } };
    private int[,] m_TechData_DummyAge = new int[,] { { -1, -1, -1 }, { 442, 443, 444 }, { -1, -1, -1 }, { -1, -1, -1 }, { -1, -1, -1 }, { 1484, -1, -1 }, { -1, -1, -1 }, { -1, -1, -1 } };
    private int _gtCurrentTrackingIndex = 1001;
    private readonly int _gtLevelsPerTier = 5;
    private readonly int _gtMaxPlayerLevel = 40;
    private readonly float[] _gtNuggetHp = new float[] { 150.0f, 180.0f, 225.0f, 450.0f, 700.0f };
    private readonly float[] _gtNuggetMeleeDps = new float[] { 0.18f, 0.18f, 0.27f, 0.55f, 0.7f };
    private readonly float[] _gtNuggetRangedDps = new float[] { 0.15f, 0.15f, 0.27f, 0.55f, 0.7f };
    private readonly string _gtPlayerTier = "GT_PlayerTier";
    private readonly int _gtStartingPlayerLevel = 20;
    private string m_DefaultTerrain = "Greek Isles";
    private string m_MapSize = "Standard";
    private string m_MapType = "water";
    private int m_PlayerTiles = 53000;
    private int m_PlayerTilesS = 53000;
    private int m_PlayerTilesL = 53000;
    private int m_MapSizeMultiplier = 2;
    private int m_MapSizeMultiplierS = 2;
    private int m_MapSizeMultiplierL = 2;
    private Class m_classFortress = new Class("fortress");

    /// <summary>
    /// Places one wrecked boat and a stranded crew near a point and wires the triggers that let a
    /// repair send the boat away; returns 1 on success and 0 if either placement fails, so callers
    /// can count wrecks that exist.
    /// </summary>
    private int placeShipwreck(int uniqueID, int shipOwnerPlayerID, Vector<float> location, float radius, System.Collections.Generic.List<Constraint> shipConstraints, System.Collections.Generic.List<Constraint> shipCrewConstraints, string questVar) {
        // the wrecked warship object
        ObjectDef shipObj = new ObjectDef("wreckedShip"+uniqueID);
        shipObj.SetMinDistance(0.0f);
        shipObj.SetMaxDistance(radius);
        shipObj.AddItem("GR_Civ_UtilityBoat", 1, 0.0f);
        for (int i=0; i<shipConstraints.Count; ++i) {
            shipObj.AddConstraint(shipConstraints[i]);
        }
        // PlaceAtLoc takes map fractions, so the meter location is converted first; the boat may
        // land anywhere up to radius away, subject to shipConstraints.
        shipObj.PlaceAtLoc(shipOwnerPlayerID, XMetersToFraction(location.X), ZMetersToFraction(location.Z), 1);
        // Exactly one boat must be placed, because its unit ID and army are used by every trigger
        // below.
        if (shipObj.GetNumberUnitsPlaced() != 1) {
            Info("Failed to place the wrecked Ship!");
            return 0;
        }

        int shipID = shipObj.GetUnitPlaced(0);
        int shipArmy = CreateArmy(shipOwnerPlayerID, "wreckedShip"+uniqueID);
        AddUnitsToArmy(shipOwnerPlayerID, shipArmy, shipObj.mID);

        // the marooned mariners/stranded, shipwrecked seafarers
        ObjectDef shipCrewObj = new ObjectDef("maroonedMariners"+uniqueID);
        shipCrewObj.SetMinDistance(0.0f);
        shipCrewObj.SetMaxDistance(radius);
        // The crew size is random; they are spread 4 apart and held to the same radius around the
        // location.
        int numCrew = RandInt(1, 5);
        shipCrewObj.AddItem("Gr_Civ_Villager", numCrew, 4.0f);
        for (int i=0; i<shipCrewConstraints.Count; ++i) {
            shipCrewObj.AddConstraint(shipCrewConstraints[i]);
        }
        shipCrewObj.PlaceAtLoc(shipOwnerPlayerID, XMetersToFraction(location.X), ZMetersToFraction(location.Z), 1);
        // If no crew lands, the boat already on the map is removed through a trigger, so no wreck
        // is left without sailors to repair it.
        if (shipCrewObj.GetNumberUnitsPlaced() < 1) {
            Info("Failed to place the marooned mariners/stranded, shipwrecked seafarers!");
            // clean up
            // destroy the ship
            CreateTrigger("AbortShipwreckPlacement"+uniqueID, true, true);
            TriggerEffect_Destroy(shipID);
            return 0;
        }
        int shipCrewArmy = CreateArmy(shipOwnerPlayerID, "shipCrew"+uniqueID);
        AddUnitsToArmy(shipOwnerPlayerID, shipCrewArmy, shipCrewObj.mID);

        // This is a trigger that fires right away, damaging the ship to 95% so that
        // a repair removes the last 5%
        CreateTrigger("SetWreckedShip"+uniqueID, true, true, false, 4, false, false);
        // Damaging to 95% leaves the boat at 5% health, so a repair can bring it back to 0%
        // damage, which is what the repair trigger waits for.
        TriggerEffect_DamageUnitPercent(shipID, 95.0f);

        // Ship Movement trigger(s)
        Vector<float> newFixedPoint = new Vector<float>((float)System.Math.Round(XMetersToFraction(location.X)), (float)System.Math.Round(ZMetersToFraction(location.Z)));
        // The rounded fractions are turned back into meters, because the trigger location string
        // is built from meter coordinates.
        string triggerFixedPointName = GetTriggerLocationString(XFractionToMeters(newFixedPoint.X), ZFractionToMeters(newFixedPoint.Z));

        // Every 10 seconds this reissues the move order, so the boat keeps heading to the exit
        // point.
        int repeatMoveTriggerID = CreateTrigger("repeatShipMove"+uniqueID, false, false, true);
        TriggerCondition_Timer(10.0f);
        TriggerEffect_ArmyMove(shipOwnerPlayerID, shipArmy, triggerFixedPointName, "False", -1);

        // Once the boat army is within 10 of the exit point, it is destroyed and the repeating
        // move is switched off, which ends the loop.
        int removeTriggerID = CreateTrigger("removeShip"+uniqueID, false, false, true, 4, false, false);
        TriggerCondition_ArmyDistanceToPoint(shipOwnerPlayerID, shipArmy, triggerFixedPointName, "<=", 10.0f);
        TriggerEffect_ArmyDestroy(shipOwnerPlayerID, shipArmy);
        TriggerEffect_DisableTrigger(repeatMoveTriggerID);


        // The repeat and removal triggers are created first so their IDs exist here; this trigger
        // gives the first move order and then fires both of them.
        int stopMovingTriggerID = CreateTrigger("FixedShipLeaves"+uniqueID, false, false);
        TriggerEffect_ArmyMove(shipOwnerPlayerID, shipArmy, triggerFixedPointName, "False", -1);
        TriggerEffect_FireEvent(repeatMoveTriggerID);
        TriggerEffect_FireEvent(removeTriggerID);

        // This trigger responds to the ship being repaired.  Move it away, delete it, and
        // put a quest variable up so that we can exit per the objectives.
        RandomMap.CreateTrigger("Ship"+uniqueID+"WasFixed");
        TriggerCondition_PercentDamaged(shipID, "==",  0);
        TriggerEffect_QuestVarModify(questVar, "+", 1);
        TriggerEffect_ArmyGarrison(shipOwnerPlayerID, shipCrewArmy, shipID, stopMovingTriggerID);

        return 1;
    }


    /// <summary>
    /// Places two groups of units for player 6, each made of anti-cavalry infantry and ranged siege
    /// picked for that player's civ, in the two enemy areas.
    /// </summary>
    private void setupFlavorBallistaAttacks(Area allyArea, Area enemy1Area, Area enemy2Area) {
        // Set some ballistas and hoplites to start shooting at each other.
        int attackerPlayerID = 6;
        ObjectDef ballistaAttack1 = new ObjectDef("ballistaAttack1");
        // The first group is the smaller one, with 8 infantry and 2 siege; the second has 12 and
        // 6.
        ballistaAttack1.AddItem(UtilsCH_GetCivUnitByClassAndRole(attackerPlayerID, UnitClassType.Infantry, UnitRoleType.AntiCavalry, true), 8, cCliffVsCliffDist);
        ballistaAttack1.AddItem(UtilsCH_GetCivUnitByClassAndRole(attackerPlayerID, UnitClassType.Siege, UnitRoleType.RangedSiege, true), 2, cCliffVsCliffDist);
        ballistaAttack1.SetMinDistance(0.0f);
        // Both groups are placed within 10 of the area's location.
        ballistaAttack1.SetMaxDistance(10.0f);

        ObjectDef ballistaAttack2 = new ObjectDef("ballistaAttack2");
        ballistaAttack2.AddItem(UtilsCH_GetCivUnitByClassAndRole(attackerPlayerID, UnitClassType.Infantry, UnitRoleType.AntiCavalry, true), 12, cCliffVsCliffDist);
        ballistaAttack2.AddItem(UtilsCH_GetCivUnitByClassAndRole(attackerPlayerID, UnitClassType.Siege, UnitRoleType.RangedSiege, true), 6, cCliffVsCliffDist);
        ballistaAttack2.SetMinDistance(0.0f);
        ballistaAttack2.SetMaxDistance(10.0f);

        System.Collections.Generic.List<Area> enemyAreaList = new System.Collections.Generic.List<Area>(){enemy1Area, enemy2Area};
        // splitter is used as an index of 0 or 1, and 1-splitter picks the other area, so each
        // enemy area gets one group and which area gets the larger group is random.
        int splitter = RandInt(0, 1);
        ballistaAttack1.PlaceAtAreaLoc(attackerPlayerID, enemyAreaList[splitter], 1);
        ballistaAttack2.PlaceAtAreaLoc(attackerPlayerID, enemyAreaList[1-splitter], 1);
    }
}
