// Stand-in for the login server and the game server of the game client in src/. This part: the
// game server on TCP 127.0.0.1. It splits the client's frames (CommandHelper.encode:
// head \x01 PlayerId \t tag \x02 b1 \t b2 ... \x03 signature \x04 \0) and answers each with one
// JSON object ended by \u0005: "h" the head, "r" 0 (1 = error with m.message), "u" the PlayerId,
// "m" read from the plain data file replies/<head>.json (or replies/<head>_<first body>.json).
// Non-ASCII text is written as \uXXXX escapes, because the client decodes each received chunk
// on its own and a multi-byte character cut between two chunks would be garbled.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

public partial class StubServer
{
    private TcpListener tcp;
    private bool stopped;
    private readonly List<Client> clients = new List<Client>();
    // PlayerId -> guide step: 0 for a new character, then what 10201 sends; lock(gate) guards it.
    private readonly Dictionary<string, int> guideSteps = new Dictionary<string, int>(StringComparer.Ordinal);
    // PlayerIds that have taken today's login reward (71102); lock(gate) guards it.
    private readonly HashSet<string> rewarded = new HashSet<string>(StringComparer.Ordinal);
    // PlayerId -> buildid -> the building as the last successful 12100 gave it; lock(gate) guards it.
    private readonly Dictionary<string, Dictionary<int, JsonNode>> buildings = new Dictionary<string, Dictionary<int, JsonNode>>(StringComparer.Ordinal);

    private class Client
    {
        public TcpClient Tcp;
        public NetworkStream Stream;
        public readonly object WriteLock = new object();
        public string PlayerId = string.Empty;
        public readonly HashSet<string> Accepted = new HashSet<string>(); // quest ids accepted (44101) and not since cancelled
    }

    private static readonly JsonDocumentOptions FileOptions = new JsonDocumentOptions
    {
        CommentHandling = JsonCommentHandling.Skip,
        AllowTrailingCommas = true
    };

    private void StartGame()
    {
        lock (clients)
        {
            stopped = false;
        }
        tcp = new TcpListener(IPAddress.Loopback, TcpPort);
        tcp.Start();
        TcpPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
        Thread t = new Thread(AcceptLoop) { IsBackground = true, Name = "stub-game" };
        t.Start(tcp);
    }

    private void StopGame()
    {
        Client[] all;
        lock (clients)
        {
            stopped = true;
            all = clients.ToArray();
            clients.Clear();
        }
        TcpListener l = tcp;
        tcp = null;
        if (l != null)
        {
            try { l.Stop(); } catch (Exception) { }
        }
        foreach (Client c in all)
        {
            try { c.Tcp.Close(); } catch (Exception) { }
        }
    }

    private void AcceptLoop(object state)
    {
        TcpListener listener = (TcpListener)state;
        while (true)
        {
            TcpClient tc;
            try
            {
                tc = listener.AcceptTcpClient();
            }
            catch (Exception)
            {
                return; // stopped
            }
            tc.NoDelay = true;
            Client c = new Client { Tcp = tc, Stream = tc.GetStream() };
            lock (clients)
            {
                if (stopped)
                {
                    tc.Close();
                    return;
                }
                clients.Add(c);
            }
            Write("tcp connect " + tc.Client.RemoteEndPoint);
            Thread t = new Thread(ReadLoop) { IsBackground = true, Name = "stub-game-client" };
            t.Start(c);
        }
    }

    private void ReadLoop(object state)
    {
        Client c = (Client)state;
        List<byte> pending = new List<byte>();
        byte[] buf = new byte[8192];
        try
        {
            while (true)
            {
                int n = c.Stream.Read(buf, 0, buf.Length);
                if (n <= 0)
                {
                    break;
                }
                for (int i = 0; i < n; i++)
                {
                    pending.Add(buf[i]);
                }
                // A frame ends with the bytes 04 00, which never occur inside a UTF-8 character.
                int end;
                while ((end = FrameEnd(pending)) >= 0)
                {
                    byte[] frame = pending.GetRange(0, end).ToArray();
                    pending.RemoveRange(0, end + 2);
                    HandleFrame(c, Encoding.UTF8.GetString(frame));
                }
            }
        }
        catch (Exception)
        {
            // connection closed or reset
        }
        lock (clients)
        {
            clients.Remove(c);
        }
        try { c.Tcp.Close(); } catch (Exception) { }
        Write("tcp disconnect " + c.PlayerId);
    }

    private static int FrameEnd(List<byte> data)
    {
        for (int i = 0; i + 1 < data.Count; i++)
        {
            if (data[i] == 4 && data[i + 1] == 0)
            {
                return i;
            }
        }
        return -1;
    }

    private void HandleFrame(Client c, string text)
    {
        int a = text.IndexOf('\u0001');
        int b = a < 0 ? -1 : text.IndexOf('\u0002', a);
        int e = b < 0 ? -1 : text.IndexOf('\u0003', b);
        int head;
        if (e < 0 || !int.TryParse(text.Substring(0, a), out head))
        {
            Write("tcp bad frame ignored: " + text.Replace('\u0001', '^').Replace('\u0002', '^').Replace('\u0003', '^'));
            return;
        }
        string ids = text.Substring(a + 1, b - a - 1); // PlayerId \t tag
        int tab = ids.IndexOf('\t');
        string playerId = tab < 0 ? ids : ids.Substring(0, tab);
        string[] bodies = text.Substring(b + 1, e - b - 1).Split('\t');
        c.PlayerId = playerId;

        string entry = head + "|" + string.Join("|", bodies);
        lock (Received)
        {
            Received.Add(entry);
        }
        Write("tcp " + playerId + " <- " + entry);

        JsonObject reply;
        switch (head)
        {
            case 11104: // heartbeat
            case 91115: // no parser on the client
                return;

            case 10201: // tutorial step reached: kept for this player's next 11102, no reply
                KeepGuideStep(playerId, bodies);
                return;

            case 10103: // chat: sent back to every connected client
                Broadcast(ChatReply(playerId, bodies));
                return;

            case 11102:
                reply = PlayerReply(playerId, bodies);
                break;

            case 11101:
                reply = CreateCharacter(playerId, bodies);
                break;

            case 32100: // legion heads with the connection's legion state
            case 32101:
            case 32102:
            case 32103:
            case 32104:
            case 32105:
            case 32107:
            case 32108:
            case 32109:
            case 32110:
            case 32112:
            case 32113:
            case 32121:
            case 32123:
            case 32125:
            case 32126:
            case 32127:
                reply = LegionReply(c, head, bodies);
                break;

            case 12100: // upgrade a building: its new level stays in this connection's 12200
                reply = FromFile(head, bodies);
                KeepBuildings(c.Tcp.Client.RemoteEndPoint.ToString(), reply);
                break;

            case 12200:
                reply = WithBuildings(c.Tcp.Client.RemoteEndPoint.ToString(), FromFile(head, bodies));
                break;

            case 44101: // accept a quest: 44201 shows it accepted (button 1) until it is cancelled or finished
            case 44102:
            case 44104:
                reply = FromFile(head, bodies);
                if (reply != null && (int?)reply["r"] != 1)
                {
                    if (head == 44101) c.Accepted.Add(bodies[0]); else c.Accepted.Remove(bodies[0]);
                }
                break;

            case 44201:
                reply = FromFile(head, bodies);
                if (reply?["m"] is JsonObject quest && c.Accepted.Contains(bodies[0]))
                {
                    quest["button"] = 1;
                }
                break;

            case 71102: // today's login reward: once per player and run, then refused
                lock (gate)
                {
                    reply = rewarded.Add(playerId) ? FromFile(head, bodies) : Error(head, "今日奖励已领取");
                }
                break;

            default:
                reply = FromFile(head, bodies);
                break;
        }
        if (reply == null)
        {
            // No reply file: r=1 with a message, so the waiting panel closes and shows a tip
            // instead of spinning for ever (heads the client has no parser for just drop it).
            reply = Error(head, "not served");
        }
        Finish(reply, head, playerId);
        Send(c, reply);
    }

    // 11102: r=1 until this PlayerId has created a character (the client then opens character
    // creation), afterwards replies/11102.json with this player's id and character name.
    private JsonObject PlayerReply(string playerId, string[] bodies)
    {
        string name = CharacterOf(playerId);
        if (name == null)
        {
            return Error(11102, "请先创建角色");
        }
        JsonObject reply = FromFile(11102, bodies);
        if (reply == null)
        {
            return null;
        }
        JsonObject player = (reply["m"] as JsonObject)?["player"] as JsonObject;
        if (player != null)
        {
            int id;
            if (int.TryParse(playerId, out id) && id > 0)
            {
                player["playerid"] = id;
            }
            if (name.Length > 0)
            {
                player["playername"] = name;
            }
            int step;
            lock (gate)
            {
                if (guideSteps.TryGetValue(playerId, out step))
                {
                    player["guidestep"] = step;
                }
            }
        }
        return reply;
    }

    // A successful 12100 reply's buildings (m.maincitydto), kept by connection and buildid: a new login starts clean.
    private void KeepBuildings(string playerId, JsonObject reply)
    {
        JsonArray list = (reply?["m"] as JsonObject)?["maincitydto"] as JsonArray;
        if (list == null || (reply["r"] != null && (int)reply["r"] != 0))
        {
            return;
        }
        lock (gate)
        {
            Dictionary<int, JsonNode> mine;
            if (!buildings.TryGetValue(playerId, out mine))
            {
                buildings[playerId] = mine = new Dictionary<int, JsonNode>();
            }
            foreach (JsonNode b in list)
            {
                mine[(int)b["buildid"]] = b.DeepClone();
            }
        }
    }

    // 12200 with the buildings this player has upgraded in place of the file's (or added to them).
    private JsonObject WithBuildings(string playerId, JsonObject reply)
    {
        JsonArray list = (reply?["m"] as JsonObject)?["maincitydto"] as JsonArray;
        lock (gate)
        {
            Dictionary<int, JsonNode> mine;
            if (list == null || !buildings.TryGetValue(playerId, out mine))
            {
                return reply;
            }
            HashSet<int> listed = new HashSet<int>();
            for (int i = 0; i < list.Count; i++)
            {
                JsonNode b;
                if (mine.TryGetValue((int)list[i]["buildid"], out b))
                {
                    list[i] = b.DeepClone();
                }
                listed.Add((int)list[i]["buildid"]);
            }
            foreach (KeyValuePair<int, JsonNode> b in mine)
            {
                if (!listed.Contains(b.Key))
                {
                    list.Add(b.Value.DeepClone()); // built by its first upgrade
                }
            }
        }
        return reply;
    }

    // 10201 [step]: the guide step the player has reached (the tester keeps the file's finished guide
    // until a 10201 comes).
    private void KeepGuideStep(string playerId, string[] bodies)
    {
        int step;
        if (bodies.Length > 0 && int.TryParse(bodies[0], out step))
        {
            lock (gate)
            {
                guideSteps[playerId] = step;
            }
        }
    }

    // 11101 [hero sid, index, name]: the character is created with the name the player typed.
    private JsonObject CreateCharacter(string playerId, string[] bodies)
    {
        string name = bodies.Length > 2 ? bodies[2].Trim() : string.Empty;
        if (name.Length == 0)
        {
            return Error(11101, "角色名不能为空");
        }
        lock (gate)
        {
            characters[playerId] = name;
            guideSteps[playerId] = 0; // a new character starts the tutorial
        }
        return FromFile(11101, bodies);
    }

    // 10103 [sender, text, category, receiver] -> ChatResultInfo built from the message itself.
    private static JsonObject ChatReply(string playerId, string[] bodies)
    {
        string Body(int i) => i < bodies.Length ? bodies[i] : string.Empty;
        int category;
        if (!int.TryParse(Body(2), out category))
        {
            category = 0;
        }
        int id;
        int.TryParse(playerId, out id);
        JsonObject m = new JsonObject
        {
            ["message"] = Body(1),
            ["sender"] = Body(0),
            ["category"] = category,
            ["reciver"] = Body(3),
            ["playerid"] = id,
            ["isClickAble"] = false
        };
        JsonObject reply = new JsonObject { ["m"] = m };
        Finish(reply, 10103, playerId);
        return reply;
    }

    // replies/<head>_<first body>.json if there is one, else replies/<head>.json, else null.
    private JsonObject FromFile(int head, string[] bodies)
    {
        string first = bodies.Length > 0 ? bodies[0] : string.Empty;
        List<string> names = new List<string>();
        if (first.Length > 0 && IsPlainName(first))
        {
            names.Add(head + "_" + first + ".json");
        }
        names.Add(head + ".json");
        foreach (string n in names)
        {
            string path = Path.Combine(RepliesDir, n);
            if (File.Exists(path))
            {
                return JsonNode.Parse(File.ReadAllText(path), null, FileOptions).AsObject();
            }
        }
        return null;
    }

    private static bool IsPlainName(string s)
    {
        foreach (char ch in s)
        {
            if (!(ch >= '0' && ch <= '9') && !(ch >= 'a' && ch <= 'z') && !(ch >= 'A' && ch <= 'Z') && ch != '-')
            {
                return false;
            }
        }
        return true;
    }

    private static JsonObject Error(int head, string message)
    {
        return new JsonObject
        {
            ["h"] = head,
            ["r"] = 1,
            ["m"] = new JsonObject { ["message"] = message }
        };
    }

    private static void Finish(JsonObject reply, int head, string playerId)
    {
        int id;
        int.TryParse(playerId, out id);
        reply["h"] = head;
        if (reply["r"] == null)
        {
            reply["r"] = 0;
        }
        reply["u"] = id;
    }

    private void Send(Client c, JsonObject reply)
    {
        // The default encoder writes every non-ASCII character as \uXXXX.
        string text = reply.ToJsonString() + "\u0005";
        byte[] data = Encoding.UTF8.GetBytes(text);
        try
        {
            lock (c.WriteLock)
            {
                c.Stream.Write(data, 0, data.Length);
            }
            Write("tcp " + c.PlayerId + " -> " + reply["h"] + " r=" + reply["r"] + " (" + data.Length + " bytes)");
        }
        catch (Exception ex)
        {
            Write("tcp send failed: " + ex.Message);
        }
    }

    private void Broadcast(JsonObject reply)
    {
        Client[] all;
        lock (clients)
        {
            all = clients.ToArray();
        }
        foreach (Client c in all)
        {
            Send(c, reply);
        }
    }
}
