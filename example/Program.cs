// The start: does the map host's part (stubs/ stands in for the host) and runs the Rescue Mission
// script. Arguments, each name=value:
//   seed=N          the map's random seed (1 when not given)
//   civN=Civ        player N's civ (players 1 to 6, all Greek when not given)
//   object=type,name,data,area,team,count[,center][,indicator][,rotate]
//                   an external object of the quest (type proto or group)
//   fail=Name       the area or object of that name fails to build or place
//   anything else   a host variable: mapSize, IsLEGENDARY, QuestID, tertiaryObjective, PlayerLevel
using System;
using System.Linq;

string Value(string arg) => arg.Substring(arg.IndexOf('=') + 1);

string seedArg = args.FirstOrDefault(a => a.StartsWith("seed="));
MapHost.NewMap(seedArg == null ? 1 : int.Parse(Value(seedArg)));
string[] civs = Enumerable.Repeat("Greek", 6).ToArray();
foreach (string arg in args)
{
    string name = arg.Substring(0, Math.Max(0, arg.IndexOf('=')));
    if (name.StartsWith("civ"))
    {
        civs[int.Parse(name.Substring(3)) - 1] = Value(arg);
    }
    else if (name == "object")
    {
        string[] parts = Value(arg).Split(',');
        MapHost.AddExternalObject(new ExternalObject
        {
            Type = parts[0], Name = parts[1], Data = parts[2], Area = parts[3],
            Team = int.Parse(parts[4]), Count = int.Parse(parts[5]),
            ForceToCenter = parts.Contains("center"),
            UseQuestTargetIndicator = parts.Contains("indicator"),
            RotateUnitOrientations = parts.Contains("rotate"),
        });
    }
    else if (name == "fail")
    {
        MapHost.FailOn(Value(arg));
    }
    else if (name != "seed")
    {
        MapHost.SetVariable(name, Value(arg));
    }
}
// The quest's players: player 1 is the human.
for (int player = 1; player <= civs.Length; player++)
{
    MapHost.AddPlayer(player == 1, false, civs[player - 1]);
}
new RMScript().Main();
