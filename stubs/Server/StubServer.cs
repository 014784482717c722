// Stand-in for the login server and the game server of the game client in src/ (no real server
// exists here). This part: the shared state of one run (accounts, who has a character, the frames
// received) and starting and stopping both listeners, on 127.0.0.1 only.
// The login side is in StubServer.Login.cs, the game side in StubServer.Game.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;

public partial class StubServer
{
    /// <summary>Port of the login server (HTTP). 0 given to the constructor picks a free one at Start.</summary>
    public int HttpPort { get; private set; }

    /// <summary>Port of the game server (TCP). 0 given to the constructor picks a free one at Start.</summary>
    public int TcpPort { get; private set; }

    /// <summary>Folder of the reply files (&lt;head&gt;.json); defaults to "replies" beside this assembly.</summary>
    public string RepliesDir { get; set; }

    /// <summary>Where log lines go (one per request or frame); null = silent.</summary>
    public Action<string> Log { get; set; }

    /// <summary>
    /// Every game frame received, in order, as "head|b1|b2..." (e.g. "11102|" for one empty body).
    /// Written under lock(Received); read it under the same lock or use ReceivedSnapshot().
    /// </summary>
    public List<string> Received { get; } = new List<string>();

    /// <summary>The ready-made account, which already has a character.</summary>
    public const string TesterName = "tester";
    public const string TesterPassword = "123456";

    private class Account
    {
        public string Name;
        public string Password;
        public int Uid;
        public int PlayerId;
    }

    // Accounts and characters live in memory for the run; lock(gate) guards both.
    private readonly object gate = new object();
    private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.Ordinal);
    // PlayerId (as sent in the frames) -> name given at character creation.
    private readonly Dictionary<string, string> characters = new Dictionary<string, string>(StringComparer.Ordinal);
    private int nextUid = 1;

    public StubServer(int httpPort, int tcpPort)
    {
        HttpPort = httpPort;
        TcpPort = tcpPort;
        RepliesDir = Path.Combine(Path.GetDirectoryName(typeof(StubServer).Assembly.Location) ?? ".", "replies");
        Account tester = AddAccount(TesterName, TesterPassword);
        characters[tester.PlayerId.ToString()] = TesterName;
    }

    public void Start()
    {
        StartLogin();
        StartGame();
    }

    /// <summary>Closes both listeners and every client connection.</summary>
    public void Stop()
    {
        StopLogin();
        StopGame();
    }

    public string[] ReceivedSnapshot()
    {
        lock (Received)
        {
            return Received.ToArray();
        }
    }

    public bool HasAccount(string name)
    {
        lock (gate)
        {
            return name != null && accounts.ContainsKey(name);
        }
    }

    /// <summary>The PlayerId choiceService gives this account, or null if there is no such account.</summary>
    public string PlayerIdOf(string name)
    {
        lock (gate)
        {
            Account a;
            return name != null && accounts.TryGetValue(name, out a) ? a.PlayerId.ToString() : null;
        }
    }

    /// <summary>The character name of this PlayerId, or null while it has no character.</summary>
    public string CharacterOf(string playerId)
    {
        lock (gate)
        {
            string name;
            return playerId != null && characters.TryGetValue(playerId, out name) ? name : null;
        }
    }

    // Call under lock(gate) or from the constructor.
    private Account AddAccount(string name, string password)
    {
        int uid = nextUid++;
        Account a = new Account { Name = name, Password = password, Uid = uid, PlayerId = 10000 + uid };
        accounts[name] = a;
        return a;
    }

    private void Write(string line)
    {
        Action<string> log = Log;
        if (log != null)
        {
            log(line);
        }
    }

    private static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }
}
