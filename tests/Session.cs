using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The server stand-in on free ports, with the client's login host pointed at it, shared by all tests.
public sealed class StandIns : IDisposable
{
    public readonly StubServer Server = new StubServer(0, 0);

    public StandIns()
    {
        Server.Start();
        Environment.SetEnvironmentVariable("LOGIN_HOST", "127.0.0.1:" + Server.HttpPort);
    }

    public void Dispose()
    {
        NIOSocket.getInstance().close();
        Server.Stop();
    }
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<StandIns>
{
}

// A player at the start program: the first scene loaded, actions carried out between frames.
public sealed class Session
{
    private readonly StringWriter output = new StringWriter();
    private readonly PlayerActions actions;

    public Session()
    {
        NIOSocket.getInstance().close();
        if (SendThread.commandQuen != null)
        {
            SendThread.commandQuen.Clear();
        }
        // A reply that never came leaves its one-shot handler behind; a new session starts without.
        foreach (Type type in typeof(DataParser).Assembly.GetTypes())
        {
            FieldInfo handler = type.GetField("handler", BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo getInstance = type.GetMethod("getInstance", BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes);
            if (handler != null && getInstance != null && typeof(Delegate).IsAssignableFrom(handler.FieldType))
            {
                handler.SetValue(getInstance.Invoke(null, null), null);
            }
        }
        // A reply that came after its loading screen closed leaves that screen's static flag behind.
        typeof(CtrlLoading).GetField("rflag", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
        ClickMainBtn.isLoaded = false;
        GuideDat.reset(); // the guide's step is static: a new session starts it unset, as a new process would
        LegionCtrl1.mailToName = string.Empty; // so is a legion member picked for a mail
        CtrlBattleScene11.currentIndex = -1; // and the army the campaign screen last showed
        EngineHost.Reset();
        Application.LoadLevel(Program.FIRST_SCENE);
        actions = new PlayerActions(output);
        EngineHost.Frame();
    }

    public void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            actions.Do(line);
            EngineHost.RunFor(Math.Max(actions.WaitSeconds, 0.05f));
        }
    }

    // Runs the test with the stand-in answering from a copy of its replies in which the given files are replaced.
    public static void WithReplies(StubServer server, Action test, params string[] files)
    {
        string original = server.RepliesDir;
        string dir = Path.Combine(Path.GetTempPath(), "replies9-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        foreach (string f in Directory.GetFiles(original))
        {
            File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        }
        for (int i = 0; i < files.Length; i += 2)
        {
            File.WriteAllText(Path.Combine(dir, files[i]), files[i + 1]);
        }
        server.RepliesDir = dir;
        try
        {
            test();
        }
        finally
        {
            server.RepliesDir = original;
            Directory.Delete(dir, true);
        }
    }

    // Runs frames until the server has received frame after its first before frames, for at most 10 s.
    public void UntilReceived(StubServer server, int before, string frame)
    {
        for (int i = 0; i < 100 && !server.ReceivedSnapshot().Skip(before).Contains(frame); i++)
        {
            Do("wait 0.1");
        }
    }

    // Logs in as the stand-in's ready account, chooses the server and waits for the city.
    public string EnterCityAsTester()
    {
        Do("send btnLogin", "type itemAccount tester", "type itemPassword 123456", "send btnLoginGame");
        Until("LabelServerName");
        Do("send clickBtnStart");
        return Until("scene: s_maincity");
    }

    // Quick start as a new account, confirms its tip and chooses the server: character creation opens.
    public string QuickStartToCharacterCreation()
    {
        Do("send btnStart");
        Until("用户名:");
        Do("send btnClickConfirm");
        Until("LabelServerName");
        Do("send clickBtnStart");
        return Until("请选择一个英雄");
    }

    // What `show` prints now.
    public string Show()
    {
        output.GetStringBuilder().Clear();
        actions.Do("show");
        return output.ToString();
    }

    // Runs frames until `show` holds the text (thirty seconds at most, for a busy machine) and returns the screen.
    public string Until(string text)
    {
        Stopwatch clock = Stopwatch.StartNew();
        string screen = Show();
        while (!screen.Contains(text) && clock.Elapsed.TotalSeconds < 30)
        {
            EngineHost.RunFor(0.1f);
            screen = Show();
        }
        return screen;
    }
}
