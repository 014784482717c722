// Stand-in for the game server of the game client in src/. This part: the legion heads (32100-32127)
// answered from their reply files, plus the little a legion needs to be followed through, kept for
// the connection (a new login starts without it): the legion applied to (32109, cancelled by 32110),
// the legion created (32102: the player leads it, legionkey 8) with the name, badge and motto set
// since (32125/32123/32112), the dismiss countdown (32126/32127), the lead handed over (32108: the
// player is an ordinary member, legionkey 2), the legion left (32113), the applicants accepted or
// refused (32104/32105) and the members expelled (32107), left out of 32103 and 32101.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;

public partial class StubServer
{
    private sealed class LegionState
    {
        public int Key;
        public int Id;
        public string Name, Badge, Sign;
        public int Cd;
        public readonly HashSet<int> Handled = new HashSet<int>();
    }

    private const int CreatedLegionId = 900;
    private const int DismissCd = 24 * 3600 * 1000;
    private readonly ConditionalWeakTable<Client, LegionState> legions = new ConditionalWeakTable<Client, LegionState>();

    private JsonObject LegionReply(Client c, int head, string[] bodies)
    {
        JsonObject reply = FromFile(head, bodies);
        JsonObject m = reply?["m"] as JsonObject;
        if (m == null || (int?)reply["r"] == 1)
        {
            return reply;
        }
        string Body(int i) => i < bodies.Length ? bodies[i] : string.Empty;
        int n;
        lock (legions)
        {
            LegionState s = legions.GetOrCreateValue(c);
            JsonArray list = m["legion_memberdto"] as JsonArray;
            for (int i = (list?.Count ?? 0) - 1; i >= 0; i--)
            {
                if (s.Handled.Contains((int?)list[i]?["playerid"] ?? 0))
                {
                    list.RemoveAt(i);
                }
            }
            switch (head)
            {
                case 32100:
                    if (s.Key != 0)
                    {
                        m["legionkey"] = s.Key;
                        m["legionid"] = s.Id;
                    }
                    break;
                case 32109:
                    s.Key = 1;
                    s.Id = int.TryParse(Body(0), out n) ? n : 0;
                    break;
                case 32110:
                case 32113:
                    s.Key = 0;
                    s.Id = 0;
                    break;
                case 32102:
                    s.Key = 8;
                    s.Id = CreatedLegionId;
                    s.Name = Body(0);
                    s.Badge = Body(1);
                    s.Sign = Body(2);
                    break;
                case 32125:
                    s.Name = Body(1);
                    break;
                case 32123:
                    s.Badge = Body(0);
                    break;
                case 32112:
                    s.Sign = Body(0);
                    break;
                case 32126:
                    s.Cd = DismissCd;
                    break;
                case 32127:
                    s.Cd = 0;
                    break;
                case 32108:
                    s.Key = 2;
                    break;
                case 32104:
                case 32105:
                case 32107:
                    if (int.TryParse(Body(0), out n))
                    {
                        s.Handled.Add(n);
                    }
                    break;
                case 32121:
                    m["cd"] = s.Cd;
                    if (s.Name != null)
                    {
                        m["legionname"] = s.Name;
                        m["badge"] = s.Badge;
                        m["message"] = s.Sign;
                    }
                    break;
                case 32101:
                    JsonObject self = m["self"] as JsonObject;
                    if (self != null && int.TryParse(c.PlayerId, out n) && n > 0)
                    {
                        self["playerid"] = n;
                        self["playername"] = CharacterOf(c.PlayerId) ?? (string)self["playername"];
                        if (s.Key >= 2)
                        {
                            self["position"] = s.Key;
                        }
                    }
                    break;
            }
        }
        return reply;
    }
}
