//
// Rescue Mission
// RM script
//

public partial class RMScript : RandomMap
{
    // ===================================================
    void createWaterType(
        System.Collections.Generic.List<Constraint> constraints,
        string waterName, int desiredWaterCount, float minFraction, float maxFraction, string waterTypeName,
        float height, int minBlobs, int maxBlobs, float minBlobDistance, float maxBlobDistance,
        float coherence, int smoothDistance, float xLocFraction, float zLocFraction)
    {
        // Builds desiredWaterCount separate areas; a count of zero or less builds none.
        for (int a = 0; a < desiredWaterCount; a++)
        {
            // The index is appended to each name, so "Lake" with a count of 2 gives "Lake0" and
            // "Lake1".
            Area area = new Area(waterName + a);
            area.SetSize(minFraction, maxFraction);
            area.SetWaterType(waterTypeName);
            area.SetBaseHeight(height);
            area.SetMinBlobs(minBlobs);
            area.SetMaxBlobs(maxBlobs);
            area.SetMinBlobDistance(minBlobDistance);
            area.SetMaxBlobDistance(maxBlobDistance);
            // A negative x or z fraction, such as -1, leaves the location unset. Both must be zero
            // or more for either to be used.
            if ((xLocFraction >= 0.0f) && (zLocFraction >= 0.0f))
            {
                area.SetLocation(xLocFraction, zLocFraction);
            }

            area.SetCoherence(coherence);
            area.SetSmoothDistance(smoothDistance);
            // Warnings are off and the result of Build is not checked, so a failed area does not
            // stop the loop.
            area.SetWarnFailure(false);
            // A null list is allowed and adds no constraints.
            if (constraints != null)
            {
                foreach (Constraint constraint in constraints)
                {
                    area.AddConstraint(constraint);
                }
            }
            area.Build();
        }
    }

    // ========================================================================
    void createForest(
        System.Collections.Generic.List<Constraint> constraints,
        string forestName, int desiredForestCount, float minFraction, float maxFraction, string forestTypeName,
        float density, float clumpiness, float underbrush, int minBlobs, int maxBlobs, float minBlobDistance, float maxBlobDistance,
        float coherence, int smoothDistance, float xLocFraction, float zLocFraction,
        bool addToForestClass, float avoidResourcesDistance, bool warnFailure)
    {
        for (int a = 0; a < desiredForestCount; a++)
        {
            Area area = new Area(forestName + a);
            area.SetSize(minFraction, maxFraction);
            area.SetForestType(forestTypeName);
            area.SetForestDensity(density);
            area.SetForestClumpiness(clumpiness);
            area.SetForestUnderbrush(underbrush);
            area.SetMinBlobs(minBlobs);
            area.SetMaxBlobs(maxBlobs);
            area.SetMinBlobDistance(minBlobDistance);
            area.SetMaxBlobDistance(maxBlobDistance);
            if ((xLocFraction >= 0.0f) && (zLocFraction >= 0.0f))
            {
                area.SetLocation(xLocFraction, zLocFraction);
            }

            area.SetCoherence(coherence);
            area.SetSmoothDistance(smoothDistance);
            // Unlike the water helper, forests pass on the caller's choice of warning.
            area.SetWarnFailure(warnFailure);
            if (addToForestClass)
            {
                area.AddToClass(mClassForest);
            }
            // Keeps the trees off resources, like Main's forests do.
            if (avoidResourcesDistance > 0.0f)
            {
                // A new constraint is made for each forest area and added before the caller's
                // constraints. A distance of zero or less adds none.
                area.AddConstraint(new TypeDistanceConstraint(forestName + " vs resources", "resource", avoidResourcesDistance));
            }
            if (constraints != null)
            {
                foreach (Constraint constraint in constraints)
                {
                    area.AddConstraint(constraint);
                }
            }
            area.Build();
        }
    }

    // ========================================================================
    void createRiver(
        System.Collections.Generic.List<Constraint> constraints,
        string waterName, float minFraction, float maxFraction, string waterTypeName,
        float height, float coherence, int smoothDistance, float xLocFraction, float zLocFraction,
        System.Collections.Generic.List<InfluenceSegment> riverSegments,
        System.Collections.Generic.List<InfluenceSegment> shallowSegments, float shallowHeight)
    {
        // This makes one area only, and no index is appended to waterName.
        Area area = new Area(waterName);
        area.SetSize(minFraction, maxFraction);
        area.SetWaterType(waterTypeName);
        area.SetBaseHeight(height);
        // The blob counts are fixed at zero here. Callers shape the river through riverSegments.
        area.SetMinBlobs(0);
        area.SetMaxBlobs(0);
        area.SetMinBlobDistance(5.0f);
        area.SetMaxBlobDistance(10.0f);
        if ((xLocFraction >= 0.0f) && (zLocFraction >= 0.0f))
        {
            area.SetLocation(xLocFraction, zLocFraction);
        }

        area.SetCoherence(coherence);
        area.SetSmoothDistance(smoothDistance);
        area.SetWarnFailure(false);
        // A null segment list adds no influence.
        if (riverSegments != null)
        {
            foreach (InfluenceSegment segment in riverSegments)
            {
                area.AddInfluenceSegment(segment.xFraction1, segment.zFraction1, segment.xFraction2, segment.zFraction2);
            }
        }
        if (constraints != null)
        {
            foreach (Constraint constraint in constraints)
            {
                area.AddConstraint(constraint);
            }
        }

        // The result of Build is not checked, so the shallows below are created whether or not the
        // river was built.
        area.Build();

        // Each segment gets one shallow, built after the river and named with a running index.
        // "River" with two segments gives "River Shallow0" and "River Shallow1".
        if (shallowSegments != null)
        {
            int index = 0;
            foreach (InfluenceSegment segment in shallowSegments)
            {
                // Size 0.035 to 0.045 and coherence 0.9 are fixed. Only the height comes from the
                // caller.
                createShallow(waterName + " Shallow" + index++, 0.035f, 0.045f, 0.9f, shallowHeight, segment);
            }
        }
    }

    // ========================================================================
    void createShallow(string shallowName, float minFraction, float maxFraction, float coherence, float height,
        InfluenceSegment segment)
    {
        Area shallow = new Area(shallowName);
        shallow.SetSize(minFraction, maxFraction);
        shallow.SetCoherence(coherence);
        shallow.SetSmoothDistance(5);
        // The shallow is located at the segment's first endpoint and is also influenced along the
        // whole segment.
        shallow.SetLocation(segment.xFraction1, segment.zFraction1);
        shallow.SetBaseHeight(height);
        shallow.SetElevationType(ElevationType.ELEVATION_NONE);
        shallow.SetElevationEdgeFalloffDist(10.0f);
        shallow.SetElevationRelative(true);
        shallow.SetHeightBlend(2);
        shallow.SetWarnFailure(false);
        shallow.AddInfluenceSegment(segment.xFraction1, segment.zFraction1, segment.xFraction2, segment.zFraction2);
        // Shallows join mClassHill, so any constraint that names that class applies to them as
        // well.
        shallow.AddToClass(mClassHill);
        shallow.Build();
    }

    // ========================================================================
    void createIslands(
        System.Collections.Generic.List<Constraint> constraints,
        string islandName, int desiredIslandCount,
        float minFraction, float maxFraction, float baseHeight, string mixName,
        float coherence, int smoothDistance, int heightBlend,
        ElevationType elevationType, float noiseFreq, int noiseOctaves, float noisePersistence, float noiseVariation, float noiseBias,
        float xLocFraction, float zLocFraction,
        System.Collections.Generic.List<InfluencePoint> influencePoints,
        System.Collections.Generic.List<InfluenceSegment> influenceSegments,
        buildTerrainSettings buildSettings)
    {
        // failCount counts failed builds in a row. A successful build resets it to zero.
        int failCount = 0;
        for (int a = 0; a < desiredIslandCount; a++)
        {
            Area island = new Area(islandName + a);
            island.SetSize(minFraction, maxFraction);
            island.SetBaseHeight(baseHeight);
            island.SetMix(mixName);
            if ((xLocFraction >= 0.0f) && (zLocFraction >= 0.0f))
            {
                island.SetLocation(xLocFraction, zLocFraction);
            }

            island.SetElevationType(elevationType);
            island.SetElevationNoiseParams(noiseFreq, noiseOctaves, noisePersistence, noiseVariation, noiseBias);

            island.SetCoherence(coherence);
            island.SetSmoothDistance(smoothDistance);
            island.AddToClass(mClassIsland);
            island.SetHeightBlend(heightBlend);

            if (influencePoints != null)
            {
                foreach (InfluencePoint point in influencePoints)
                {
                    island.AddInfluencePoint(point.xFraction, point.zFraction);
                }
            }
            if (influenceSegments != null)
            {
                foreach (InfluenceSegment segment in influenceSegments)
                {
                    island.AddInfluenceSegment(segment.xFraction1, segment.zFraction1, segment.xFraction2, segment.zFraction2);
                }
            }
            if (constraints != null)
            {
                foreach (Constraint constraint in constraints)
                {
                    island.AddConstraint(constraint);
                }
            }

            // Only eBuildIndividual builds inside the loop and counts failures. With any other
            // setting, no island is built here and all desiredIslandCount areas are declared.
            if (buildSettings == buildTerrainSettings.eBuildIndividual)
            {
                if (!island.Build())
                {
                    failCount++;
                    // After 5 failures in a row the loop stops early. With 10 islands and failures
                    // at indexes 3 to 7, indexes 8 and 9 are never created.
                    if (failCount >= 5)
                    {
                        break;
                    }
                    continue;
                }
                failCount = 0;
            }
        }

        // This is called once after the loop, so the islands declared here are built together
        // rather than one at a time.
        if (buildSettings == buildTerrainSettings.eBuildAllAreas)
        {
            RandomMap.BuildAllAreas();
        }
    }

    // ========================================================================
    void createOasis(System.Collections.Generic.List<Constraint> forestConstraints,
        string oasisName, float forestFraction, float waterFraction, string forestType,
        string waterType, float xLocFraction, float zLocFraction)
    {
        // The water gets an empty list rather than null, so it has no constraints.
        // forestConstraints apply only to the forest.
        System.Collections.Generic.List<Constraint> waterConstraints = new System.Collections.Generic.List<Constraint>();
        // The count is 1 and the size is fixed at waterFraction. The names therefore end in index
        // 0, e.g. "Oasis Water0" and later "Oasis Forest0".
        createWaterType(waterConstraints, oasisName + " Water", 1, waterFraction, waterFraction,
            waterType, -2.0f, 3, 5, 10.0f, 30.0f,
            0.5f, 25, xLocFraction, zLocFraction);
        // The forest is built after the water at the same location. It joins mClassForest, keeps 4
        // from resources, and warns on failure.
        createForest(forestConstraints, oasisName + " Forest", 1, forestFraction, forestFraction, forestType,
            0.25f, 0.5f, 0.0f, 1, 1, 5.0f, 20.0f, 0.8f, 4, xLocFraction, zLocFraction, true, 4.0f, true);
    }

    // ========================================================================
    void createPath(System.Collections.Generic.List<InfluencePoint> waypoints,
        int pointsPerWaypoint, string name, string pathTexture, float minSize, float maxSize,
        float coherence, int smoothDistance, float randomness)
    {
        // This splits each leg between two waypoints into pointsPerWaypoint pieces. For 4, the
        // increment is 0.25 and the pieces run 0–0.25, 0.25–0.5, 0.5–0.75 and 0.75–1. For 0 the
        // division gives infinity, but the inner loop then never runs.
        float increment = 1.0f / pointsPerWaypoint;
        // waypoints must not be null. Fewer than two waypoints build no path.
        for (int a = 0; a < (waypoints.Count - 1); a++)
        {
            float previousX, previousZ;
            float currentX, currentZ;
            InfluenceSegment segment = new InfluenceSegment(waypoints[a].xFraction, waypoints[a].zFraction,
                waypoints[a + 1].xFraction, waypoints[a + 1].zFraction);
            for (int b = 0; b < pointsPerWaypoint; b++)
            {
                segment.GetPoint(increment * b, out previousX, out previousZ);
                segment.GetPoint(increment * (b + 1), out currentX, out currentZ);
                // Each coordinate gets its own jitter of up to ±randomness, so neighbouring pieces
                // need not meet at the same point. A randomness of 0 keeps them joined.
                InfluenceSegment pathSegment = new InfluenceSegment(
                    previousX + RandFloat(-randomness, randomness),
                    previousZ + RandFloat(-randomness, randomness),
                    currentX + RandFloat(-randomness, randomness),
                    currentZ + RandFloat(-randomness, randomness));

                float midX, midZ;
                // The area is located at the midpoint of the jittered piece, not the unjittered
                // one.
                pathSegment.GetMidpoint(out midX, out midZ);

                Area area = new Area(name + a + b);
                area.SetCoherence(coherence);
                area.SetLocation(midX, midZ);
                area.AddInfluenceSegment(pathSegment.xFraction1, pathSegment.zFraction1,
                    pathSegment.xFraction2, pathSegment.zFraction2);

                area.SetSize(minSize, maxSize);
                area.SetTerrainType(pathTexture);
                area.SetWarnFailure(false);
                area.SetBlobParams(0, 0, 0.0f, 0.0f);
                area.SetSmoothDistance(smoothDistance);
                area.AddToClass(mClassPath);
                area.Build();
            }
        }
    }
} // End of class RMScript

//============================================================================
// End of file RM script.cs
//============================================================================
