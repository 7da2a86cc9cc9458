//
// Rescue Mission
// Types the RM script uses beside RMScript itself.
//

// ========================================================================
// A line between two points, in map fractions.
public struct InfluenceSegment
{
    public float xFraction1, zFraction1, xFraction2, zFraction2;

    public InfluenceSegment(float x1, float z1, float x2, float z2)
    {
        xFraction1 = x1;
        zFraction1 = z1;
        xFraction2 = x2;
        zFraction2 = z2;
    }

    // The point at t along the segment: 0 is the first end, 1 the second.
    public void GetPoint(float t, out float x, out float z)
    {
        x = xFraction1 + ((xFraction2 - xFraction1) * t);
        z = zFraction1 + ((zFraction2 - zFraction1) * t);
    }

    public void GetMidpoint(out float x, out float z)
    {
        GetPoint(0.5f, out x, out z);
    }
}

// A point in map fractions.
public struct InfluencePoint
{
    public float xFraction, zFraction;
}

// Build each area as it is made, or leave them all to RandomMap.BuildAllAreas.
public enum buildTerrainSettings
{
    eBuildIndividual,
    eBuildAllAreas
}

// What PlaceExternalObjects made, by external object name.
public struct ExternalObjectSet
{
    public System.Collections.Generic.Dictionary<string, ObjectDef> ObjectList;
    public System.Collections.Generic.Dictionary<string, Grouping> GroupingList;
}

// One terrain set of the terrain picker.
public class TerrainData
{
    public string Region;
}

public enum TerrainPickerRegionType
{
}

public class AnimalCollective
{
}

public class FactoryTechInfo
{
}

public class MiscTechInfo
{
}

public class MilestoneTechInfo
{
}

// One military unit of a civ, by its name without the civ prefix.
public class UnitTechInfo
{
    public string Name;
    public RMScript.UnitClassType ClassType;
    public RMScript.UnitRoleType RoleType;
    public RMScript.UnitAttackInfo AttackInfo;

    public UnitTechInfo(string name, RMScript.UnitClassType classType, RMScript.UnitRoleType roleType, RMScript.UnitAttackInfo attackInfo)
    {
        Name = name;
        ClassType = classType;
        RoleType = roleType;
        AttackInfo = attackInfo;
    }
}
