/*
 * Builds a water map with a central island, two enemy and two player islands at the ends of
 * randomly chosen segments, joins them with shallows, and then fills the land with quest areas,
 * fortresses, hills, forests, resources, wildlife and fish. Main drives the generation in a fixed
 * order: sizing and terrain, shared classes and constraints, islands, shallows, players, quest
 * areas, and then everything placed against those. PlaceFortresses receives the enemy segment
 * index from Main, so the fortresses line up with the enemy islands. When the IsLEGENDARY variable
 * is set, Main adds nugget, shipwreck, rescue-fleet and legendary-player steps and skips the
 * regular nugget pass. Progress is reported through SetStatusText fractions that rise from 0.01 to
 * 1.0.
 */
using System;
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
	/// <summary>
	/// The fixed names below feed the mix, forest, water, tree, fish and animal calls in Main, so
	/// changing one string changes every use of it.
	/// </summary>
	private string baseMix {
		get { return "GR_deveron"; }
	}

	private string forestType {
		get { return "Cyprus forest"; }
	}

	private string waterType {
		get { return "deep"; }
	}

	private string stragglerTreeType {
		get { return "Greek Cyprus"; }
	}

	private string fishType {
		get { return "GR_Med_Fish"; }
	}

	private string predatorType {
		get { return "MOT_Wolf"; }
	}

	private string huntableType {
		get { return "Ostrich"; }
	}

	private string dangerousType {
		get { return "cougar"; }
	}


	/// <summary>
	/// Upper bound for the wolf count per group: 2 with a multiplier of 1 and 4 with a multiplier
	/// of 2. Main rolls a number from 1 up to this value once.
	/// </summary>
	int suggestedPredatorNum {
		get { return 2 * m_MapSizeMultiplier; }
	}

	/// <summary>
	/// Rolls a fresh value on every read, one to three times the multiplier. Main reads it once, so
	/// every dangerous placement shares that single count.
	/// </summary>
	int suggestedDangerousTypeNum {
		get { return RandomMap.RandInt(1, 3) * m_MapSizeMultiplier; }
	}

	public override void Main()
	{
		// UtilsGT_PreInit runs before anything else. UtilsGT_Init runs only further down, after
		// the quest areas, fortresses and external objects exist.
		UtilsGT_PreInit();

		RandomMap.SetStatusText("", 0.01f);

		// The mapSize variable can override the stored size name. Small and Large match without
		// regard to case, and any other value keeps the tile total and multiplier already held in
		// the fields.
		m_MapSize = RandomMap.VariableGet("mapSize", m_MapSize);
		if (String.Compare(m_MapSize, "Small", true) == 0)
		{
			m_PlayerTiles = m_PlayerTilesS;
			m_MapSizeMultiplier = m_MapSizeMultiplierS;
		}
		else if (String.Compare(m_MapSize, "Large", true) == 0)
		{
			m_PlayerTiles = m_PlayerTilesL;
			m_MapSizeMultiplier = m_MapSizeMultiplierL;
		}

		// Calculate size based on total player tiles.
		int mapSize = (int)(2.0 * Math.Sqrt(m_PlayerTiles));

		// The side is twice the square root of the tile total, truncated. For example, 10000 tiles
		// gives a 200 by 200 map, which is 40000 tiles, four times the player tile total.
		RandomMap.Info("Map size=" + mapSize + "m x " + mapSize + "m");
		RandomMap.SetMapSize(mapSize, mapSize);

		// Picks the default terrain for this map.
		int defaultTerrainPicker = RandomMap.RandInt(0, 2);
		// A pick of 1 sets nothing, so the terrain stays at whatever m_DefaultTerrain already
		// held. Picks 0 and 2 override it before GetTerrain reads it.
		if (defaultTerrainPicker == 0)
		{
			m_DefaultTerrain = "Greek Coast";
		}
		else if (defaultTerrainPicker == 2)
		{
			m_DefaultTerrain = "Greek Rocky";
		}
		GetTerrain(m_DefaultTerrain);

		// Init map with this default terrain.
		RandomMap.InitializeAsWater(waterType, 2.0f, 1);

		// Set type, this is used for naval game type and water map
		RandomMap.SetMapType(m_MapType);

		// NOTE:  Don't add Ocean Water areas because
		// Naval nodes set that up.

		// Lighting
		int lightingPicker = RandomMap.RandInt(0, 2);
		// Each of the three picks maps to one lighting set, and the final else also catches any
		// value above 1.
		if (lightingPicker == 0)
		{
			RandomMap.SetLightingSet("Morning");
		}
		else if (lightingPicker == 1)
		{
			RandomMap.SetLightingSet("Noon");
		}
		else
		{
			RandomMap.SetLightingSet("Evening");
		}

		RandomMap.SetStatusText("", 0.1f);

		// Create Classes
		Class classPlayer = new Class("player");
		// These classes tag areas and objects so that later class distance constraints can keep
		// them apart. Placement order therefore matters: a class needs members before a constraint
		// on it has anything to avoid.
		Class classCliff = new Class("cliff");
		Class classForest = new Class("forest");
		Class classWater = new Class("Water");
		Class classQuestTargets = new Class("questTargets");
		Class classIsland = new Class("Island");
		Class classQuestArea = new Class("Quest area");

		Class classHill = new Class("hill");
		Class classNuggets = new Class("nuggets");

		// Constraints
		Constraint constraintAvoidAll = new TypeDistanceConstraint("avoid all", "all", cAvoidAllDist);
		// constraintAvoidWater and constraintOnLand differ only in the boolean on their 3 m Land
		// terrain check. The first is used by land objects, hills and quest areas A and B; the
		// second is used by both fish definitions.
		Constraint constraintAvoidWater = new TerrainDistanceConstraint("avoid water", "Land", false, 3.0f);
		Constraint constraintOnLand = new TerrainDistanceConstraint("land constraint", "Land", true, 3.0f);
		Constraint constraintAvoidForest = new ClassDistanceConstraint("avoid forest", classForest, cAvoidForestDist);
		Constraint constraintAvoidPlayer = new ClassDistanceConstraint("keep away from the player", classPlayer, 10.0f);
		// The 30 m player constraint applies only to predators, while berries use the 10 m one
		// above.
		Constraint constraintAvoidPlayerFar = new ClassDistanceConstraint("keep away from the player far", classPlayer, 30f);
		Constraint constraintQuest = new ClassDistanceConstraint("quest target constraint", classQuestTargets, cQuestTargetConstraintDist);
		Constraint constraintQuestAreaDistance = new ClassDistanceConstraint("avoid quest areas near each other", classQuestArea, cMinePlayerDist);
		Constraint constraintQuestFar = new ClassDistanceConstraint("quest target constraint far", classQuestTargets, cQuestTargetFarDist);

		Constraint constraintPlacedIslandsFar = new ClassDistanceConstraint("avoid placed islands", classIsland, 30f);
		Constraint constraintPlacedSmallIslandsFar = new ClassDistanceConstraint("avoid placed islands small", classIsland, 20f);
		Constraint constraintAvoidForestSmall = new ClassDistanceConstraint("small avoid forest", classForest, 3f);
		Constraint constraintAvoidNuggets = new ClassDistanceConstraint("avoidNuggets", classNuggets, 2f);

		// Avoidance Constraints
		Constraint avoidForestTreeConstraint = new TypeDistanceConstraint("forest", "resource", cForestVsResourcesDist);
		// All fortress avoidance constraints share one 4 m distance on m_classFortress.
		// PlaceFortresses fills that class before any of their users are placed.
		Constraint avoidForestFortressConstraint = new ClassDistanceConstraint("forest v fortress", m_classFortress, 4);
		Constraint avoidBerryFortressConstraint = new ClassDistanceConstraint("berry v fortress", m_classFortress, 4);
		Constraint avoidGoldFortressConstraint = new ClassDistanceConstraint("gold v fortress", m_classFortress, 4);
		Constraint avoidStoneFortressConstraint = new ClassDistanceConstraint("stone v fortress", m_classFortress, 4);
		Constraint avoidDeerFortressConstraint = new ClassDistanceConstraint("deer v fortress", m_classFortress, 4);
		Constraint avoidPredatorFortressConstraint = new ClassDistanceConstraint("predator v fortress", m_classFortress, 4);
		Constraint avoidDangerousFortressConstraint = new ClassDistanceConstraint("dangferous v fortress", m_classFortress, 4);


		// Forests keep 6 m from water, double the 3 m used by the other land objects.
		Constraint avoidWaterForestTreeConstraint = new TerrainDistanceConstraint("avoid water forest", "Land", false, 6.0f);
		Constraint forestVsForestConstraint = new ClassDistanceConstraint("forest vs forest", classForest, 25f);
		Constraint avoidGoldTypeConstraint = new TypeDistanceConstraint("gold vs gold", "MineGold", 40.0f);
		Constraint avoidStoneTypeConstraint = new TypeDistanceConstraint("stone vs stone", "MineStone", 40.0f);
		Constraint avoidDeerTypeConstraint = new TypeDistanceConstraint("deer vs deer", huntableType, 60.0f);
		Constraint avoidDeerGoldTypeConstraint = new TypeDistanceConstraint("deer vs gold", "gold", cDeerVsGoldDist);
		// Only the three deer constraints against gold, stone and trees get an extra buffer
		// distance, each taken from its own constant.
		avoidDeerGoldTypeConstraint.SetBufferDistance(cDeerVsGoldBufferDist);
		Constraint avoidDeerStoneTypeConstraint = new TypeDistanceConstraint("deer vs stone", "stone", cDeerVsStoneDist);
		avoidDeerStoneTypeConstraint.SetBufferDistance(cDeerVsStoneBufferDist);
		Constraint avoidDeerTypeTreeConstraint = new TypeDistanceConstraint("deer vs tree", "tree", cDeerVsTreeDist);
		avoidDeerTypeTreeConstraint.SetBufferDistance(cDeerVsTreeBufferDist);
		Constraint avoidHillHillConstraint = new ClassDistanceConstraint("hill v hill", classHill, 25f);
		Constraint avoidBerryTypeConstraint = new TypeDistanceConstraint("berry vs berry", "BerryBush", cBerryVsBerryDist);
		Constraint avoidFishTypeConstraint = new TypeDistanceConstraint("fish vs fish", "Resource_Fish", 40.0f);
		// This constraint caps distance instead of enforcing a minimum: shore fish may sit at most
		// cFishNearShoreDist from land.
		Constraint fishNearShore = new TerrainMaxDistanceConstraint("fish Near Shore", "Land", true, cFishNearShoreDist);
		Constraint avoidPredatorPredatorConstraint = new TypeDistanceConstraint("predator vs predator", predatorType, cPredatorVsPredatorDist);
		Constraint avoidPredatorForestConstraint = new ClassDistanceConstraint("predator vs forest", classForest, 5f);
		Constraint avoidDangerousDangerousConstraint = new TypeDistanceConstraint("dangerous vs dangerous", dangerousType, 40.0f);
		Constraint avoidDangerousForestConstraint = new ClassDistanceConstraint("dangerous vs forest", classForest, cDangerousVsForestDist);

		RandomMap.SetStatusText("", 0.3f);

		// Set up the segments of influence for the trigger randomization and definition.

		List<InfluenceSegment> randomSegments = new List<InfluenceSegment>();
		// Each segment holds two end points as map fractions; the first end feeds island A and the
		// second feeds island B. The first segment runs from (0.25, 0.25) to (0.75, 0.75), the
		// second crosses it, and the vertical one spans z 0.15 to 0.875 at x 0.5.
		InfluenceSegment diagonalSegment = new InfluenceSegment(0.25f, 0.25f, 0.75f, 0.75f);
		InfluenceSegment otherDiagonalSegment = new InfluenceSegment(0.25f, 0.75f, 0.75f, 0.25f);
		InfluenceSegment verticalSegment = new InfluenceSegment(0.5f, 0.15f, 0.5f, 0.875f);
		randomSegments.Add(diagonalSegment);
		randomSegments.Add(otherDiagonalSegment);
		randomSegments.Add(verticalSegment);

		// This index chooses the segment whose two ends hold the enemy islands, quest areas A and
		// B, and the fortresses.
		int enemySegment = RandomMap.RandInt(0, randomSegments.Count - 1);



		// Islands: Middle of Map
		Area centralIsland = new Area("center island");
		// The center island is larger than the four end islands (0.07 against 0.047). Unlike them,
		// it does not call SetObeyWorldCircleConstraint(false).
		centralIsland.SetSize(0.07f, 0.07f);
		centralIsland.SetBaseHeight(1.0f);
		centralIsland.SetHeightBlend(3);
		centralIsland.SetMix(baseMix);
		centralIsland.SetLocation(0.50f, 0.50f);
		centralIsland.SetElevationType(ElevationType.ELEVATION_NONE);
		centralIsland.SetElevationNoiseParams(0.01f, 7, 0.5f, 8.0f, 0.0f);
		centralIsland.SetElevationNoiseBias(1f);
		centralIsland.SetCoherence(0.40f);
		centralIsland.SetSmoothDistance(15);
		centralIsland.AddToClass(classIsland);
		// Every placed island joins classIsland and keeps 20 m from the other members of that
		// class.
		centralIsland.AddConstraint(constraintPlacedSmallIslandsFar);

		// Enemy Islands
		Area enemyIsland1 = new Area("Enemy A island");
		enemyIsland1.SetSize(0.047f, 0.047f);
		enemyIsland1.SetBaseHeight(1.0f);
		enemyIsland1.SetHeightBlend(3);
		enemyIsland1.SetMix(baseMix);
		// Both enemy islands sit on the two ends of the enemy segment and differ only in smoothing
		// distance, 20 against 25.
		enemyIsland1.SetLocation(randomSegments[enemySegment].xFraction1, randomSegments[enemySegment].zFraction1);
		enemyIsland1.SetElevationType(ElevationType.ELEVATION_NONE);
		enemyIsland1.SetElevationNoiseParams(0.01f, 7, 0.5f, 8.0f, 0.0f);
		enemyIsland1.SetElevationNoiseBias(1f);
		enemyIsland1.SetCoherence(0.30f);
		enemyIsland1.SetSmoothDistance(20);
		enemyIsland1.AddToClass(classIsland);
		enemyIsland1.AddConstraint(constraintPlacedSmallIslandsFar);
		enemyIsland1.SetObeyWorldCircleConstraint(false);

		Area enemyIsland2 = new Area("Enemy B Island");
		enemyIsland2.SetSize(0.047f, 0.047f);
		enemyIsland2.SetBaseHeight(1.0f);
		enemyIsland2.SetHeightBlend(3);
		enemyIsland2.SetMix(baseMix);
		enemyIsland2.SetLocation(randomSegments[enemySegment].xFraction2, randomSegments[enemySegment].zFraction2);
		enemyIsland2.SetElevationType(ElevationType.ELEVATION_NONE);
		enemyIsland2.SetElevationNoiseParams(0.01f, 7, 0.5f, 8.0f, 0.0f);
		enemyIsland2.SetElevationNoiseBias(1f);
		enemyIsland2.SetCoherence(0.30f);
		enemyIsland2.SetSmoothDistance(25);
		enemyIsland2.AddToClass(classIsland);
		enemyIsland2.AddConstraint(constraintPlacedSmallIslandsFar);
		enemyIsland2.SetObeyWorldCircleConstraint(false);


		// Player Islands
		int playerSegment = enemySegment;
		int randomNumber = RandomMap.RandInt(1, 100);
		RandomMap.Info("Random Chance is: " + randomNumber);

		switch (enemySegment)
		{
		case 0:
			// Example: with enemy segment 0, a roll of 42 (even) gives player segment 1, and a
			// roll of 17 gives segment 2.
			if (randomNumber % 2 == 0)
			{
				playerSegment = enemySegment + 1;
			}
			else
			{
				playerSegment = enemySegment + 2;
			}
			break;
		case 1:
			if (randomNumber % 2 == 0)
			{
				playerSegment = enemySegment + 1;
			}
			else
			{
				playerSegment = enemySegment - 1;
			}
			break;
		case 2:
			if (randomNumber % 2 == 0)
			{
				playerSegment = enemySegment - 1;
			}
			else
			{
				playerSegment = enemySegment - 2;
			}
			break;
		// This branch is reached only when the index is outside 0 to 2. In that case playerSegment
		// keeps the enemy value.
		default:
			RandomMap.Info("Something bad happened and the Random Segment was wrong");
			break;
		}

		// Player islands use the end points of the player segment but otherwise repeat the enemy
		// island settings.
		Area playerIsland1 = new Area("Player A island");
		playerIsland1.SetSize(0.047f, 0.047f);
		playerIsland1.SetBaseHeight(1.0f);
		playerIsland1.SetHeightBlend(3);
		playerIsland1.SetMix(baseMix);
		playerIsland1.SetLocation(randomSegments[playerSegment].xFraction1, randomSegments[playerSegment].zFraction1);
		playerIsland1.SetElevationType(ElevationType.ELEVATION_NONE);
		playerIsland1.SetElevationNoiseParams(0.01f, 7, 0.5f, 8.0f, 0.0f);
		playerIsland1.SetElevationNoiseBias(1f);
		playerIsland1.SetCoherence(0.30f);
		playerIsland1.SetSmoothDistance(20);
		playerIsland1.AddToClass(classIsland);
		playerIsland1.AddConstraint(constraintPlacedSmallIslandsFar);
		playerIsland1.SetObeyWorldCircleConstraint(false);

		Area playerIsland2 = new Area("Player B Island");
		playerIsland2.SetSize(0.047f, 0.047f);
		playerIsland2.SetBaseHeight(1.0f);
		playerIsland2.SetHeightBlend(3);
		playerIsland2.SetMix(baseMix);
		playerIsland2.SetLocation(randomSegments[playerSegment].xFraction2, randomSegments[playerSegment].zFraction2);
		playerIsland2.SetElevationType(ElevationType.ELEVATION_NONE);
		playerIsland2.SetElevationNoiseParams(0.01f, 7, 0.5f, 8.0f, 0.0f);
		playerIsland2.SetElevationNoiseBias(1f);
		playerIsland2.SetCoherence(0.30f);
		playerIsland2.SetSmoothDistance(25);
		playerIsland2.AddToClass(classIsland);
		playerIsland2.AddConstraint(constraintPlacedSmallIslandsFar);
		playerIsland2.SetObeyWorldCircleConstraint(false);


		// Builds the five islands defined above in one pass. The shallow connections below need
		// these areas already placed.
		RandomMap.BuildAllAreas();

		// Shallows between attack areas and center blob must be built first before placing players.

		Constraint shallowsOnWater = new TerrainMaxDistanceConstraint("shallowsOnWater", "water", true, 2f);
		List<Constraint> shallowsConstraints = new List<Constraint>() { shallowsOnWater };
		// Both connections list one pair of end islands with the center island between them. They
		// use the same width, height, coherence, smoothing and position variance.
		Connection centerToEnemyShallows = new Connection("Shallows 1");
		centerToEnemyShallows.AddArea(enemyIsland1);
		centerToEnemyShallows.AddArea(centralIsland);
		centerToEnemyShallows.AddArea(enemyIsland2);
		centerToEnemyShallows.SetType(ConnectionType.CONNECTION_SHALLOW, false, 1f);
		centerToEnemyShallows.SetWidth(7f, 0f);
		centerToEnemyShallows.SetBaseHeight(0.75f);
		centerToEnemyShallows.SetCoherence(0.7f);
		centerToEnemyShallows.SetSmoothDistance(15);
		centerToEnemyShallows.SetPositionVariance(10f);
		foreach (Constraint shallowsConstraint in shallowsConstraints) { centerToEnemyShallows.AddConstraint(shallowsConstraint); }
		centerToEnemyShallows.SetHeightBlend(2);
		centerToEnemyShallows.Build();

		Connection centerToPlayerShallows = new Connection("Shallows 2");
		centerToPlayerShallows.AddArea(playerIsland1);
		centerToPlayerShallows.AddArea(centralIsland);
		centerToPlayerShallows.AddArea(playerIsland2);
		centerToPlayerShallows.SetType(ConnectionType.CONNECTION_SHALLOW, false, 1f);
		centerToPlayerShallows.SetWidth(7f, 0f);
		centerToPlayerShallows.SetBaseHeight(0.75f);
		centerToPlayerShallows.SetCoherence(0.7f);
		centerToPlayerShallows.SetSmoothDistance(15);
		centerToPlayerShallows.SetPositionVariance(10f);
		foreach (Constraint shallowsConstraint in shallowsConstraints) { centerToPlayerShallows.AddConstraint(shallowsConstraint); }
		centerToPlayerShallows.SetHeightBlend(2);
		centerToPlayerShallows.Build();


		// Place Players in center
		RandomMap.SetPlacementTeam(0);
		// All team-0 players go on a short line along x from 0.4 to 0.6 at z 0.5, across the
		// center island.
		RandomMap.PlacePlayersLine(0.4f, 0.5f, 0.6f, 0.5f, 0f, 0f);

		RandomMap.SetStatusText("", 0.4f);

		// Quest Areas for the Forts.
		Area questArea1 = new Area("Quest_Area_A");
		// Quest areas A and B cover 150 tiles each at the ends of the enemy segment, the same
		// points as the enemy islands. Later code ties them to the water constraint and to the
		// legendary ballista and nugget steps.
		questArea1.SetQuest(true);
		questArea1.SetSize(RandomMap.AreaTilesToFraction(150), RandomMap.AreaTilesToFraction(150));
		questArea1.SetLocation(randomSegments[enemySegment].xFraction1, randomSegments[enemySegment].zFraction1);
		questArea1.SetCoherence(1.0f);
		questArea1.AddToClass(classQuestArea);
		questArea1.Build();
		Area questArea2 = new Area("Quest_Area_B");
		questArea2.SetQuest(true);
		questArea2.SetSize(RandomMap.AreaTilesToFraction(150), RandomMap.AreaTilesToFraction(150));
		questArea2.SetLocation(randomSegments[enemySegment].xFraction2, randomSegments[enemySegment].zFraction2);
		questArea2.SetCoherence(1.0f);
		questArea2.AddToClass(classQuestArea);
		questArea2.Build();

		// This 0.70 region at the center bounds the child quest areas C, D and E, which
		// CreateChildArea places inside it.
		Area playerQuestLimiter = new Area("MAP_SPAWN_LIMITER");
		playerQuestLimiter.SetSize(0.70f, 0.70f);
		playerQuestLimiter.SetCoherence(1.0f);
		playerQuestLimiter.SetLocation(0.5f, 0.5f);
		playerQuestLimiter.Build();

		Area playerSpawnQuestArea1 = playerQuestLimiter.CreateChildArea("Quest_Area_C");
		playerSpawnQuestArea1.SetQuest(true);
		// Each child area is 50 by 200 tiles, joins both the island and quest-area classes, and
		// keeps 30 m from islands and cMinePlayerDist from other quest areas. Later children must
		// therefore fit around the earlier ones.
		playerSpawnQuestArea1.SetSize(RandomMap.AreaTilesToFraction(50), RandomMap.AreaTilesToFraction(200));
		playerSpawnQuestArea1.SetCoherence(1.0f);
		playerSpawnQuestArea1.AddToClass(classIsland);
		playerSpawnQuestArea1.AddToClass(classQuestArea);
		playerSpawnQuestArea1.AddConstraint(constraintPlacedIslandsFar);
		playerSpawnQuestArea1.AddConstraint(constraintQuestAreaDistance);
		playerSpawnQuestArea1.Build();

		Area playerSpawnQuestArea2 = playerQuestLimiter.CreateChildArea("Quest_Area_D");
		playerSpawnQuestArea2.SetQuest(true);
		playerSpawnQuestArea2.SetSize(RandomMap.AreaTilesToFraction(50), RandomMap.AreaTilesToFraction(200));
		playerSpawnQuestArea2.SetCoherence(1.0f);
		playerSpawnQuestArea2.AddToClass(classIsland);
		playerSpawnQuestArea2.AddToClass(classQuestArea);
		playerSpawnQuestArea2.AddConstraint(constraintPlacedIslandsFar);
		playerSpawnQuestArea2.AddConstraint(constraintQuestAreaDistance);
		playerSpawnQuestArea2.Build();

		Area playerSpawnQuestArea3 = playerQuestLimiter.CreateChildArea("Quest_Area_E");
		playerSpawnQuestArea3.SetQuest(true);
		playerSpawnQuestArea3.SetSize(RandomMap.AreaTilesToFraction(50), RandomMap.AreaTilesToFraction(200));
		playerSpawnQuestArea3.SetCoherence(1.0f);
		playerSpawnQuestArea3.AddToClass(classIsland);
		playerSpawnQuestArea3.AddToClass(classQuestArea);
		playerSpawnQuestArea3.AddConstraint(constraintPlacedIslandsFar);
		playerSpawnQuestArea3.AddConstraint(constraintQuestAreaDistance);
		playerSpawnQuestArea3.Build();

		// Unlike C, D and E, Player1 has a fixed center location and no island distance
		// constraint. The rescue fleet later moves to its location.
		Area playerQuestArea4 = new Area("Player1");
		playerQuestArea4.SetQuest(true);
		playerQuestArea4.SetSize(RandomMap.AreaTilesToFraction(50), RandomMap.AreaTilesToFraction(200));
		playerQuestArea4.SetCoherence(1f);
		playerQuestArea4.SetLocation(0.5f, 0.5f);
		playerQuestArea4.AddToClass(classIsland);
		playerQuestArea4.AddToClass(classQuestArea);
		playerQuestArea4.AddConstraint(constraintQuestAreaDistance);
		playerQuestArea4.Build();

		//PlaceFortresses
		PlaceFortresses(enemySegment);

		// Add Quest area constraint
		AddQuestTargetConstraint("Quest_Area_A", constraintAvoidWater);
		AddQuestTargetConstraint("Quest_Area_B", constraintAvoidWater);

		//Generate external objects (i.e. Trigger objectives)
		PlaceExternalObjects(classQuestTargets, 0.0f);

		UtilsGT_Init();

		// LEGENDARY MODIFICATIONS

		bool isLegendary = RandomMap.VariableGet("IsLEGENDARY", false);

		// Legendary mode adds ballista attacks and two nuggets. Each nugget lies between 25 m and
		// cAvoidHillDist from one enemy quest area and carries a 10 m Water terrain constraint.
		if (isLegendary)
		{
			setupFlavorBallistaAttacks(playerQuestArea4, questArea1, questArea2);

			Constraint constraintNuggetsAwayFromWater = new TerrainDistanceConstraint("nuggetsAwayFromWater", "Water", true, 10f);

			Constraint constraintNuggetNearBaseA = new AreaMaxDistanceConstraint("nuggetNearBaseA", questArea1, cAvoidHillDist);

			Constraint constraintNuggetAwayFromBaseA = new AreaDistanceConstraint("nuggetAwayFromBaseA", questArea1, 25f);

			Constraint constraintNuggetNearBaseB = new AreaMaxDistanceConstraint("nuggetNearBaseB", questArea2, cAvoidHillDist);

			Constraint constraintNuggetAwayFromBaseB = new AreaDistanceConstraint("nuggetAwayFromBaseB", questArea2, 25f);

			// The two calls differ only in their constraint list, which chooses base A or base B.
			// Both tag the nugget with classNuggets, which later placements keep 2 m away from.
			placeLegendaryNugget(new List<Constraint>() { constraintNuggetNearBaseA, constraintNuggetAwayFromBaseA, constraintNuggetsAwayFromWater }, classNuggets, -1f, -1f, RandomMap.AreaTilesToFraction(130), RandomMap.AreaTilesToFraction(130), 6);

			placeLegendaryNugget(new List<Constraint>() { constraintNuggetNearBaseB, constraintNuggetAwayFromBaseB, constraintNuggetsAwayFromWater }, classNuggets, -1f, -1f, RandomMap.AreaTilesToFraction(130), RandomMap.AreaTilesToFraction(130), 6);
		}

		RandomMap.SetStatusText("", 0.5f);

		//Wrecked Ships
		TerrainMaxDistanceConstraint wreckedShipOnShore = new TerrainMaxDistanceConstraint("wreckedShipOnShore", "Land", false, 0.0f);

		// The box keeps wrecks between 0.005 and 0.995 of the map on both axes. Both constraint
		// sets go to placeShipwreck for every auxiliary island.
		BoxConstraint wreckedShipAwayFromMapEdge = new BoxConstraint("wreckedShipAwayFromMapEdge", 0.005f, 0.005f, 0.995f, 0.995f);

		List<Constraint> wreckedShipConstraintSet = new List<Constraint>();
		wreckedShipConstraintSet.Add(wreckedShipOnShore);
		wreckedShipConstraintSet.Add(wreckedShipAwayFromMapEdge);

		TerrainMaxDistanceConstraint shipCrewNearShore = new TerrainMaxDistanceConstraint("shipCrewNearShore", "Water", true, 5.0f);

		List<Constraint> shipCrewConstraintSet = new List<Constraint>();
		shipCrewConstraintSet.Add(shipCrewNearShore);

		// The counter trigger is created and its quest variable set to 0 before any shipwreck is
		// placed. The same name is passed to placeShipwreck and to the rescue trigger checks.
		string counterTriggerName = "rescueCounter";

		CreateTrigger(counterTriggerName, true, true);
		TriggerEffect_QuestVarSet(counterTriggerName, 0);


		// Sums the values placeShipwreck returns. The rescue triggers fire when the counter quest
		// variable equals this total, and they are created only when the total is above zero.
		int rescueCounterCheckValue = 0;
		// Add quest units

		if (isLegendary)
		{
			// Lists of units of the specified type
			List<string> meleePlayerUnitTypes = UtilsCH_GetMilitaryByAttackType(3, RMScript.UnitAttackInfo.Melee);
			List<string> rangedPlayerUnitTypes = UtilsCH_GetMilitaryByAttackType(3, RMScript.UnitAttackInfo.Ranged);
			// Add "extra" named unit types
			meleePlayerUnitTypes.Add("Npc_SP_Swordsman");
			rangedPlayerUnitTypes.Add("Npc_SP_Bowman");
			rangedPlayerUnitTypes.Add("Npc_SP_Flagship");
			rangedPlayerUnitTypes.Add("NPC_SP_CatapultShip");
			// Add Legendary Items

			UtilsCT_makePlayerLegendary(3, meleePlayerUnitTypes, rangedPlayerUnitTypes);

			UtilsCT_makePlayerLegendary(4, meleePlayerUnitTypes, rangedPlayerUnitTypes);

			UtilsCT_makePlayerLegendary(6);
		}

		//Create the auxiliary islands
		int auxiliaryIslandCount = 5;

		// Up to five extra islands of 400 to 500 tiles are placed inside the 0.05 to 0.95 box,
		// away from all objects and 20 m from other islands. A failed build gives no warning.
		BoxConstraint islandsAvoidEdges = new BoxConstraint("islandsAvoidEdges", .05f, 0.05f, 0.95f, 0.95f);

		for (int i = 0; i < auxiliaryIslandCount; i++)
		{
			Area auxIsleSingle = new Area("small islands" + i);
			auxIsleSingle.SetWarnFailure(false);
			auxIsleSingle.SetSize(RandomMap.AreaTilesToFraction(400), RandomMap.AreaTilesToFraction(500));
			auxIsleSingle.SetBaseHeight(4f);
			auxIsleSingle.SetHeightBlend(3);
			auxIsleSingle.SetMix(baseMix);
			auxIsleSingle.SetCoherence(0.3f);
			auxIsleSingle.SetSmoothDistance(10);
			auxIsleSingle.SetHeightBlend(3);
			auxIsleSingle.AddToClass(classIsland);
			auxIsleSingle.AddConstraint(constraintAvoidAll);
			auxIsleSingle.AddConstraint(islandsAvoidEdges);
			auxIsleSingle.AddConstraint(constraintPlacedSmallIslandsFar);

			// Five failed builds in a row end the loop early, and each successful build resets the
			// streak.
			if (auxIsleSingle.Build() == false)
			{
				// Failed
				m_FailCount++;
				if (m_FailCount >= 5)
				{
					// Bail out of loop
					break;
				}
			}
			else
			{
				// Clear fail count
				m_FailCount = 0;
			}

			// In legendary mode, each pass also places a shipwreck around the island's center. The
			// island's fraction location is converted to meters first.
			if (isLegendary)
			{
				Vector<float> islandLocation = new Vector<float>();
				float xIsland = 0f;
				float zIsland = 0f;
				auxIsleSingle.GetLocation(ref xIsland, ref zIsland);
				islandLocation.X = RandomMap.XFractionToMeters(xIsland);
				islandLocation.Z = RandomMap.ZFractionToMeters(zIsland);
				// A 500-tile island's radius and 10 m more reach past the shore.
				float wreckRadius = RandomMap.XFractionToMeters((float)Math.Sqrt(RandomMap.AreaTilesToFraction(500) / Math.PI)) + 10f;
				// The loop index i and the value 6 pass through to placeShipwreck unchanged, and
				// the value it returns raises the rescue target.
				rescueCounterCheckValue += placeShipwreck(i, 6, islandLocation, wreckRadius, wreckedShipConstraintSet, shipCrewConstraintSet, counterTriggerName);

			}
		}

		// The rescue chain needs at least one counted rescue. With a total of 0, both triggers
		// would match as soon as the counter was set to 0.
		if (isLegendary && rescueCounterCheckValue > 0)
		{
			int myPlayer = 1;

			float xQuest1 = 0f;
			float zQuest1 = 0f;
			playerQuestArea4.GetLocation(ref xQuest1, ref zQuest1);

			// Each axis gets either 0.05 or 0.95, so the fleet starts in one of the four corners.
			// For example, rolls of 1 and 0 give (0.95, 0.05).
			Vector<float> rescueFleetLocation = new Vector<float>(0.05f, 0.05f);
			rescueFleetLocation.X += 0.9f * RandInt(0, 1);
			rescueFleetLocation.Z += 0.9f * RandInt(0, 1);
			int rescueFleet = CreateArmy(myPlayer, "rescueFleet");
			string nextObjective = VariableGet("tertiaryObjective", "");

			int questID = VariableGet<int>("QuestID", -1);

			// Completes the objective named by tertiaryObjective once the counter reaches the
			// total. In this call, QuestID defaults to -1.
			CreateTrigger("completeRescueObjective", true, false, false, 4, false, false);
			TriggerCondition_QuestVarCheck(counterTriggerName, "==", rescueCounterCheckValue);
			TriggerEffect_QuestObjectiveComplete(questID, nextObjective);

			// Fleet deployment also waits until 6 has no GR_Civ_UtilityBoat units left. It then
			// deploys player 1's basic ship type at the corner, flares that spot on the minimap,
			// and moves the fleet to Player1's location.
			CreateTrigger("sendRescueFleet", true, false);
			TriggerCondition_QuestVarCheck(counterTriggerName, "==", rescueCounterCheckValue);
			TriggerCondition_PlayerUnitCount(6, "GR_Civ_UtilityBoat", "==", 0);
			TriggerEffect_ArmyDeploy(myPlayer, rescueFleet, UtilsCH_GetCivUnitByClassAndRole(myPlayer, RMScript.UnitClassType.Ship, RMScript.UnitRoleType.Basic, true), RandomMap.GetTriggerLocationString(RandomMap.XFractionToMeters(rescueFleetLocation.X), RandomMap.ZFractionToMeters(rescueFleetLocation.Z)), 8, "False");
			TriggerEffect_FlareMinimap(myPlayer, 5f, RandomMap.GetTriggerLocationString(RandomMap.XFractionToMeters(rescueFleetLocation.X), RandomMap.ZFractionToMeters(rescueFleetLocation.Z)), "True");
			TriggerEffect_ArmyMove(myPlayer, rescueFleet, RandomMap.GetTriggerLocationString(RandomMap.XFractionToMeters(xQuest1), RandomMap.ZFractionToMeters(zQuest1)), "False"); // Move the fleet to the player's quest area
		}

		RandomMap.SetStatusText("", 0.6f);

		// Building hills

		for (int i = 0; i < 12; i++)
		{
			// Twelve hill attempts of 100 to 400 tiles, each made of two to four blobs. A failed
			// attempt gives no warning and does not stop the loop.
			Area hill = new Area("hill" + i);
			int hillSize = RandomMap.RandInt(100, 400);
			float hillFraction = RandomMap.AreaTilesToFraction(hillSize);
			hill.SetSize(hillFraction, hillFraction);
			hill.SetCoherence(RandomMap.RandFloat(0.7f, 0.9f));
			hill.SetSmoothDistance(RandomMap.RandInt(5, 10));
			hill.SetMinBlobs(2);
			hill.SetMaxBlobs(4);
			hill.SetMinBlobDistance(5.0f);
			hill.SetMaxBlobDistance(cCliffVsCliffDist);

			// The height ceiling grows linearly with size: 100 tiles gives 2, 250 gives 3 and 400
			// gives 4. The actual height is a random pick between 2 and that ceiling, so a
			// 100-tile hill has no spread.
			float elevation = 2.0f + 2.0f * ((hillSize - 100) / 300.0f);
			float heightVariation = RandomMap.RandFloat(2.0f, elevation);
			hill.SetBaseHeight(heightVariation);
			hill.SetElevationType(ElevationType.ELEVATION_BUMPS);
			hill.SetElevationEdgeFalloffDist(6.0f);
			hill.SetElevationRelative(true);
			hill.SetHeightBlend(2);
			hill.SetWarnFailure(false);
			hill.AddConstraint(avoidHillHillConstraint);
			hill.AddConstraint(constraintAvoidWater);
			hill.AddConstraint(constraintQuest);
			hill.AddToClass(classHill);
			hill.Build();
		}

		// Building forests

		int numTries = 13;
		// Thirteen forest attempts. The shared fail counter is set to 0 first, because the island
		// loop can leave it nonzero. Five failures in a row stop the loop, and a success clears
		// the streak.
		m_FailCount = 0;
		for (int i = 0; i < numTries; i++)
		{
			Area forest = new Area("forest" + i);
			forest.SetWarnFailure(false);
			// Each forest is 100 to 250 tiles. It keeps 25 m from other forests and 6 m from
			// water, and stays clear of resources, quest targets, fortresses and nuggets.
			forest.SetSize(RandomMap.AreaTilesToFraction(100), RandomMap.AreaTilesToFraction(250));
			forest.SetForestType(forestType);
			forest.SetForestDensity(0.6f);
			forest.SetForestClumpiness(0.4f);
			forest.SetForestUnderbrush(1.0f);
			forest.SetMinBlobs(2);
			forest.SetMaxBlobs(4);
			forest.SetMinBlobDistance(5.0f);
			forest.SetMaxBlobDistance(cCliffVsCliffDist);
			forest.SetCoherence(0.15f);
			forest.SetSmoothDistance(4);
			forest.AddToClass(classForest);
			forest.AddConstraint(constraintAvoidAll);
			forest.AddConstraint(avoidWaterForestTreeConstraint);
			forest.AddConstraint(forestVsForestConstraint);
			forest.AddConstraint(avoidForestTreeConstraint);
			forest.AddConstraint(constraintQuest);
			forest.AddConstraint(avoidForestFortressConstraint);
			forest.AddConstraint(constraintAvoidNuggets);

			if (forest.Build() == false)
			{
				// Failed
				m_FailCount++;
				if (m_FailCount < 5)
				{
					continue;
				}
				else
				{
					// Bail out of loop
					break;
				}
			}
			else
			{
				// Clear fail count
				m_FailCount = 0;
			}
		}

		RandomMap.SetStatusText("", 0.7f);

		// Gold
		int goldNumber = 4 * cNumberNonGaiaPlayers;
		// Places four mines per non-Gaia player, for example 8 for two players, searching outward
		// from the map center up to half the map width. Stone below uses the same count and rules.
		ObjectDef goldMine = new ObjectDef("GoldMine");
		goldMine.AddItem("MineGold", 1, 0f);
		goldMine.SetMinDistance(0f);
		goldMine.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
		goldMine.AddConstraint(constraintAvoidAll);
		goldMine.AddConstraint(constraintAvoidWater);
		goldMine.AddConstraint(constraintQuest);
		goldMine.AddConstraint(avoidGoldTypeConstraint);
		goldMine.AddConstraint(avoidGoldFortressConstraint);
		goldMine.AddConstraint(constraintAvoidNuggets);
		goldMine.PlaceAtLoc(0, 0.5f, 0.5f, goldNumber);

		// Stone
		int stoneNumber = 4 * cNumberNonGaiaPlayers;
		ObjectDef stoneMine = new ObjectDef("StoneMine");
		stoneMine.AddItem("MineStone", 1, 0f);
		stoneMine.SetMinDistance(0f);
		stoneMine.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
		stoneMine.AddConstraint(constraintAvoidAll);
		stoneMine.AddConstraint(constraintAvoidWater);
		stoneMine.AddConstraint(constraintQuest);
		stoneMine.AddConstraint(avoidStoneTypeConstraint);
		stoneMine.AddConstraint(avoidStoneFortressConstraint);
		stoneMine.AddConstraint(constraintAvoidNuggets);
		stoneMine.PlaceAtLoc(0, 0.5f, 0.5f, stoneNumber);

		RandomMap.SetStatusText("", 0.8f);

		int deerAnimalGroups = 5 * cNumberNonGaiaPlayers;
		// The herd size is rolled once, so every one of the five groups per player has the same 4
		// to 6 animals.
		int deerGroupSize = RandomMap.RandInt(4, 6);
		ObjectDef deerDef = new ObjectDef(huntableType);
		deerDef.AddItem(huntableType, deerGroupSize, 4f);
		deerDef.SetMinDistance(0f);
		deerDef.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
		deerDef.AddConstraint(avoidDeerTypeConstraint);
		deerDef.AddConstraint(avoidDeerTypeTreeConstraint);
		deerDef.AddConstraint(constraintAvoidWater);
		deerDef.AddConstraint(constraintQuest);
		deerDef.AddConstraint(avoidDeerFortressConstraint);
		deerDef.AddConstraint(constraintAvoidNuggets);
		for (int i = 0; i < deerAnimalGroups; i++)
		{
			deerDef.SetCreateHerd(true);
			deerDef.PlaceAtLoc(0, 0.5f, 0.5f, 1);
		}

		RandomMap.SetStatusText("", 0.83f);

		// Random predators
		int randomPredatorNumber = -1;
		ObjectDef predatorTypeDef = new ObjectDef("predator");
		// The item count is rolled once and reused by all 2 times multiplier placements. With a
		// multiplier of 1, that gives two groups of the same 1 or 2 wolves.
		randomPredatorNumber = RandomMap.RandInt(1, suggestedPredatorNum);
		predatorTypeDef.AddItem(predatorType, randomPredatorNumber, 4f);
		predatorTypeDef.SetMinDistance(0f);
		predatorTypeDef.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
		predatorTypeDef.AddConstraint(constraintAvoidAll);
		predatorTypeDef.AddConstraint(constraintAvoidWater);
		predatorTypeDef.AddConstraint(avoidPredatorPredatorConstraint);
		predatorTypeDef.AddConstraint(avoidPredatorForestConstraint);
		predatorTypeDef.AddConstraint(constraintAvoidPlayerFar);
		predatorTypeDef.AddConstraint(constraintQuest);
		predatorTypeDef.AddConstraint(avoidPredatorFortressConstraint);
		predatorTypeDef.AddConstraint(constraintAvoidNuggets);
		predatorTypeDef.PlaceAtLoc(0, 0.5f, 0.5f, 2 * m_MapSizeMultiplier);

		// Random dangerous

		RandomMap.SetStatusText("", 0.86f);

		ObjectDef dangerousTypeDef = new ObjectDef("dangerous");
		dangerousTypeDef.AddItem(dangerousType, suggestedDangerousTypeNum, 4f);
		dangerousTypeDef.SetMinDistance(0f);
		dangerousTypeDef.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
		dangerousTypeDef.AddConstraint(constraintAvoidAll);
		dangerousTypeDef.AddConstraint(constraintAvoidWater);
		dangerousTypeDef.AddConstraint(avoidDangerousDangerousConstraint);
		dangerousTypeDef.AddConstraint(constraintQuest);
		dangerousTypeDef.AddConstraint(avoidDangerousFortressConstraint);
		dangerousTypeDef.AddConstraint(constraintAvoidNuggets);
		// The loop starts at 1, so it places 3 times multiplier minus 1 groups: 2 with a
		// multiplier of 1 and 5 with a multiplier of 2.
		for (int i = 1; i < (3 * m_MapSizeMultiplier); i++)
		{
			dangerousTypeDef.PlaceAtLoc(0, 0.5f, 0.5f, 1);
		}

		// Berries
		RandomMap.SetStatusText("", 0.89f);
		int berryNumber = -1;

		ObjectDef inlandBerries = new ObjectDef("BerryBush");
		// Places 3 times multiplier clusters of four bushes, kept 10 m from players and 3 m from
		// forests.
		berryNumber = 3 * m_MapSizeMultiplier;
		inlandBerries.AddItem("BerryBush", 4, 3f);
		inlandBerries.SetMinDistance(0f);
		inlandBerries.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
		inlandBerries.AddConstraint(constraintAvoidAll);
		inlandBerries.AddConstraint(constraintAvoidWater);
		inlandBerries.AddConstraint(avoidBerryTypeConstraint);
		inlandBerries.AddConstraint(constraintAvoidPlayer);
		inlandBerries.AddConstraint(constraintQuest);
		inlandBerries.AddConstraint(constraintAvoidForestSmall);
		inlandBerries.AddConstraint(avoidBerryFortressConstraint);
		inlandBerries.AddConstraint(constraintAvoidNuggets);
		inlandBerries.PlaceAtLoc(0, 0.5f, 0.5f, berryNumber);

		RandomMap.SetStatusText("", 0.92f);

		// Straggler trees
		ObjectDef stragglerTrees = new ObjectDef("StragglerTree");
		stragglerTrees.AddItem(stragglerTreeType, 2, 4f);
		stragglerTrees.SetMinDistance(0.2f);
		stragglerTrees.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
		stragglerTrees.AddConstraint(constraintAvoidAll);
		stragglerTrees.AddConstraint(constraintAvoidWater);
		stragglerTrees.AddConstraint(constraintQuest);
		stragglerTrees.AddConstraint(avoidForestFortressConstraint);
		stragglerTrees.AddConstraint(constraintAvoidNuggets);
		// Makes 25 placements of two trees each, at least 0.2 from the center point.
		stragglerTrees.PlaceAtLoc(0, 0.5f, 0.5f, 25);

		RandomMap.SetStatusText("", 0.95f);

		// Fish - Don't need to be near shores, but random placement kind of runs out of room.
		// Near Shore Fish
		ObjectDef shoreFish = new ObjectDef("shoreFish");
		// Shore fish and open-water fish each place 10 times multiplier. Both share the fish
		// spacing constraint, but only this set is limited to cFishNearShoreDist from land, and
		// only the open-water set avoids quest targets.
		shoreFish.AddItem("Resource_Fish", 1, 0.0f);
		shoreFish.SetMinDistance(0.0f);
		shoreFish.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
		shoreFish.AddConstraint(avoidFishTypeConstraint);
		shoreFish.AddConstraint(fishNearShore);
		shoreFish.AddConstraint(constraintOnLand);
		shoreFish.PlaceAtLoc(0, 0.5f, 0.5f, 10 * m_MapSizeMultiplier);

		// Open Water Fish

		ObjectDef oceanFish = new ObjectDef("fish");
		oceanFish.AddItem(fishType, 1, 0.0f);
		oceanFish.SetMinDistance(0.0f);
		oceanFish.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
		oceanFish.AddConstraint(avoidFishTypeConstraint);
		oceanFish.AddConstraint(constraintOnLand);
		oceanFish.AddConstraint(constraintQuest);
		oceanFish.PlaceAtLoc(0, 0.5f, 0.5f, 10 * m_MapSizeMultiplier);

		RandomMap.SetStatusText("", 0.98f);

		// Legendary maps already received their nuggets through placeLegendaryNugget, so the
		// regular generator runs only on other maps.
		if (!isLegendary)
		{
			// Nuggets
			GenerateNuggets(m_MapSize, classPlayer, classQuestTargets, classCliff, false);
		}
		RandomMap.SetStatusText("", 1.0f);
	}

	/// <summary>
	/// Places two fortresses between the center and the enemy island ends, and creates the trigger
	/// that completes FortressProtect. When QuestID is missing or 0, it returns before either step,
	/// so nothing is placed into m_classFortress here.
	/// </summary>
	private void PlaceFortresses(int enemySegment)
	{

		Class classForest = new Class("forest");
		Class classMines = new Class("mine cluster");
		Constraint constraintAvoidForest = new ClassDistanceConstraint("fort v forest", classForest, 3.0f);
		Constraint constraintAvoidMines = new ClassDistanceConstraint("fort v mines", classMines, 3.0f);
		Constraint constraintAvoidBerries = new TypeDistanceConstraint("fort v berry", "BerryBush", 3.0f);

		//Fortress' placement
		Grouping grpFortress = new Grouping("Fortress", "\\Shared\\RescueMission_Fortress");
		grpFortress.AddConstraint(constraintAvoidForest);
		grpFortress.AddConstraint(constraintAvoidMines);
		grpFortress.AddConstraint(constraintAvoidBerries);
		grpFortress.AddToClass(m_classFortress);
		// A missing QuestID reads as 0 here, so any nonzero id, including a negative one,
		// continues.
		int questID = VariableGet<int>("QuestID", 0);
		if (questID == 0)
		{
			RandomMap.Info("There wasn't a valid QuestID.");
			return;
		}

		// TriggerCondition eliminates the need for unit kills.
		CreateTrigger("RescueMission_FortressProtect", true, true, false, 4, false, false);
		// Removing the Always condition leaves the TEAM1_DefeatedOrNonEnemy check as the only gate
		// for this trigger.
		RandomMap.RemoveTriggerCondition("Always");
		TriggerCondition_QuestVarCheck("TEAM1_DefeatedOrNonEnemy", "==", 1);
		TriggerEffect_QuestObjectiveComplete(questID, "FortressProtect");

		// Fortress spots follow the enemy segment. Segment 0 uses points on its diagonal at 0.425
		// and 0.575. Segment 1 uses (0.425, 0.575) and (0.575, 0.425). Segment 2 uses x 0.5 at z
		// 0.60 and 0.40. All of them lie between the center island and the enemy island ends.
		if (enemySegment == 0)
		{
			grpFortress.PlaceAtLoc(2, 0.425f, 0.425f, 1);
			grpFortress.PlaceAtLoc(2, 0.575f, 0.575f, 1);
		}
		else if (enemySegment == 1)
		{
			grpFortress.PlaceAtLoc(2, 0.425f, 0.575f, 1);
			grpFortress.PlaceAtLoc(2, 0.575f, 0.425f, 1);
		}
		else
		{
			grpFortress.PlaceAtLoc(2, 0.5f, 0.60f, 1);
			grpFortress.PlaceAtLoc(2, 0.5f, 0.40f, 1);
		}
	}
}
