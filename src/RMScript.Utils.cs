using System.Collections.Generic;

// The RM script's helpers: quest targets, the terrain picker, civ units, legendary players, player
// tiers and nuggets.
public partial class RMScript : RandomMap {
	public enum UnitClassType {
		Infantry,
		Siege,
		Ship
	}

	public enum UnitRoleType {
		Basic,
		AntiCavalry,
		RangedSiege
	}

	public enum UnitAttackInfo {
		Melee,
		Ranged
	}

	/// <summary>
	/// The civs a player can have, in the row order of the m_TechData_* tables, and each civ's
	/// military. Unit names are given without the civ prefix.
	/// </summary>
	static RMScript() {
		m_CivNameArray = new string[] { "Greek", "Egyptian", "Celtic", "Persian", "Babylonian", "Norse", "Roman", "Assyrian" };
		m_CivPrefixArray = new string[] { "GR", "EG", "CE", "PE", "BA", "NO", "RO", "AS" };
		m_MILITARY_UNITS = new List<UnitTechInfo>[] {
			CivMilitary("Mil_Hoplite", "Mil_Archer", "Mil_Ballista", "Mil_Trireme"),
			CivMilitary("Mil_Spearman", "Mil_Archer", "Mil_Catapult", "Mil_WarGalley"),
			CivMilitary("Mil_Spearman", "Mil_Slinger", "Mil_Catapult", "Mil_WarGalley"),
			CivMilitary("Mil_Spearman", "Mil_Archer", "Mil_Catapult", "Mil_WarGalley"),
			CivMilitary("Mil_Spearman", "Mil_Archer", "Mil_Catapult", "Mil_WarGalley"),
			CivMilitary("Mil_Spearman", "Mil_Archer", "Mil_Catapult", "Mil_Longship"),
			CivMilitary("Mil_Spearman", "Mil_Archer", "Mil_Ballista", "Mil_WarGalley"),
			CivMilitary("Mil_Spearman", "Mil_Archer", "Mil_Catapult", "Mil_WarGalley")
		};
	}

	private static List<UnitTechInfo> CivMilitary(string antiCavalry, string archer, string siege, string ship) {
		return new List<UnitTechInfo>() {
			new UnitTechInfo(antiCavalry, UnitClassType.Infantry, UnitRoleType.AntiCavalry, UnitAttackInfo.Melee),
			new UnitTechInfo(archer, UnitClassType.Infantry, UnitRoleType.Basic, UnitAttackInfo.Ranged),
			new UnitTechInfo(siege, UnitClassType.Siege, UnitRoleType.RangedSiege, UnitAttackInfo.Ranged),
			new UnitTechInfo(ship, UnitClassType.Ship, UnitRoleType.Basic, UnitAttackInfo.Ranged)
		};
	}

	// Per area type: the constraints and the centre placement default of its quest objects.
	private Dictionary<string, List<Constraint>> mQuestTargetConstraints = new Dictionary<string, List<Constraint>>();

	private Dictionary<string, bool> mQuestTargetPlaceAtCenter = new Dictionary<string, bool>();

	private int _gtPlayerTierIndex;

	private void AddQuestTargetConstraint(string areaType, Constraint constraint) {
		List<Constraint> constraints;
		if (!mQuestTargetConstraints.TryGetValue(areaType, out constraints)) {
			constraints = new List<Constraint>();
			mQuestTargetConstraints.Add(areaType, constraints);
		}
		constraints.Add(constraint);
	}

	private void SetQuestTargetPlaceAtCenter(string areaType, bool placeAtCenter) {
		mQuestTargetPlaceAtCenter[areaType] = placeAtCenter;
	}

	/// <summary>
	/// Selects one of the map's terrain sets by name; the sets are listed on the first call.
	/// </summary>
	private TerrainData GetTerrain(string name) {
		if (!isTerrainPickerInitialized) {
			terrainList.Add("Greek Isles", new TerrainData() { Region = "Greek" });
			terrainList.Add("Greek Coast", new TerrainData() { Region = "Greek" });
			terrainList.Add("Greek Rocky", new TerrainData() { Region = "Greek" });
			isTerrainPickerInitialized = true;
		}
		selectedData = terrainList[name];
		region = selectedData.Region;
		RandomMap.Info("Terrain=" + name + " (" + region + ")");
		return selectedData;
	}

	/// <summary>
	/// The first unit of the player's civ with this class and role, with or without the civ
	/// prefix; an empty string when the civ has none.
	/// </summary>
	private string UtilsCH_GetCivUnitByClassAndRole(int player, UnitClassType unitClass, UnitRoleType role, bool withCivPrefix) {
		int civ = System.Array.IndexOf(m_CivNameArray, GetPlayerCiv(player));
		foreach (UnitTechInfo unit in m_MILITARY_UNITS[civ]) {
			if (unit.ClassType == unitClass && unit.RoleType == role) {
				return withCivPrefix ? m_CivPrefixArray[civ] + "_" + unit.Name : unit.Name;
			}
		}
		return "";
	}

	/// <summary>
	/// A new list of the prefixed names of the player's civ military with this attack type.
	/// </summary>
	private List<string> UtilsCH_GetMilitaryByAttackType(int player, UnitAttackInfo attack) {
		int civ = System.Array.IndexOf(m_CivNameArray, GetPlayerCiv(player));
		List<string> units = new List<string>();
		foreach (UnitTechInfo unit in m_MILITARY_UNITS[civ]) {
			if (unit.AttackInfo == attack) {
				units.Add(m_CivPrefixArray[civ] + "_" + unit.Name);
			}
		}
		return units;
	}

	/// <summary>
	/// A trigger that gives the player its civ's start tech and champion ages, in place of the
	/// plain ages where they differ, and makes the given melee and ranged units legendary.
	/// </summary>
	private void UtilsCT_makePlayerLegendary(int player, List<string> meleeUnits, List<string> rangedUnits) {
		int civ = System.Array.IndexOf(m_CivNameArray, GetPlayerCiv(player));
		CreateTrigger("UtilsCT_MakeLegendary" + m_CurrentCTTriggerIndex++, true, true);
		TriggerEffect_SetTechStatus(player, m_TechData_Start[civ], m_TechStatusActive);
		for (int age = 0; age < m_TechData_Age.GetLength(1); age++) {
			if (m_TechData_Age[civ, age] != m_TechData_ChampionAge[civ, age]) {
				TriggerEffect_SetTechStatus(player, m_TechData_Age[civ, age], m_TechStatusInactive);
			}
			TriggerEffect_SetTechStatus(player, m_TechData_ChampionAge[civ, age], m_TechStatusActive);
			// -1 means the civ has no dummy tech for this age.
			if (m_TechData_DummyAge[civ, age] >= 0) {
				TriggerEffect_SetTechStatus(player, m_TechData_DummyAge[civ, age], m_TechStatusActive);
			}
		}
		foreach (string unit in meleeUnits) {
			TriggerEffect_SetUnitLegendary(player, unit, UnitAttackInfo.Melee.ToString());
		}
		foreach (string unit in rangedUnits) {
			TriggerEffect_SetUnitLegendary(player, unit, UnitAttackInfo.Ranged.ToString());
		}
	}

	/// <summary>
	/// Makes the player legendary with its own civ's melee and ranged military.
	/// </summary>
	private void UtilsCT_makePlayerLegendary(int player) {
		UtilsCT_makePlayerLegendary(player, UtilsCH_GetMilitaryByAttackType(player, UnitAttackInfo.Melee), UtilsCH_GetMilitaryByAttackType(player, UnitAttackInfo.Ranged));
	}

	/// <summary>
	/// Finds the player's tier from the level the host gives: every _gtLevelsPerTier levels from
	/// _gtStartingPlayerLevel up to _gtMaxPlayerLevel are one tier. Runs once.
	/// </summary>
	private void UtilsGT_PreInit() {
		if (_gtPreInitComplete) {
			return;
		}
		int level = VariableGet<int>("PlayerLevel", _gtStartingPlayerLevel);
		level = System.Math.Min(System.Math.Max(level, _gtStartingPlayerLevel), _gtMaxPlayerLevel);
		_gtPlayerTierIndex = (level - _gtStartingPlayerLevel) / _gtLevelsPerTier;
		_gtPreInitComplete = true;
	}

	/// <summary>
	/// A trigger that publishes the tier under _gtPlayerTier and sets the nuggets' hit points and
	/// damage of that tier. Runs once, after UtilsGT_PreInit.
	/// </summary>
	private void UtilsGT_Init() {
		if (_gtInitComplete) {
			return;
		}
		UtilsGT_PreInit();
		CreateTrigger("UtilsGT_Tier" + _gtCurrentTrackingIndex++, true, true);
		TriggerEffect_QuestVarSet(_gtPlayerTier, _gtPlayerTierIndex);
		TriggerEffect_SetNuggetStrength(_gtNuggetHp[_gtPlayerTierIndex], _gtNuggetMeleeDps[_gtPlayerTierIndex], _gtNuggetRangedDps[_gtPlayerTierIndex]);
		_gtInitComplete = true;
	}

	/// <summary>
	/// Places the map's nuggets one by one, on land and away from players, quest targets and
	/// cliffs. Small maps get fewer and Large maps more, the size compared as Main compares it.
	/// </summary>
	private void GenerateNuggets(string mapSize, Class playerClass, Class questTargetClass, Class cliffClass, bool legendary) {
		areNuggetsLegendary = legendary;
		int nuggetCount = 8;
		if (System.String.Compare(mapSize, "Small", true) == 0) {
			nuggetCount = 6;
		} else if (System.String.Compare(mapSize, "Large", true) == 0) {
			nuggetCount = 12;
		}
		List<Constraint> constraints = new List<Constraint>() {
			new TerrainDistanceConstraint("nugget avoid water", "Land", false, cAvoidWaterDist),
			new ClassDistanceConstraint("nugget v player", playerClass, cFarPlayerConstraintDist),
			new ClassDistanceConstraint("nugget v quest target", questTargetClass, cQuestTargetConstraintDist),
			new ClassDistanceConstraint("nugget v cliff", cliffClass, cAvoidCliffDist)
		};
		for (int i = 0; i < nuggetCount; i++) {
			ObjectDef nugget = new ObjectDef("nugget" + m_NextNuggetIndex++);
			nugget.AddItem(areNuggetsLegendary ? "Nugget_Legendary" : "Nugget", 1, 0f);
			nugget.SetMinDistance(0f);
			nugget.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
			nugget.AddToClass(new Class("nuggets"));
			foreach (Constraint constraint in constraints) {
				nugget.AddConstraint(constraint);
			}
			nugget.PlaceAtLoc(0, 0.5f, 0.5f, 1);
		}
	}

	/// <summary>
	/// Builds a small area that keeps the constraints, at the given location or, for -1, where
	/// they allow, and places one legendary nugget in it, in nuggetClass. The area is tried up
	/// to tries times.
	/// </summary>
	private void placeLegendaryNugget(List<Constraint> constraints, Class nuggetClass, float xFraction, float zFraction, float minFraction, float maxFraction, int tries) {
		for (int attempt = 0; attempt < tries; attempt++) {
			Area area = new Area("legendaryNugget" + m_NextNuggetIndex);
			area.SetSize(minFraction, maxFraction);
			area.SetWarnFailure(false);
			if ((xFraction >= 0f) && (zFraction >= 0f)) {
				area.SetLocation(xFraction, zFraction);
			}
			foreach (Constraint constraint in constraints) {
				area.AddConstraint(constraint);
			}
			if (area.Build()) {
				ObjectDef nugget = new ObjectDef("nugget" + m_NextNuggetIndex++);
				nugget.AddItem("Nugget_Legendary", 1, 0f);
				nugget.AddToClass(nuggetClass);
				nugget.PlaceInArea(0, area, 1);
				return;
			}
		}
		RandomMap.Info("Failed to place a legendary nugget!");
	}
}
