// Stand-in for the game's map host: the objects that a map script makes (areas, classes,
// constraints, object definitions, groupings, connections). Each keeps what it is given and
// records its build or placement through MapHost; no constraint is evaluated and the placer
// places every copy asked for, unless MapHost.FailOn names the object.
using System.Collections.Generic;
using System.Linq;

public enum ElevationType { ELEVATION_NONE, ELEVATION_BUMPS }
public enum ConnectionType { CONNECTION_SHALLOW }
public enum GroupingRotationType { }

public class Vector<T>
{
    public T X, Z;
    public Vector() { }
    public Vector(T x, T z) { X = x; Z = z; }
}

/// <summary>A class of areas and objects; the host matches classes by name.</summary>
public class Class
{
    public readonly string Name;
    public Class(string name) { Name = name; }
    public override bool Equals(object other) => (other as Class)?.Name == Name;
    public override int GetHashCode() => Name.GetHashCode();
    public override string ToString() => Name;
}

public class Constraint
{
    public readonly string Name;
    public string Rule;
    public Constraint(string name, params object[] rule) { Name = name; Rule = string.Join(" ", rule.Select(MapHost.Text)); }
    public void SetBufferDistance(float distance) => Rule += " buffer " + MapHost.Text(distance);
    public override string ToString() => Name;
}

public class TypeDistanceConstraint : Constraint { public TypeDistanceConstraint(string name, string type, float distance) : base(name, "type", type, distance) { } }
public class ClassDistanceConstraint : Constraint { public ClassDistanceConstraint(string name, Class avoided, float distance) : base(name, "class", avoided, distance) { } }
public class TerrainDistanceConstraint : Constraint { public TerrainDistanceConstraint(string name, string terrain, bool matching, float distance) : base(name, "terrain", terrain, matching, distance) { } }
public class TerrainMaxDistanceConstraint : Constraint { public TerrainMaxDistanceConstraint(string name, string terrain, bool matching, float distance) : base(name, "terrain within", terrain, matching, distance) { } }
public class AreaDistanceConstraint : Constraint { public AreaDistanceConstraint(string name, Area area, float distance) : base(name, "area", area.Name, distance) { } }
public class AreaMaxDistanceConstraint : Constraint { public AreaMaxDistanceConstraint(string name, Area area, float distance) : base(name, "area within", area.Name, distance) { } }
public class BoxConstraint : Constraint { public BoxConstraint(string name, float x1, float z1, float x2, float z2) : base(name, "box", x1, z1, x2, z2) { } }

/// <summary>What areas, connections and placements share: a name, settings, classes, constraints.</summary>
public abstract class HostObject
{
    public readonly string Name;
    protected readonly Dictionary<string, object> Settings = new Dictionary<string, object>();
    readonly List<Class> classes = new List<Class>();
    readonly List<Constraint> constraints = new List<Constraint>();

    protected HostObject(string name) { Name = name; }

    public void AddToClass(Class c) => classes.Add(c);
    public void AddConstraint(Constraint constraint) => constraints.Add(constraint);
    public void SetCoherence(float coherence) => Settings["coherence"] = coherence;
    public void SetSmoothDistance(int distance) => Settings["smoothDistance"] = distance;
    public void SetBaseHeight(float height) => Settings["baseHeight"] = height;
    public void SetHeightBlend(int blend) => Settings["heightBlend"] = blend;

    protected bool Fails => MapHost.Failing.Contains(Name);

    protected string Describe() =>
        (classes.Count > 0 ? " classes [" + string.Join(", ", classes) + "]" : "")
        + (constraints.Count > 0 ? " constraints [" + string.Join(", ", constraints) + "]" : "")
        + string.Concat(Settings.Select(s => " " + s.Key + "=" + MapHost.Text(s.Value)));
}

public class Area : HostObject
{
    readonly List<string> influences = new List<string>();
    float? x, z;

    public Area(string name) : base(name) { MapHost.Unbuilt.Add(this); }

    public void SetSize(float minFraction, float maxFraction) => Settings["size"] = MapHost.Text(minFraction) + ".." + MapHost.Text(maxFraction);
    public void SetLocation(float xFraction, float zFraction) { x = xFraction; z = zFraction; }
    public void SetWaterType(string type) => Settings["waterType"] = type;
    public void SetMix(string mix) => Settings["mix"] = mix;
    public void SetTerrainType(string type) => Settings["terrainType"] = type;
    public void SetMinBlobs(int count) => Settings["minBlobs"] = count;
    public void SetMaxBlobs(int count) => Settings["maxBlobs"] = count;
    public void SetMinBlobDistance(float distance) => Settings["minBlobDistance"] = distance;
    public void SetMaxBlobDistance(float distance) => Settings["maxBlobDistance"] = distance;
    public void SetBlobParams(int minBlobs, int maxBlobs, float minDistance, float maxDistance) => Settings["blobs"] = MapHost.Call("", new object[] { minBlobs, maxBlobs, minDistance, maxDistance });
    public void SetWarnFailure(bool warn) => Settings["warnFailure"] = warn;
    public void SetElevationType(ElevationType type) => Settings["elevation"] = type;
    public void SetElevationNoiseParams(float frequency, int octaves, float persistence, float variation, float bias) => Settings["noise"] = MapHost.Call("", new object[] { frequency, octaves, persistence, variation, bias });
    public void SetElevationNoiseBias(float bias) => Settings["noiseBias"] = bias;
    public void SetElevationEdgeFalloffDist(float distance) => Settings["edgeFalloff"] = distance;
    public void SetElevationRelative(bool relative) => Settings["elevationRelative"] = relative;
    public void SetObeyWorldCircleConstraint(bool obey) => Settings["obeyWorldCircle"] = obey;
    public void SetForestType(string type) => Settings["forestType"] = type;
    public void SetForestDensity(float density) => Settings["forestDensity"] = density;
    public void SetForestClumpiness(float clumpiness) => Settings["forestClumpiness"] = clumpiness;
    public void SetForestUnderbrush(float underbrush) => Settings["forestUnderbrush"] = underbrush;
    public void SetQuest(bool quest) => Settings["quest"] = quest;
    public void SetAsPlayersArea(int player) => Settings["playersArea"] = player;
    public void SetToPlayerLoc(int player) => Settings["atPlayer"] = player;
    public void AddInfluencePoint(float xFraction, float zFraction) => influences.Add(MapHost.Call("point", new object[] { xFraction, zFraction }));
    public void AddInfluenceSegment(float x1, float z1, float x2, float z2) => influences.Add(MapHost.Call("segment", new object[] { x1, z1, x2, z2 }));

    public Area CreateChildArea(string name)
    {
        Area child = new Area(name);
        child.Settings["parent"] = Name;
        return child;
    }

    /// <summary>The location set, else one drawn from the map's seeded random.</summary>
    public void GetLocation(ref float xFraction, ref float zFraction)
    {
        x = x ?? (float)MapHost.Random.NextDouble();
        z = z ?? (float)MapHost.Random.NextDouble();
        xFraction = x.Value;
        zFraction = z.Value;
    }

    public bool Build()
    {
        MapHost.Unbuilt.Remove(this);
        bool built = !Fails;
        if (built)
        {
            MapHost.Areas[Name] = this;
        }
        string at = x.HasValue ? " at (" + MapHost.Text(x) + ", " + MapHost.Text(z) + ")" : "";
        MapHost.Print("Area " + Name + (built ? " built" : " FAILED") + at + Describe() + (influences.Count > 0 ? " influences [" + string.Join(", ", influences) + "]" : ""));
        return built;
    }
}

public class Connection : HostObject
{
    readonly List<Area> areas = new List<Area>();

    public Connection(string name) : base(name) { }

    public void AddArea(Area area) => areas.Add(area);
    public void SetType(ConnectionType type, bool flag, float value) => Settings["type"] = MapHost.Call(type.ToString(), new object[] { flag, value });
    public void SetWidth(float width, float variance) => Settings["width"] = MapHost.Call("", new object[] { width, variance });
    public void SetPositionVariance(float variance) => Settings["positionVariance"] = variance;
    public void Build() => MapHost.Print("Connection " + Name + " built: " + string.Join(" - ", areas.Select(a => a.Name)) + Describe());
}

/// <summary>An object definition or a grouping, placed for a player.</summary>
public abstract class Placement : HostObject
{
    protected Placement(string name) : base(name) { }

    public void PlaceAtLoc(int player, float xFraction, float zFraction, int count) => Place(player, "at (" + MapHost.Text(xFraction) + ", " + MapHost.Text(zFraction) + ")", count);
    public void PlaceInArea(int player, Area area, int count) => Place(player, "in area " + area.Name, count);
    public void PlaceAtAreaLoc(int player, Area area, int count) => Place(player, "at the location of area " + area.Name, count);

    /// <summary>What one copy holds.</summary>
    protected abstract string Contents { get; }

    protected virtual void Placed(int copies) { }

    void Place(int player, string where, int count)
    {
        if (!Fails)
        {
            Placed(count);
        }
        MapHost.Print("Place " + Name + " for player " + player + ": " + count + " x [" + Contents + "] " + where + (Fails ? " FAILED" : "") + Describe());
    }
}

public class ObjectDef : Placement
{
    public readonly int mID = ++MapHost.NextID;
    readonly List<(string Name, int Count)> items = new List<(string, int)>();
    readonly List<int> units = new List<int>();

    public ObjectDef(string name) : base(name) { }

    public bool AddItem(string name, int count, float clusterDistance)
    {
        items.Add((name, count));
        Settings["cluster " + name] = clusterDistance;
        return true;
    }

    public void SetMinDistance(float distance) => Settings["minDistance"] = distance;
    public void SetMaxDistance(float distance) => Settings["maxDistance"] = distance;
    public void SetCreateHerd(bool herd) => Settings["herd"] = herd;
    public void SetQuestTargetIndicator(string indicator) => Settings["indicator"] = indicator;
    public int GetNumberUnitsPlaced() => units.Count;
    public int GetUnitPlaced(int index) => units[index];

    protected override string Contents => string.Join(", ", items.Select(i => i.Count + " " + i.Name));

    protected override void Placed(int copies)
    {
        for (int unit = 0; unit < copies * items.Sum(i => i.Count); unit++)
        {
            units.Add(++MapHost.NextID);
        }
    }
}

public class Grouping : Placement
{
    readonly string grouping;

    public Grouping(string name, string grouping) : base(name) { this.grouping = grouping; }

    public void SetGroupingPlaceOffMapOK(bool ok) => Settings["placeOffMapOK"] = ok;
    public void SetRotationType(GroupingRotationType type) => Settings["rotation"] = type;
    public void SetRotateUnitOrientations(bool rotate) => Settings["rotateUnitOrientations"] = rotate;

    protected override string Contents => grouping;
}
