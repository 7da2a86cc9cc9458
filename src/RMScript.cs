/*
 * Holds the state and tuning values of a random map script: starting resource amounts in five
 * tiers, spacing distances for placement constraints, shared placement classes and constraints,
 * and static unit and tech tables. The methods shown build one start area for each eligible player
 * and place externally described quest objects into areas found by name. PlaceExternalObjects
 * skips any object whose area FindArea cannot find. The player areas must therefore be built
 * before objects aimed at "PlayerN" areas are placed. CreatePlayerAreas also marks those names for
 * centre placement, and PlaceExternalObjects reads that marking back.
 */
using System.Collections.Generic;

public partial class RMScript : RandomMap {
	private bool isMapSkirmish;

	private bool isTerrainPickerInitialized;

	private TerrainData selectedData;

	private string region;

	private string questMapSize;

	private int m_NextNuggetIndex;

	private bool areNuggetsLegendary;

	private bool m_TODStarted;

	private static Dictionary<string, int> dTechList;

	private int m_TechStatusInactive;

	private static string[] m_CivPrefixArray;

	private static string[] m_CivNameArray;

	private static Dictionary<string, int> m_COMMON_UNITS;

	private static Dictionary<string, int>[] m_CUSTOM_UNITS;

	private static List<FactoryTechInfo>[] m_MILITARY_FACTORIES;

	private static List<UnitTechInfo>[] m_MILITARY_UNITS;

	private static string[,] m_SKIRMISH_GUARD_UNITS;

	private static string[] m_SKIRMISH_HIGH_RESOURCES_UNIT;

	private static string[] m_CONVERTING_PRIEST_UNITS;

	private static string[] m_CUSTOM_SURVIVAL_UNIT;

	private static string[] m_CUSTOM_SIEGE_BUILDING;

	private static string[] m_CUSTOM_SIEGE_UNIT;

	private static List<Dictionary<string, int>> m_NODE_CAPTURE_UNITS;

	private static string[] m_WALL_UNITS;

	private static List<MiscTechInfo>[] m_MISC_TECH;

	private static Dictionary<string, List<int>> dAdvisorList;

	private static List<MilestoneTechInfo>[] m_MILESTONE_TECH;

	private bool _gtInitComplete;

	private bool _gtPreInitComplete;

	/// <summary>
	/// Starting resource amounts come in five tiers, from very low to very high, with food, wood
	/// and gold in each tier; stone is zero in every tier.
	/// </summary>
	private const float cVeryLowFoodCount = 50f;

	private const float cVeryLowWoodCount = 50f;

	private const float cVeryLowGoldCount = 50f;

	private const float cVeryLowStoneCount = 0f;

	private const float cLowFoodCount = 75f;

	private const float cLowWoodCount = 100f;

	private const float cLowGoldCount = 50f;

	private const float cLowStoneCount = 0f;

	private const float cStandardFoodCount = 200f;

	private const float cStandardWoodCount = 200f;

	private const float cStandardGoldCount = 150f;

	private const float cStandardStoneCount = 0f;

	private const float cHighFoodCount = 600f;

	private const float cHighWoodCount = 800f;

	private const float cHighGoldCount = 600f;

	private const float cHighStoneCount = 0f;

	private const float cVeryHighFoodCount = 1200f;

	private const float cVeryHighWoodCount = 1200f;

	private const float cVeryHighGoldCount = 1200f;

	private const float cVeryHighStoneCount = 0f;

	/// <summary>
	/// These are the distance values fed to the placement constraints further down, and each name
	/// pairs the placed thing with what it keeps clear of.
	/// </summary>
	private const float cAvoidAllDist = 2f;

	private const float cAvoidWaterDist = 10f;

	private const float cBigForestAvoidWaterDist = 25f;

	private const float cOuterForestAvoidWaterDist = 70f;

	private const float cAvoidLandDist = 3f;

	private const float cAvoidCliffDist = 30f;

	private const float cForestAvoidCliffDist = 25f;

	private const float cOasisForestPlayerGroupingDist = 30f;

	private const float cQuestTargetFarDist = 30f;

	private const float cCliffPlayerGroupingDist = 50f;

	private const float cPlayerGroupingDist = 5f;

	private const float cMediumPlayerDist = 25f;

	private const float cMinePlayerDist = 45f;

	private const float cForestVsResourcesDist = 4f;

	private const float cCliffVsCliffDist = 15f;

	private const float cCliffVsForestDist = 50f;

	private const float cOuterForestVsForestDist = 50f;

	private const float cDeerVsGoldDist = 5f;

	private const float cDeerVsGoldBufferDist = 10f;

	private const float cDeerVsStoneDist = 5f;

	private const float cDeerVsStoneBufferDist = 10f;

	private const float cDeerVsTreeDist = 6f;

	private const float cDeerVsTreeBufferDist = 10f;

	private const float cLakeVsLakeDist = 40f;

	private const float cBerryVsBerryDist = 40f;

	private const float cFishNearShoreDist = 6f;

	private const float cFarPlayerGroupingDist = 30f;

	private const float cMinesAvoidPlayers = 30f;

	private const float cMinesAvoidPlayersMapFactor = 5f;

	private const float cAvoidForestDist = 5f;

	private const float cAvoidHillDist = 35f;

	private const float cBerryVsForestDist = 10f;

	private const float cBigForestVsBigForestDist = 100f;

	private const float cCliffAvoidWaterDist = 70f;

	private const float cDangerousVsDangerousDist = 60f;

	private const float cDangerousVsForestDist = 10f;

	private const float cDeerPlayerGroupingConstraint = 30f;

	private const float cDeerVsDeerDist = 40f;

	private const float cFarPlayerConstraintDist = 60f;

	private const float cFishVsFishDist = 16f;

	private const float cForestAvoidWaterDist = 0f;

	private const float cForestPlayerGroupingConstraintDist = 60f;

	private const float cForestVsForestDist = 50f;

	private const float cGoldVsGoldDist = 75f;

	private const float cPlayerConstraintDist = 30f;

	private const float cPredatorVsForestDist = 10f;

	private const float cPredatorVsPredatorDist = 80f;

	private const float cQuestTargetConstraintDist = 5f;

	private const float cShortAvoidCliffDist = 2f;

	private const float cStoneVsStoneDist = 75f;

	/// <summary>
	/// The forest, hill, Island and path classes are created with each instance, while the other
	/// class fields stay null until they are assigned.
	/// </summary>
	private Class mClassPlayer;

	private Class mClassCliff;

	private Class mClassForest = new Class("forest");

	private Class mQuestTargetClass;

	private Class mClassHill = new Class("hill");

	private Class mClassIsland = new Class("Island");

	private Class mClassLake;

	private Class mClassMineCluster;

	private Class mClassSpawner;

	private Class mClassPath = new Class("path");

	private Class mClassDangerousAndHerdable;

	/// <summary>
	/// Every constraint field starts null, so it has to be set before any placement uses it.
	/// </summary>
	private Constraint mAvoidAll;

	private Constraint mAvoidWater;

	private Constraint mCliffAvoidWater;

	private Constraint mForestAvoidWater;

	private Constraint mOuterForestAvoidWater;

	private Constraint mAvoidLand;

	private Constraint mAvoidCliff;

	private Constraint mShortAvoidCliff;

	private Constraint mPlayerConstraint;

	private Constraint mQuestTargetConstraint;

	private Constraint mQuestTargetConstraintFar;

	private Constraint mCliffPlayerGroupingConstraint;

	private Constraint mForestPlayerGroupingConstraint;

	private Constraint mOasisForestPlayerGroupingConstraint;

	private Constraint mFarPlayerConstraint;

	private Constraint mMediumPlayerConstraint;

	private Constraint mForestVsResources;

	private Constraint mLakeVsLake;

	private Constraint mCliffVsForest;

	private Constraint mOuterForestVsForest;

	private Constraint mForestVsForest;

	private Constraint mBigForestVsBigForest;

	private Constraint mGoldVsGold;

	private Constraint mStoneVsStone;

	private Constraint mAvoidHills;

	private Constraint mDeerVsDeer;

	private Constraint mDeerVsGold;

	private Constraint mDeerVsStone;

	private Constraint mDeerVsTree;

	private Constraint mBerryVsBerry;

	private Constraint mBerryVsForest;

	private Constraint mPredatorVsPredator;

	private Constraint mPredatorVsForest;

	private Constraint mDangerousVsDangerous;

	private Constraint mDangerousVsForest;

	private Constraint mFishVsFish;

	private Constraint mFishNearShore;

	private Constraint mFishAvoidEdgeOfMap;

	private Constraint mAvoidForest;

	private Constraint mInsideOasis;

	private Constraint mDeerPlayerGroupingConstraint;

	private Constraint mCliffVsCliff;

	private Constraint mForestAvoidCliff;

	private Constraint mBigForestAvoidWater;

	private Constraint mInsideCanyon;

	private Constraint mMinePlayerGroupingConstraint;

	private Constraint mMinesAvoidPlayers;

	private Area mForest;

	private Area mBigCliff;

	private int m_FailCount;

	/// <summary>
	/// Walks every external object index and makes an ObjectDef or a Grouping for each usable
	/// entry, keyed by its name. It places count copies of each, either at the area's location or
	/// anywhere in the area. Definitions are returned even when nothing of them was placed.
	/// </summary>
	private ExternalObjectSet PlaceExternalObjects(Class questTargetClass, float clusterDistance) {
		ExternalObjectSet result = new ExternalObjectSet();
		result.ObjectList = new Dictionary<string, ObjectDef>();
		result.GroupingList = new Dictionary<string, Grouping>();
		for (int i = 0; i < cNumberExternalObjects; i++) {
			string areaType = ExternObjGetArea(i);
			Area area = FindArea(areaType);
			// An object whose area name matches no area is skipped without any notice and leaves
			// no entry in the result.
			if (area == null) {
				continue;
			}
			int team = ExternObjGetTeam(i);
			// A negative team marks the object as unusable here, so it is skipped.
			if (team < 0) {
				continue;
			}
			string data = ExternObjGetData(i);
			// An entry with empty data produces neither a definition nor a placement.
			if (data != "") {
				List<Constraint> constraints = null;
				// If the area has no constraint list, TryGetValue leaves this null, and both
				// branches check for null before use.
				mQuestTargetConstraints.TryGetValue(areaType, out constraints);
				// A forced centre always wins; otherwise the area's default applies, and an area
				// missing from that dictionary leaves it false.
				bool placeAtCenter = ExternObjGetForceToCenter(i);
				if (!placeAtCenter) {
					mQuestTargetPlaceAtCenter.TryGetValue(areaType, out placeAtCenter);
				}
				string type = ExternObjGetType(i);
				string objectName = ExternObjGetName(i);
				// Type strings other than "proto" and "group" fall through and produce nothing.
				if (type == "proto") {
					ObjectDef objDef = new ObjectDef(objectName);
					// Dictionary.Add throws on a duplicate key, so two proto entries with the same
					// name stop the whole pass.
					result.ObjectList.Add(objectName, objDef);
					int count = ExternObjGetCount(i);
					// The definition was already recorded above, so an entry with a count of zero
					// is still returned, just never placed.
					if (count > 0) {
						if (ExternObjGetUseQuestTargetIndicator(i)) {
							objDef.SetQuestTargetIndicator("Effects\\GamePlay\\Highlight\\Highlight.xml");
						}
						// The result of AddItem gates the class, the constraints and the
						// placement; on false the definition stays listed but unplaced.
						if (objDef.AddItem(data, 1, clusterDistance)) {
							if (questTargetClass != null) {
								objDef.AddToClass(questTargetClass);
							}
							if (constraints != null) {
								foreach (Constraint constraint in constraints) {
									objDef.AddConstraint(constraint);
								}
							}
							// For example, an entry targeting "Player1" after CreatePlayerAreas
							// has run gets PlaceAtAreaLoc even when its own force flag is off.
							if (placeAtCenter) {
								objDef.PlaceAtAreaLoc(team, area, count);
							} else {
								objDef.PlaceInArea(team, area, count);
							}
						}
					}
				} else if (type == "group") {
					Grouping group = new Grouping(objectName, data);
					// Off-map placement is allowed before the grouping is recorded, so this
					// applies whatever the count is.
					group.SetGroupingPlaceOffMapOK(true);
					// As with proto entries, a duplicate group name makes Add throw.
					result.GroupingList.Add(objectName, group);
					int count = ExternObjGetCount(i);
					if (count > 0) {
						if (questTargetClass != null) {
							group.AddToClass(questTargetClass);
						}
						// Rotation behaviour comes from the external entry for each group rather
						// than from a fixed value.
						group.SetRotationType(ExternObjGetGroupingRotationType(i));
						group.SetRotateUnitOrientations(ExternObjGetGroupingRotateUnitOrientations(i));
						if (constraints != null) {
							foreach (Constraint constraint in constraints) {
								group.AddConstraint(constraint);
							}
						}
						if (placeAtCenter) {
							group.PlaceAtAreaLoc(team, area, count);
						} else {
							group.PlaceInArea(team, area, count);
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Builds one single-blob area at each eligible player's start location. Names run Player1,
	/// Player2 and so on over eligible players only, so a skipped player shifts the numbering. For
	/// example, with ignoreAI and an AI player 1 and human players 2 and 3, player 2 gets "Player1"
	/// and player 3 gets "Player2".
	/// </summary>
	private void CreatePlayerAreas(Class playerAreaClass, int tiles, bool debug, bool ignoreAI) {
		int count = 1;
		// The tile count is converted to a map fraction once; minimum and maximum size are the
		// same, so every area aims at exactly that size.
		float percent = AreaTilesToFraction(tiles);
		// The loop starts at 1, so index 0 never gets an area.
		for (int i = 1; i < cNumberPlayers; i++) {
			// With ignoreAI set, only human players get an area.
			if (ignoreAI && !IsPlayerHuman(i)) {
				continue;
			}
			if (IsPlayerSpectator(i)) {
				continue;
			}
			Area playerArea = new Area("Player" + count);
			// count moves on right after naming, which is why the name is rebuilt below with count
			// - 1.
			count++;
			playerArea.SetAsPlayersArea(i);
			playerArea.SetSize(percent, percent);
			playerArea.AddToClass(playerAreaClass);
			// Full coherence and exactly one blob keep each start area a single solid region.
			playerArea.SetCoherence(1f);
			if (debug) {
				// Debug mode paints the area with a visible tile so its extent can be seen on the
				// map.
				playerArea.SetTerrainType("greek\\citytile01_df");
			}
			playerArea.SetMinBlobs(1);
			playerArea.SetMaxBlobs(1);
			playerArea.SetToPlayerLoc(i);
			// Build failures are not reported, so an area that cannot reach its size goes
			// unnoticed.
			playerArea.SetWarnFailure(false);
			playerArea.SetQuest(true);
			playerArea.Build();
			// Sets centre placement as the default for quest objects whose area type is the name of
			// this start area.
			SetQuestTargetPlaceAtCenter("Player" + (count - 1), true);
		}
	}

	/// <summary>
	/// Same as the four-argument form with ignoreAI on, so only human players get areas.
	/// </summary>
	private void CreatePlayerAreas(Class playerAreaClass, int tiles, bool debug) {
		CreatePlayerAreas(playerAreaClass, tiles, debug, true);
	}

	/// <summary>
	/// Same as the four-argument form with debug off and ignoreAI on.
	/// </summary>
	private void CreatePlayerAreas(Class playerAreaClass, int tiles) {
		CreatePlayerAreas(playerAreaClass, tiles, false, true);
	}
}
